/*
 * Keeps one hero's health, coins, experience, kills and combat modifiers, and notifies subscribers
 * through public delegate fields. Action radius, hero damage and enemy speed are each a base value
 * times a modifier that the Change methods multiply, so effects stack and are undone by passing
 * the reciprocal factor; enemy damage is instead a factor that gets replaced. Each change to
 * health, coins, experience or kills ends by calling a private Trigger method. That method invokes
 * its delegate only when something is subscribed. The kill count, experience and list of power-ups
 * used are what StateLogic.SaveStats adds into the persistent stats.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BrareRix.Classes {
	public class Hero {
		/// PRUEBA FUNCIONAMIENTO DELEGADO
		public delegate void HeroHPChange(int health);
		/// Események amikre subscribe-olunk.
		public  HeroHPChange onHeroHPChange;

        public delegate void HeroCoinsChange(int goldCoins);
        public HeroCoinsChange onHeroCoinsChange;

		/// Delegado amit signalizalunk ha egy esemény bekövetkezett és mindenki akit érdekel intézkedhet.
		/// Delegado de XP
		public delegate void HeroXPChange(int exp);
		/// Események amikre subscribe-olunk.
		public  HeroXPChange onHeroXPChange;

		/// Delegado de Daño
		public delegate void HeroTakesDamage(int damage);
		/// Események amikre subscribe-olunk.
		public  HeroTakesDamage onHeroTakesDamage;

		/// Delegado de Monstruos Muertos
		public delegate void MonsterKill(int numMonsters);
		/// Események amikre subscribe-olunk.
		public  MonsterKill onMonsterKill;

        /// <summary>
        /// Read only by the parameterless constructor, so changing it affects heroes created
        /// afterwards, not existing ones.
        /// </summary>
        public static float HeroBaseActionRadius = 4.5f;
		private int  maxHp;
		private int  hp;
		private float  baseActionRadius;
		public float  actionRadiusModifier;

		public Vector3 position;

		public int   baseDamage;
		public float damageModifier;

		public float baseEnemySpeed;
		public float enemySpeedModifier;


		/// <summary>
		/// Factor applied to negative amounts in RecieveDamage; ChangeEnemyDamage overwrites it
		/// rather than multiplying it.
		/// </summary>
		public float enemyDamage;


        private int  kills;
		private int  experience;

		public List<PowerUp> powerUpsUsedInStage;
		public int coins; 
        /// <summary>
        /// Grows only on positive coin changes, so spending lowers coins but never this total.
        /// </summary>
        public int stageEarnedCoins;

		public Hero() {
			maxHp = hp = 100;
			baseActionRadius = HeroBaseActionRadius;
			actionRadiusModifier = 1f;
			
			position = Vector3.zero;
			
			baseDamage = 1;
			damageModifier = 1f;


			baseEnemySpeed = 1;
			enemySpeedModifier = 1;

			enemyDamage = 1;
			
			kills = 0;
			experience = 0;

			powerUpsUsedInStage = new List<PowerUp> ();
			coins = 0;
            stageEarnedCoins= 0;
		}

        /// <summary>
        /// The health passed in becomes both current and maximum health, and the power-up list is
        /// stored as given rather than copied.
        /// </summary>
        public Hero(int hHealth, float hActionRadius, int hKills, int hExperience, Vector3 hPosition, int dam, List<PowerUp> powerUps, int hCoins) {
			maxHp = hp = hHealth;
			baseActionRadius = hActionRadius;
			actionRadiusModifier = 1f;
			
			position = hPosition;
			
			baseDamage = dam;
			damageModifier = 1f;

			baseEnemySpeed = 1;
			enemySpeedModifier = 1;

			enemyDamage = 1;
			
			kills = hKills;
			experience = hExperience;

			powerUpsUsedInStage = powerUps;
			coins = hCoins;
            stageEarnedCoins = 0;
		}

		// Health Functions

		public int GetHealth ()
		{
			return hp;
		}
		
		/// <summary>
		/// Clamped to 0..maxHp. Example: 90 + 25 gives 100 for a 100 hp hero, yet the damage event reports only
		/// negative changes.
		/// </summary>
		public void ChangeHealth (int modifier)
		{
			hp += modifier;
			if (hp > maxHp) 
				hp = maxHp;

			if (hp < 0)
				hp = 0;
			
			// Notify the listeners.
			TriggerOnHeroHPChange(); 

			if(modifier < 0)
				TriggerOnHeroTakesDamage(modifier);
		}

		public void RecieveDamage (int modifier)
		{

            // Healing is applied unscaled, while damage is scaled by enemyDamage and the cast
            // truncates toward zero, so -3 with a factor of 1.5 removes 4 hp, not 5.
            if (modifier > 0) { hp += modifier; }else{hp += (int)(modifier * enemyDamage);}

			
			if (hp > maxHp) 
				hp = maxHp;
			
			if (hp < 0)
				hp = 0;
			
			// Notify the listeners.
			TriggerOnHeroHPChange(); 
			
			// With a factor of 0 no damage event is raised, though the HP event above still fires.
			if(modifier * enemyDamage < 0)
				TriggerOnHeroTakesDamage((int)(modifier * enemyDamage));
        }

        #region COINS...

        public int GetCoins ()
        {
            return coins;
        }

        public int GetStageEarnedCoins ()
        {
            return stageEarnedCoins;
        }

        /// <summary>
        /// Negative modifiers spend coins and only positive ones add to stageEarnedCoins; the coin
        /// event reports the new balance.
        /// </summary>
        public void ChangeCoins (int modifier)
        {
            coins += modifier;

            if(modifier>0)
                stageEarnedCoins += modifier;

            // Notify the listeners.
            TriggerOnHeroCoinsChange();
        }
        #endregion

		#region ACTION RADIUS
        public float GetActionRadius ()
		{
            return baseActionRadius * actionRadiusModifier;
		}
		
		/// <summary>
		/// Multiplies, so two calls with 2 give a default hero a radius of 4.5 × 4 = 18, and a
		/// later call with 0.5 halves it back to 9.
		/// </summary>
		public void ChangeActionRadius (float modifier)
		{
            actionRadiusModifier *= modifier;
		}

		#endregion

		#region DAMAGE
		
		public int GetHeroDamage ()
		{
			// The cast truncates, so a base of 1 with modifier 1.5 still deals 1; only a modifier
			// of 2 or more raises it.
			return (int)(baseDamage * damageModifier);
		}
		
		public void ChangeHeroDamage (float modifier)
		{
			damageModifier *= modifier;
		}
		#endregion
		
		#region MONSTER'S SPEED
		public float GetEnemySpeed ()
		{
			return baseEnemySpeed * enemySpeedModifier;
		}
		
		public void ChangeEnemySpeed (float enemySpeed)
		{
            enemySpeedModifier *= enemySpeed;
		}

		#endregion

		/// <summary>
		/// Unlike the other Change methods this replaces the factor, so calling it with 1 restores
		/// unscaled enemy damage.
		/// </summary>
		public void ChangeEnemyDamage (float factor)
		{
			enemyDamage = factor;
		}

		public int GetExperience ()
		{
			return experience;
		}
		
		public void ChangeExperience (int modifier)
		{
			experience += modifier;
			
			// Notify the listeners.
			TriggerOnHeroXPChange(); 
		}

		public int GetKills ( )
		{
			return kills;
		}

		/// <summary>
		/// The kill event receives the running total, not the number just added.
		/// </summary>
		public void AddKills ( int deaths )
		{
			kills += deaths;
			
			// Notify the listeners.
			TriggerOnMonsterKill(); 
		}

		/// Lunk cuando cambia un valor, avisamos. ugye?
		/// 
		private void TriggerOnHeroHPChange ()
		{
			// The null check means an unsubscribed event is skipped instead of invoking a null
			// delegate, which would throw; the other Trigger methods follow the same pattern.
			if (onHeroHPChange != null)
				onHeroHPChange (hp);
		}

        private void TriggerOnHeroCoinsChange ()
        {
            if (onHeroCoinsChange != null)
                onHeroCoinsChange(coins);
        }
		
		private void TriggerOnHeroXPChange ()
		{
			if (onHeroXPChange != null)
				onHeroXPChange (experience);
		}

		private void TriggerOnMonsterKill ()
		{
			if (onMonsterKill != null)
				onMonsterKill (kills);
		}
		
		private void TriggerOnHeroTakesDamage (int damage)
		{
			if (onHeroTakesDamage != null)
				onHeroTakesDamage (damage);
		}

	}
}
