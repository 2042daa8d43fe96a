/*
 * Buff whose Init only runs the base setup and whose OnRemove does nothing.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
    public class Buff_SuperArmor : Buff {
        public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal) {
            base.Init(buffInfo, character_causer, character_goal);
        }

        protected override void OnRemove() {
        }

    }
}
