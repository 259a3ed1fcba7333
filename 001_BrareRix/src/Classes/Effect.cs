using UnityEngine;

namespace BrareRix.Classes
{
	public class Effect {
		
		//Enum which store Golpe Effects
		public enum EFFECT_TYPE { INCREMENT, FACTOR }
		//Enum which store possible Golpe Effects to be able
		public enum ACTION_TRIGGER { ON_ATTACK, ON_ACTIVATE }
		
		public float duration;
		public string statID;
		public float amount;
		public ACTION_TRIGGER start;
		public EFFECT_TYPE type;


		/// <summary>
		/// quantity is an int stored as float; s is cast to ACTION_TRIGGER without a range check.
		/// </summary>
		public Effect(float duracion, string fld, int quantity, int s)
		{
			duration = duracion;
			statID = fld;
			amount = quantity;
			start = (ACTION_TRIGGER)s;
		}

		public Effect() : this(0f, string.Empty, 0, 0) {}

		public static Effect SetEffect ()
		{
			// Zero duration, stat "hp", amount 5, triggered on attack.
			return new Effect(0,"hp",5,0);

		}
}
}
