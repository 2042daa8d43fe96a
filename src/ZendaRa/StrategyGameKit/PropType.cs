namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// What an attack's segments name: damage boxes or projectiles.
    /// </summary>
    public enum PropType
    {
        DamageBox,
        Projectile
    }
}
