/*
 * Casts a 2D ray from the caster's world position along its rotated direction, reaching the fixed
 * feet length plus LookAhead, and holds an IMob reference for its owner.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
	public class NoAllocationSmartcast : NoAllocationRaycast, IRaycastColliderWithIMob
	{
		protected const float minFeetLength = 0.33f;

		protected IMob mob;

		public IMob Mob
		{
			get
			{
				return mob;
			}
			set
			{
				mob = value;
			}
		}

		/// <summary>
		/// Reads always return 0.33; a set stores into length but does not change what
		/// GetRaycastHit uses.
		/// </summary>
		public override float Length
		{
			get
            {
                return minFeetLength;
            }
            set
            {
                length = value;
            }
		}

		public override RaycastHit2D GetRaycastHit()
		{
			// A disabled caster returns the shared static hit without calling Physics2D.
			if (Disabled)
			{
				return NoAllocationRaycast.EmptyRaycastHit;
			}

			Vector3 point = this.WorldPosition;
			Vector3 direction = Transform.rotation * GetDirection();
			float distance = Length + LookAhead;
			return Physics2D.Raycast(point, direction, distance, LayerMask);
		}
	}
}
