/*
 * Holds the world position where a unit should spawn.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
	public class BornConfig {
		public Vector3 BornPosition;
		public BornConfig (Vector3 BornPosition) {
			this.BornPosition = BornPosition;
		}
	}
}
