/*
 * Holds one stage's waves, coins, map names, hero start and power-ups; StageLogic replaces the
 * four-slot power-up array with a six-slot one.
 */
using Talvovik.EntitySystem;
using System.Collections.Generic;
using UnityEngine;
using BrareRix.Components;


namespace BrareRix.Classes {
	public class Stage {
		public IList<Wave> waves;
		public int heroCoins;
		public string frontMap = string.Empty;
		public string backgroundMap = string.Empty;		
		public string effectFrontMap = string.Empty;		
		public Vector3 heroPosition = Vector3.zero;
        public PowerUp[] stagePowerUps = new PowerUp[4]; 
	}
}
