/*
 * Attack kinds: normal attack, skill, or passive attack.
 */
namespace ZendaRa.StrategyGameKit
{
    public enum AttackType
    {
        NormalAttack,
        Skill,
        PassiveAttack
    }
}
