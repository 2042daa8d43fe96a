/*
 * Buff that lasts until the target makes one more attack. Init records the target's AttackCount
 * and stops every coroutine on this component, including any started by base.Init. Each late
 * update removes and destroys the buff once the count has risen. CalculateDamageChange returns the
 * damage unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
namespace ZendaRa.StrategyGameKit {
    public class Buff_FirstAttackAward : Buff {
        int initAttackCount;
        public float CalculateDamageChange(float damage) {
            return damage;
        }

        public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal) {
            base.Init(buffInfo, character_causer, character_goal);
            if (character_goal.Attacks != null) {
                initAttackCount = character_goal.Attacks.AttackCount;
            }
            this.StopAllCoroutines();
        }

        protected override void DoLateUpdate() {
            // A target without Attacks never passes this test, so this check never removes the
            // buff for it.
            if (character_goal.Attacks != null && character_goal.Attacks.AttackCount - initAttackCount > 0) {
                character_goal.BuffList.Remove(this);
                GameObject.Destroy(this);
            }
        }
    }
}
