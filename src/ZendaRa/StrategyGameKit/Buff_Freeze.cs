/*
 * Freezes the target. Init sets its state to BUFF_FROZEN, shows the frost sprite, stops animation
 * and attack coroutines and pauses the animation; OnRemove hides the sprite and unpauses. While
 * the target is frozen, each late update checks for death and runs removal and the death handling
 * itself.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
    public class Buff_Freeze : Buff {
        public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal) {
            base.Init(buffInfo, character_causer, character_goal);
            character_goal.State = CharacterState.BUFF_FROZEN;
            character_goal.FrezzeSprite.gameObject.SetActive(true);
            //遮挡
            character_goal.FrezzeSprite.sortingOrder = character_goal.SortingOrder + 2;
            character_goal.AnimationBridge.StopAllCoroutine();
            if (character_goal.Attacks != null)
                character_goal.Attacks.StopAllCoroutines();
            character_goal.AnimationBridge.Pause();
        }

        protected override void OnRemove() {
            character_goal.FrezzeSprite.gameObject.SetActive(false);
            character_goal.AnimationBridge.UnPause();

            // Attacks restart only if no Dizzy buff still holds the target; one frame is added to
            // the CD before the attack ends without a CD reset.
            if (!character_goal.ContainsBuff(BuffType.Buff_Dizzy) && character_goal.Attacks != null) {
                character_goal.Attacks.AddCD(Time.deltaTime);
                character_goal.Attacks.FinishAttackWithoutResetCD();
            }
        }

        protected override void DoLateUpdate() {
            // A target whose Blood reaches zero while frozen is unfrozen, killed and has its body
            // recycled here.
            if (character_goal.Blood <= 0) {
                this.OnRemove();
                character_goal.OnDead();
                character_goal.AnimationBridge.RecycleCadaver();
            }
        }
    }
}
