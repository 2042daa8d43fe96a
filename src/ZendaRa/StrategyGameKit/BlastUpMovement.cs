/*
 * Movement for being blasted upward. Init marks the state as BEAT_UP and zeroes
 * BlastVelocityRemain before the base Init. The FLY0 animation plays, and DoMove returns true with
 * no motion of its own.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class BlastUpMovement : Movement {
        public bool forceControl = false;

        public float BlastVelocityRemain { get; set; }

        public override void Reset()
        {
            base.Reset();
        }

        public override Movement Init(Character character)
        {
            characterState = CharacterState.BEAT_UP;
            BlastVelocityRemain = 0;
            return base.Init(character);
        }


        public override void GainingControl()
        {

        }
        /// <summary>
        /// Returns false, the same as the base version.
        /// </summary>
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
