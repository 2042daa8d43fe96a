namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Whether a damage box hits one target or all targets it touches.
    /// </summary>
    public enum AttackCountType
    {
        One,
        All
    }
}
