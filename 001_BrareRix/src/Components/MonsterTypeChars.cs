/*
 * Stores a monster type's hp, damage, speed, xp, mesh and material as keyed component values. Each
 * property goes through Get and Set under its static key.
 * StageLogic.ConvertMonsterTypeFromEntityToClass copies these into a MonsterType and picks the
 * type id from the material name.
 */
using Talvovik.EntitySystem;
using BrareRix.Components;

namespace BrareRix.Components
{
	public class MonsterTypeChars : EntityComponent, IMonsterTypeChars
	{
		public static readonly string HP = "Hp";
		public static readonly string DAMAGE = "Damage";
		public static readonly string SPEED = "Speed";
        public static readonly string XP = "Xp";
		public static readonly string MONSTERMESH = "MonsterMesh";
		public static readonly string MONSTERMATERIAL = "MonsterMaterial";

		public int Hp
		{
			get { return Get<int>(HP); }
			set { Set<int>(HP, value); }
		}

		public int Damage
		{
			get { return Get<int>(DAMAGE); }
			set { Set<int>(DAMAGE, value); }
		}

        public double Speed
		{
            get { return Get<double>(SPEED); }
            set { Set<double>(SPEED, value); }
		}

        public int Xp
        {
            get { return Get<int> (XP); }
            set { Set<int>(XP, value); }
        }

		public string MonsterMesh
		{
			get { return Get<string>(MONSTERMESH); }
			set { Set<string>(MONSTERMESH, value); }
		}

		public string MonsterMaterial 
		{
			get { return Get<string>(MONSTERMATERIAL); }
			set { Set<string>(MONSTERMATERIAL, value); }
		}



		/// <summary>
		/// The default gives speed 1, while every other number is 0 and both names are empty.
		/// </summary>
		public MonsterTypeChars () : this (0,0,1,0,string.Empty,string.Empty) {}
		public MonsterTypeChars (int hp, int damage, double speed, int xp, string monsterMesh, string monsterMaterial)
		{
			Hp = hp;
			Damage = damage;
			Speed = speed;
			Xp = xp;
			MonsterMesh = monsterMesh;
			MonsterMaterial = monsterMaterial;
		}
	}
}
