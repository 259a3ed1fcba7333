/*
 * Holds one monster's stats, a position starting at the origin, and an identity world matrix.
 */
using UnityEngine;

namespace BrareRix.Classes {
	public class Monster {

		public int hp;
		public int monsterType;
		public int damage;
		public int xp;
        public double speed;
		public Vector3 position = Vector3.zero;
		public Matrix4x4 worldMatrix = Matrix4x4.identity;
	}
}
