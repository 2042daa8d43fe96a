/*
 * Movement for dodging. Init marks the state as DODGE, and GainingControl passes to the base hook.
 * LosingControl returns false and DoMove returns true.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
    public class DodgeMovement : Movement
    {

        /// <summary>
        /// Overrides only to return the base value, IDLE0.
        /// </summary>
        public override AnimationState AnimationState
        {
            get {
                return base.AnimationState;
            }
        }

        public override void Reset()
        {
            base.Reset();
        }

        public override Movement Init( Character character )
        {
            characterState = CharacterState.DODGE;
            return base.Init( character );
        }


        public override void GainingControl()
        {
            base.GainingControl();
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
