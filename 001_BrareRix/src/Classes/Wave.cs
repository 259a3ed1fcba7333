/*
 * Describes a wave as a list of monster groups plus a preparation time and a duration. Both static
 * builders return a wave with a single group whose monsters have 1 hp, 1 damage, speed 3 and 2 xp.
 */
using System.Collections;
using System.Collections.Generic;
				using UnityEngine;

namespace BrareRix.Classes
{
    public class Wave
    {
		public IList<MonsterWave> monsterList; // monsterList = monsters in the wave
		public float       duration;
		public float        preparationTime; // in seconds

		/// <summary>
		/// Leaves monsterList null; callers assign it.
		/// </summary>
		public Wave () {}

        //Static wave type creation for development
        public static Wave WaveType1 ()
        {
        Wave  wave = new Wave ();			
			wave.monsterList = new List<MonsterWave> ();
			MonsterType type = new MonsterType();
			type.hp = 1;
			type.damage = 1;
			type.speed = 3;
			type.monsterMaterial = "mat";
			type.monsterMesh = "";
			type.xp = 2;
			// The type id stays at its default of 0 here.
			wave.monsterList.Add (new MonsterWave(15, type));
			wave.preparationTime = 5;
			wave.duration = 15;
            return wave;
        }

        //Static wave type creation for development
        public static Wave WaveTypeWithParams (string materialName, string meshName, int monstersNumber, int monsterTypeId = 0, int preparationTime = 5,int durationTime = 15)
        {
            //Creation of a Wave with params
        Wave  wave = new Wave ();			
			wave.monsterList = new List<MonsterWave> ();
			MonsterType type = new MonsterType();
			type.hp = 1;
			type.damage = 1;
			type.speed = 3;
			type.monsterMaterial = materialName;
			type.monsterMesh = meshName;
			type.xp = 2;
            type.id = monsterTypeId;
			// With the default arguments the result matches WaveType1 apart from the given names,
			// count and id.
			wave.monsterList.Add (new MonsterWave(monstersNumber, type));
			wave.preparationTime = preparationTime;
			wave.duration = durationTime;
            return wave;
        }

    }
}
