namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// An on-screen axis control; Value is in [-1, 1].
    /// </summary>
    public interface ITouchAxis
    {
        float Value { get; }
    }
}
