/*
 * Models a timed power-up that applies its list of IMod modifiers when activated and removes them
 * when it ends. Active starts both timers and applies each mod once. Update, called every frame,
 * counts the cooldown and duration down by Time.deltaTime and deactivates the power-up when the
 * duration runs out. ForceDeactivate ends it early, and FastReload clears the remaining cooldown.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BrareRix.Classes {
	public class PowerUp {

        //Delegates for new events
        public delegate void OnPowerUpActivated();
        public delegate void OnPowerUpDeactivated();
		/// PowerUp MEMBERS
		public string name;
		public string icon;
		public float cooldown;
		public float duration;
		/// <summary>
		/// Remaining cooldown in seconds; it can finish slightly below zero because Update
		/// subtracts a whole frame whenever the value is still positive.
		/// </summary>
		public float actualCoolDown;
		public float actualDuration;
		public List<IMod> modList;
		public ACTION_TRIGGER actionTrigger;
		public bool isActive;
		public int usageNumber;
		public int enemiesKilled;
		/// <summary>
		/// StateLogic.SaveStats uses this as the child name under PowerUpAchievements, adding
		/// usageNumber and enemiesKilled there.
		/// </summary>
		public string elementName;

        //Delegates for Events
        public OnPowerUpActivated onPowerUpActivated;
        public OnPowerUpDeactivated onPowerUpDeactivated;


		public enum ACTION_TRIGGER { ON_HERO_ATTACK, ON_ACTIVATE }
		
		/// <summary>
		/// isActive starts false.
		/// </summary>
		public PowerUp(string _name, string icon, int activation, float _cooldown, float _duration, List<IMod> mods)
		{
			name = _name;
			this.icon = icon;
			cooldown = _cooldown;
			duration = _duration;
			actualCoolDown = 0f;
			actualDuration = 0f;
			actionTrigger = (ACTION_TRIGGER)activation;
			modList = mods;
			usageNumber = 0;
			enemiesKilled = 0;
		}

		/// <summary>
		/// Leaves modList null, so a list must be assigned before Active or either deactivation
		/// method runs.
		/// </summary>
		public PowerUp() : this("default", "0", 0, 0f, 0f, null) {}

		
		/// <summary>
		/// Does nothing while already active, so mods are not applied twice. A power-up with zero
		/// duration never counts down in Update and stays active until Deactivate or
		/// ForceDeactivate is called.
		/// </summary>
		public void Active()
		{
			if(!isActive)
			{
				actualDuration = duration;
				actualCoolDown = cooldown;

				for (int i = 0; i < modList.Count; i++)
				{
					modList[i].Apply();
				}

				isActive = true;
				if(onPowerUpActivated!=null)
					onPowerUpActivated();
			}
		}
		
		public void Update()
		{
			if(actualCoolDown > 0)
			{
				actualCoolDown -= Time.deltaTime;
			}
			
			if(isActive && actualDuration > 0)
			{
				actualDuration -= Time.deltaTime;
				
				// Deactivate needs the duration at or below zero, so a countdown landing on zero ends too.
				if(actualDuration <= 0)
				{
					Deactivate();
				}
			}
		}
		
		public void Deactivate()
		{
			if(isActive && actualDuration <= 0)
			{
				for (int i = 0; i < modList.Count; i++)
				{
					modList[i].Unapply();
				}
				
				isActive = false;
				if(onPowerUpDeactivated!=null) onPowerUpDeactivated();
			}
		}		
		
		public void ForceDeactivate()
		{
			if(isActive )
			{
				for (int i = 0; i < modList.Count; i++)
				{
					modList[i].Unapply();
				}
				
				isActive = false;
				actualDuration = 0;
				if(onPowerUpDeactivated!=null) onPowerUpDeactivated();
			}
		}
		
		public void FastReload ()
		{
			actualCoolDown = 0;
		}

	}
}
