/*
 * Init rolls a uniform value in [0, 1]; if it is below the buff value (0.3 gives about a 30%
 * chance), Blood is set to 0 and the hurt box's Damage is called.
 */
using UnityEngine;
using ZendaRa.Utilities.ObjectPool;

namespace ZendaRa.StrategyGameKit {
    public class Buff_ImmediatelyDie : Buff {
        private float roll;
        public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal) {
            base.Init(buffInfo, character_causer, character_goal);
            roll = Random.Range(0f, 1f);
            if (roll < buffData.value) {
                character_goal.Blood = 0;
                character_goal.CharacterHurtBox.Damage();
            }
        }
    }
}
