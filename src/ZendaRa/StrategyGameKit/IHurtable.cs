namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Something that takes damage from a damage box.
    /// </summary>
    public interface IHurtable
    {
        void Damage(DamageInfo info);
    }
}
