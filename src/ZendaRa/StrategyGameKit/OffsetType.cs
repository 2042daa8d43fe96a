namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Whether a particle offset is applied in the attacker's local space or in world space.
    /// </summary>
    public enum OffsetType
    {
        Local,
        World
    }
}
