/*
 * Makes the target's collider a trigger while the buff lasts so bodies pass through it; OnRemove
 * makes it solid again.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
    public class Buff_PassThrough : Buff {
        public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal) {
            base.Init(buffInfo, character_causer, character_goal);
            character_goal.Collider2D.isTrigger = true;
        }

        protected override void OnRemove() {
            character_goal.Collider2D.isTrigger = false;
        }
    }
}
