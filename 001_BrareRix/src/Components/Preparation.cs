/*
 * Stores a wave's preparation time and duration as keyed component values.
 * StageLogic.ConvertWaveFromEntityToClass copies both into a Wave, and the default constructor
 * sets both to 0.
 */
using Talvovik.EntitySystem;
using BrareRix.Components;

namespace BrareRix.Components
{
	public class Preparation : EntityComponent, IPreparation
	{
		public static readonly string PREPARATIONTIME = "PreparationTime";
		public static readonly string DURATION = "Duration";

		public float PreparationTime
		{
			get { return Get<float>(PREPARATIONTIME); }
			set { Set<float>(PREPARATIONTIME, value); }
		}

		public float Duration
		{
			get { return Get<float>(DURATION); }
			set { Set<float>(DURATION, value); }
		}

		public Preparation () : this (0f,0f) {}
		public Preparation (float preparationTime, float duration)
		{
			PreparationTime = preparationTime;
			Duration = duration;
		}
	}
}
