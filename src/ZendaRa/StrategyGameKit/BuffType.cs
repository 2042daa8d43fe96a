/*
 * BuffSystem finds each buff component by this value's name, so every value must match a Buff
 * class name exactly.
 */
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// One value per Buff_* class.
    /// </summary>
    public enum BuffType
    {
        Buff_SuperArmor,
        Buff_AntiDizzy,
        Buff_AntiFreeze,
        Buff_AntiFreeze_Temp,
        Buff_Dizzy,
        Buff_Freeze,
        Buff_FinalDamageChange,
        Buff_FinalDamageChange_Distance,
        Buff_FinalDamageChange_Time,
        Buff_FirstAttackAward,
        Buff_Cure,
        Buff_Recover,
        Buff_ImmediatelyDie,
        Buff_PassThrough,
        Buff_Rush,
        Buff_SlowDown,
        Buff_CallSkeleton
    }
}
