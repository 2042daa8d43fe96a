using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace ZendaRa.StrategyGameKit {
    /// <summary>
    /// After a delay, this raises forward speed and grants a first-attack buff.
    /// </summary>
    public class Buff_Rush : Buff {
        bool boostApplied;
        public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal) {
            // Stops the timers of an earlier Init before base.Init starts the duration timer.
            this.StopAllCoroutines();
            base.Init(buffInfo, character_causer, character_goal);
            // A boost from an earlier Init is taken back; this one comes after its own delay.
            OnRemove();
            boostApplied = false;
            StartCoroutine(WaitForSecond());
        }

        protected override void OnRemove() {
            // Speed is undone only if the delayed boost has already been applied.
            if (boostApplied)
                character_goal.CharacterData.speed_forward -= buffData.value;
        }

        IEnumerator WaitForSecond() {
            yield return Yielders.GetWaitForSeconds(buffData.value);
            // The same value is both the delay and the speed gain. For example, 2 adds +2 speed
            // after 2 seconds.
            character_goal.CharacterData.speed_forward += buffData.value;
            character_goal.gameObject.AddComponent<Buff_FirstAttackAward>().Init(new BuffInfo(StrategyGameData.Instance.attackDataConfig.buffDataDictionary["key"]), character_goal, character_goal);
            boostApplied = true;
        }

    }
}
