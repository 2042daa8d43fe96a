/*
 * Multiplies damage by a coefficient while the buff lasts and shows an effect on the target during
 * that time. Init takes the coefficient from the BuffInfo override when set, or else from the buff
 * data. It then spawns the effect prefab under the target's CrazyPoint, or reuses the child
 * already there. OnRemove hides the effect again.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
    public class Buff_FinalDamageChange : Buff {
        private float coefficientValue;
        private GameObject crazyEffect;
        
        public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal) {
            base.Init(buffInfo, character_causer, character_goal);
            if (buffInfo.OverrideValue)
                coefficientValue = buffInfo.OverridedValue;
            else
                coefficientValue = buffInfo.BuffData.value;
            // When CrazyPoint already has a child, child 0 of the transform named CrazyPoint is
            // reactivated instead of a second prefab being instantiated.
            if (character_goal.CrazyPoint.childCount == 0) {
                GameObject crazyEffectPrefab = Resources.Load(@"Particle/Prefab/jnb_100131") as GameObject;
                this.crazyEffect = GameObject.Instantiate(crazyEffectPrefab, character_goal.CrazyPoint);
                this.crazyEffect.transform.ResetTransform(Space.Self);
            } else {
                crazyEffect = character_goal.transform.FindDeepChild("CrazyPoint").GetChild(0).gameObject;
            }
            crazyEffect.SetActive(true);
        }

        /// <summary>
        /// With a coefficient of 1.5, 200 damage becomes 300.
        /// </summary>
        public float CalculateDamage(float damage) {
            return damage * coefficientValue;
        }

        protected override void OnRemove() {
            base.OnRemove();
            crazyEffect.SetActive(false);
        }

    }

}
