/*
 * Movement for standing idle in one of two variants picked by IdleType. A value of 0 selects the
 * fighting idle, and any other value selects the free idle. The choice sets both the animation and
 * the character's State set in Init.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class IdleMovement : Movement
    {
        public int IdleType;

        public override AnimationState AnimationState
        {
            get
            {
                if (IdleType == 0) {

                    return AnimationState.IDLE0;
                } else {
                    //for Idle1
                    return AnimationState.IDLE1;
                }
            }
        }

        public override void Reset()
        {
            base.Reset();
        }

        public override Movement Init(Character character)
        {
            if (IdleType == 0) {
                character.State = CharacterState.IDLE_FIGHT;
            } else {
                character.State = CharacterState.IDLE_FREE;
            }
            // characterState is IDLE_FIGHT whatever IdleType is; only character.State differs
            // between the variants.
            characterState = CharacterState.IDLE_FIGHT;
            return base.Init(character);
        }


        public override void GainingControl()
        {

        }

        public override bool LosingControl()
        {
            return false;
        }

        public override bool DoMove()
        {
            return true;
        }
    }
}
