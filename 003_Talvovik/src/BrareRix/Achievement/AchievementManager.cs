/*
 * Loads achievement definitions from the "AchievementsJson" resource and connects each one to the
 * stats it measures. Progress reports then go to the two publishers, and rewards are applied once
 * an achievement reaches full progress. Plain achievements under "AchievementsHeroStats" are
 * measured against the "Stats" entity. Each power-up group under "AchievementsHeroPowers" is
 * measured against its own child of Stats/PowerUpAchievements, which is created if missing. init
 * must run before any progress event, because OnProgress relies on the two static entity fields it
 * fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Talvovik;
using Talvovik.Achievement;
using Talvovik.Achievement.Publishers;
using Talvovik.EntitySystem;
using Talvovik.Leaderboard;
using Talvovik.IO;
using Talvovik.Mechanics;

namespace BrareRix.Achievement
{
	public class AchievementManager
	{
		#region Achievement Testing and achievements
		static Talvovik.EntitySystem.IEntity heroStats = null;
		static Talvovik.EntitySystem.IEntity heroPowers = null;

		/// <summary>
		/// Filled once by the static initializer with the two publisher singletons. Every progress
		/// report goes to both of them.
		/// </summary>
		static List<IAchievementPublisher> publishers = GetPublishers();
		
		private static List<IAchievementPublisher> GetPublishers()
		{
			List<IAchievementPublisher> available = new List<IAchievementPublisher>();
			available.Add(GalviliaAchievementPublisher.Instance);
			available.Add(GameCenterAchievementPublisher.Instance);
			return available;
		}
		
		public static void init()
		{
			LoaderSystem LS = new LoaderSystem ();
			// The loader is told which concrete class to create for each component interface
			// before the JSON is read.
			LS.AddType (typeof(IRequirement), typeof(BaseRequirement));
			LS.AddType (typeof(IReward), typeof(BaseReward));
			LS.AddType (typeof(AchievementData), typeof(AchievementData));
			LoadManager.LoadFromResources ("AchievementsJson", LS);

			// These lookups run after loading because the entities come from the JSON just read.
			IEntity actHeroStats = EntitySystem.FindEntity ("AchievementsHeroStats");
			heroStats = EntitySystem.FindEntity("Stats");
			heroPowers = heroStats.FindChild("PowerUpAchievements");
			foreach (IEntity achievement in actHeroStats.Childs)
			{
				// Entries with no children are neither subscribed nor checked.
				if (achievement.Childs.Length > 0)
				{
					// Subscribes OnProgress so later stat changes report progress for this
					// achievement against heroStats.
					AchievementSystem.SetOnProgresiveAchievement(
						achievement,
						heroStats,
						OnProgress
					);
					
					ICollection<IRequirement> processed = null;
					float progress = 0;
					RequirementSystem.check(
						achievement,
						heroStats,
						out processed,
						out progress
					);
					// Reports the progress the stats already hold at startup. If it is already 1
					// or more, OnProgress also runs the reward step here.
					OnProgress(achievement, new AchievementEventArgs(progress));
				}
			}

				
			//Set PowerUp achievements
			IEntity actHeroPowers = EntitySystem.FindEntity ("AchievementsHeroPowers");
			foreach (IEntity power in actHeroPowers.Childs)
			{
				// Finds or creates the stat root named after the power. Parenting it under
				// PowerUpAchievements is what lets OnProgress find it again by name.
				IEntity heroPowerRoot = heroPowers.FindChild(power.Name);
				if (heroPowerRoot == null)
				{
					heroPowerRoot = EntitySystem.CreateEntity(power.Name);
					heroPowerRoot.Parent = heroPowers;
				}
				
				foreach (IEntity achievement in power.Childs)
				{
					if (achievement.Childs.Length > 0)
					{
						AchievementSystem.SetOnProgresiveAchievement(
							achievement,
							heroPowerRoot,
							OnProgress
						);
						
						ICollection<IRequirement> processed = null;
						float progress = 0;
						RequirementSystem.check(
							achievement,
							heroPowerRoot,
							out processed,
							out progress
						);
						
						OnProgress(achievement, new AchievementEventArgs(progress));
					}
				}
			}
		}
		
		/// <summary>
		/// Forwards every progress value to all publishers. When progress reaches 1, it chooses
		/// where rewards land by looking at the achievement's parent.
		/// </summary>
		private static void OnProgress(object sender, AchievementEventArgs args)
		{
			IEntity achievement = (IEntity)sender;
			foreach (IAchievementPublisher publisher in publishers)
			{
				publisher.ReportProgress(achievement,args.Progress);
			}
			
			if(args.Progress >= 1)
			{
				// For example, an achievement whose parent is a power group named P gets its
				// rewards on Stats/PowerUpAchievements/P. Direct children of
				// "AchievementsHeroStats" get theirs on Stats itself.
				if (achievement.Parent.Name == "AchievementsHeroStats")
				{
					RewardSystem.applyRewards(achievement, heroStats);
				}
				else
				{
					RewardSystem.applyRewards(achievement, heroPowers.FindChild(achievement.Parent.Name));
				}
					
			}
		}
		
		#endregion
	}
}
