namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// How a projectile turns in flight: not at all, along its velocity, or spinning.
    /// </summary>
    public enum RotateType
    {
        None,
        WithVelocity,
        Random
    }
}
