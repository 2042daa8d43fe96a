/*
 * Movement for taking a hit. Init marks the state as DAMAGE, and the HIT animation plays.
 * GainingControl does nothing, LosingControl returns false and DoMove returns true. DamageInfo is
 * a public field hidden from the Inspector.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
    public class DamageMovement : Movement
    {
        [HideInInspector]
        public DamageInfo DamageInfo;
        public override void Reset()
        {
            base.Reset();
        }

        public override Movement Init(Character character)
        {
            characterState = CharacterState.DAMAGE;
            return base.Init(character);
        }


        public override void GainingControl()
        {

        }
        public override bool LosingControl()
        {
            return false;
        }

        public override AnimationState AnimationState
        {
            get
            {
                return AnimationState.HIT;
            }
        }

        public override bool DoMove()
        {
            return true;
        }
    }

}
