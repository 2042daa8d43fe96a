namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Something a raycast collider can belong to; Character is one.
    /// </summary>
    public interface IMob
    {
    }
}
