/*
 * Describes a kind of monster: stats, mesh and material names, and an id that StageLogic derives
 * from the material.
 */
using UnityEngine;

namespace BrareRix.Classes {
	public class MonsterType {
		
		public int hp;
		public int damage;
        public int xp;
        public double speed;
		public string monsterMesh = string.Empty;
        public string monsterMaterial = string.Empty;
        public int id;
	}
}
