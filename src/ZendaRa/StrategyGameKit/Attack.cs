/*
 * Holds one AttackData together with a cooldown value; the constructor sets both, and neither is
 * read in this class.
 */
namespace ZendaRa.StrategyGameKit {
    /// <summary>
    /// 角色的攻击
    /// </summary>
    public class Attack
    {
        public AttackData attackData;
        public float CurrentCD;
        public Attack(AttackData attackData, float currentCD)
        {
            this.attackData = attackData;
            this.CurrentCD = currentCD;
        }
    }
}
