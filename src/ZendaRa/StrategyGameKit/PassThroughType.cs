namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The projectile kinds: hit once, pass through dealing damage, pass through without damage.
    /// </summary>
    public enum PassThroughType
    {
        SingleDamage,
        DamagePass,
        NoDamagePass
    }
}
