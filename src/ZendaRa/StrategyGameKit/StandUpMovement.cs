/*
 * Movement for getting back up. Init marks the state as STAND_UP, and the FLY0 animation plays,
 * the same as in BlastUpMovement. GainingControl does nothing, LosingControl returns false and
 * DoMove returns true.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class StandUpMovement : Movement
    {
        public override void Reset()
        {
            base.Reset();
        }

        public override Movement Init(Character character)
        {
            characterState = CharacterState.STAND_UP;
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
                return AnimationState.FLY0;
            }
        }

        public override bool DoMove()
        {
            return true;
        }
    }

}
