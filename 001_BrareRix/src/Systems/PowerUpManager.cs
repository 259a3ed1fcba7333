/*
 * Holds the power-ups in a compacted array with a name-to-index map, updates them on each Update
 * call, and routes activations and hero attacks through them. FillPowerUps must run before the
 * other methods, since it creates both the array and the map. An activation either fires at once
 * or arms a power-up that the next DoHeroAttack consumes, and both paths report through
 * onPowerUpActivated.
 */
using System.Collections.Generic;
using UnityEngine;
using BrareRix.Classes;

namespace BrareRix.Systems
{ 
	public class PowerUpManager
	{
		public delegate void OnPowerUpActivated(string powerUpName, Vector3 position);
		public int powerUpsNumber = 0;
		Dictionary<string, int> powerUpTranslator;
		PowerUp[] powerUpArray;
		public OnPowerUpActivated onPowerUpActivated;

		/// <summary>
		/// Copies non-null entries in their original order; a duplicate name makes Dictionary.Add
		/// throw. With no non-null entries, the array and map stay null.
		/// </summary>
		public void FillPowerUps(PowerUp[] powerUpList)
		{
			for(int i=0;i<powerUpList.Length;i++)
			{
				if (powerUpList[i] != null)
				{
					powerUpsNumber ++;
				}
			}
			if (powerUpsNumber > 0)
			{
				powerUpArray = new PowerUp[powerUpsNumber];
				powerUpTranslator = new Dictionary<string, int>();
				int index = 0;
				for(int i=0;i<powerUpList.Length && index<powerUpsNumber;i++)
				{
					if (powerUpList[i] == null)
					{
						continue;
					}
					powerUpArray[index] = powerUpList[i];
					powerUpTranslator.Add(powerUpArray[index].name, index);
					index++;
				}
				powerUpsNumber = powerUpTranslator.Count;
			}
		}

		public void Update()
		{
			// Update each Power Up state
			for(int i=0;i<powerUpsNumber;i++)
			{
				powerUpArray[i].Update();
			}
		}

		public bool ActivatePowerUp(string powerUpName)
		{
			// An unknown name throws KeyNotFoundException, and a running cooldown returns false
			// without changing anything.
			int powerUpTranslated = powerUpTranslator[powerUpName];
			PowerUp tPowerUp = powerUpArray[powerUpTranslated];
			// Do we can activate it?
			if (tPowerUp.actualCoolDown > 0)
			{
				return false;
			}
			// Fires immediately at Vector3.zero and deactivates at once; this path ends at the
			// final false return.
			if (tPowerUp.actionTrigger == PowerUp.ACTION_TRIGGER.ON_ACTIVATE)
			{
				tPowerUp.Active();
				tPowerUp.usageNumber++;
				if (onPowerUpActivated != null)
				{
					onPowerUpActivated(tPowerUp.name, Vector3.zero);
				}
				tPowerUp.Deactivate();
			}
			if (tPowerUp.actionTrigger == PowerUp.ACTION_TRIGGER.ON_HERO_ATTACK)
			{
				// Deactivate previous activated power up
				for (int i=0;i<powerUpsNumber;i++)
				{
					if (powerUpArray[i].actionTrigger == PowerUp.ACTION_TRIGGER.ON_HERO_ATTACK)
					{
						powerUpArray[i].ForceDeactivate();
					}
				}
				tPowerUp.usageNumber++;
				tPowerUp.Active();
				return true;
			}
			return false;

		}

		public void DoHeroAttack(Vector3 position)
		{
			// Manage attack with power up active

			bool powerUpActivated = false;
			for (int i=0; i<powerUpsNumber;i++)
			{

				if (powerUpArray[i].isActive && powerUpArray[i].actionTrigger == PowerUp.ACTION_TRIGGER.ON_HERO_ATTACK)
				{
					int enemiesKilled = StagePlay.GetStageManager().HeroAttack(position);
					powerUpArray[i].enemiesKilled += enemiesKilled;
					if (onPowerUpActivated != null)
					{
						onPowerUpActivated(powerUpArray[i].name, position);
					}
					powerUpActivated = true;
				}
				// Deactivate runs on every power-up at each attack, armed or not.
				powerUpArray[i].Deactivate();
			}

			// Without an armed power-up, one plain attack runs and the event reports "Base".
			if (!powerUpActivated)
			{
				StagePlay.GetStageManager().HeroAttack(position);
				if (onPowerUpActivated != null)
				{
					onPowerUpActivated("Base", position);
				}
			}
		}

		public PowerUp[] GetPowerUps()
		{
			return powerUpArray;
		}

		public PowerUp GetPowerUpByName(string powerUpName)
		{
			return powerUpArray[powerUpTranslator[powerUpName]];
		}
	}
}
