/*
 * Raycast variant exposing a shared static default hit and a LayerMask property that reads and
 * writes the inherited layerMask field.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{

	public class NoAllocationRaycast : BasicRaycast
	{
		public static RaycastHit2D EmptyRaycastHit;

		public override int LayerMask
		{
			get
            {
                return layerMask;
            }
			set
            {
                layerMask = value;
            }
		}

		static NoAllocationRaycast()
		{
		}
	}
}
