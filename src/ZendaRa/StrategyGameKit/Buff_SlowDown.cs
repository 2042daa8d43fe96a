/*
 * Sets SlowDownRate to the buff value read as a percentage (30 becomes 0.3), overwriting any
 * earlier rate, and resets it to 0 on removal.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
    public class Buff_SlowDown : Buff {
        public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal) {
            base.Init(buffInfo, character_causer, character_goal);
            character_goal.SlowDownRate = buffInfo.BuffData.value / 100;
        }

        protected override void OnRemove() {
            character_goal.SlowDownRate = 0;
        }
    }

}
