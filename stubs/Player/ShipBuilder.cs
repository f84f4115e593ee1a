// Stand-in for the Ship scene file: builds the objects and wiring of scene "Ship"
using UnityEngine;

namespace Player {
	public static class ShipBuilder {
		public static void Build() {
		}
	}
}
