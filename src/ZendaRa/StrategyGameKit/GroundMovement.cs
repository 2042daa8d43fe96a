/*
 * Movement for being on the ground. Init marks the state as GROUND, and the MOBILE0 animation
 * plays. GainingControl does nothing, LosingControl returns false and DoMove returns true.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
    public class GroundMovement : Movement
    {

        public override void Reset()
        {
            base.Reset();
        }

        public override Movement Init(Character character)
        {
            characterState = CharacterState.GROUND;
            return base.Init(character);
        }


        public override void GainingControl()
        {

        }
        /// <summary>
        /// Returns false, as the base does.
        /// </summary>
        public override bool LosingControl()
        {
            return false;
        }

        public override AnimationState AnimationState
        {
            get
            {
                return AnimationState.MOBILE0;
            }
        }

        public override bool DoMove()
        {
            return true;
        }
    }

}
