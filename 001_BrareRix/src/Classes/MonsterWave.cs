/*
 * Pairs a monster type with how many of that type a wave spawns.
 */
using UnityEngine;

namespace BrareRix.Classes {
	public class MonsterWave {

		//monster quantity
		public int quantity;
		public MonsterType type;
		
		// constructor
		public MonsterWave (int q, MonsterType monsterType)
		{
			quantity = q;
			type = monsterType;
		}
	}
}
