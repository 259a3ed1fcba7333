/*
 * Stores a single keyed value, the number of monsters in a wave group, which defaults to 0.
 */
using Talvovik.EntitySystem;
using BrareRix.Components;

namespace BrareRix.Components
{
	public class MonsterWaveChars : EntityComponent, IMonsterWaveChars
	{
		public static readonly string QUANTITY = "Quantity";

		public int Quantity
		{
			get { return Get<int>(QUANTITY); }
			set { Set<int>(QUANTITY, value); }
		}

		public MonsterWaveChars () : this (0) {}
		public MonsterWaveChars (int quantity)
		{
			Quantity = quantity;
		}
	}
}
