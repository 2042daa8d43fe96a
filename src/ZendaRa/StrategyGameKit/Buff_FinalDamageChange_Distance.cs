/*
 * Scales damage by the distance from the causer's BornPosition to the target, giving damage ×
 * distance × 0.1; for example, 50 damage at 20 units becomes 100.
 */
using UnityEngine;
namespace ZendaRa.StrategyGameKit {
    public class Buff_FinalDamageChange_Distance : Buff {
        private const float damageFactor = 0.1f;
        private float distance;
        public Character BeHurtCharacter { get; private set; }

        public float CalculateDamage(Character beHurtCharacter, float damage) {
            this.BeHurtCharacter = beHurtCharacter;
            distance = (character_causer.BornPosition - beHurtCharacter.transform.position).magnitude;
            return damage * distance * damageFactor;
        }
    }

}
