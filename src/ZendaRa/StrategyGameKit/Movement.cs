/*
 * Base component for a character's movement states. Init stores the character and its Input, then
 * looks for an AnimationBridge on this object or its children, and returns itself; subclass Init
 * overrides return that result. The other virtual members give defaults: DoMove and LosingControl
 * return false, the animation is IDLE0 with priority 0, snapping to ground is on, and the hit and
 * direction hooks do nothing.
 */
using UnityEngine;


namespace ZendaRa.StrategyGameKit
{
	public class Movement : MonoBehaviour {
        [HideInInspector]
        public CharacterState characterState;
		protected Character character;
		protected AnimationBridge animationBridge;
		protected BaseInput input;
        public virtual int FacingDirection {
			// Reads the character set in Init, so it throws a NullReferenceException if Init has
			// not run.
			get { return character.FacingDirection; }
		}
		public virtual bool ShouldSnapToGround { get { return true; } }


		public virtual AnimationState AnimationState { get { return AnimationState.IDLE0; } }

		public virtual Movement Init(Character character) {
			this.character = character;
            input = character.Input;
            animationBridge = GetComponent<AnimationBridge>();
			if (animationBridge == null)
				animationBridge = GetComponentInChildren<AnimationBridge>();
			return this;
		}
		public virtual void Reset() { }

		public virtual bool DoMove() {
			return false;
		}
		public virtual void DoDamage(DamageInfo info) { }

		public virtual void DoDeath(DamageInfo info) { }

		public virtual void GainingControl() { }
		public virtual bool LosingControl() { return false; }

		public virtual void SetDirection(Vector2 direction) { }

		public virtual void HitCharacter(Character character, DamageInfo info) { }

		public virtual void SwitchDirection() { }

		public virtual bool ForceMaintainControl() { return false; }

        public virtual int AnimationPriority
        {
            get
            {
                return 0;
            }
        }
}
}
