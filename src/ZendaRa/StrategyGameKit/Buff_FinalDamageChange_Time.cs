/*
 * Init zeroes accumulatedTime and each DoUpdate adds the frame time to it. CalculateDamage returns
 * the damage unchanged.
 */
using UnityEngine;
namespace ZendaRa.StrategyGameKit {
    public class Buff_FinalDamageChange_Time : Buff {
        float accumulatedTime;
        public float CalculateDamage(Character beHurtCharacter, float damage) {
            return damage;
        }

        public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal) {
            base.Init(buffInfo, character_causer, character_goal);
            accumulatedTime = 0;
        }

        protected override void DoUpdate() {
            accumulatedTime += Time.deltaTime;
        }

    }

}
