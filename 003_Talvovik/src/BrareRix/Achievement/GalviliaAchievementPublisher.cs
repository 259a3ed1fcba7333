/*
 * Keeps achievement state in memory for the game's own screens. It holds the highest progress seen
 * per badge name, a list of badges reported as complete, and every reward event raised by
 * RewardSystem. The single instance is created by a static field, and its constructor subscribes
 * to RewardSystem.OnReward. AchievementsDisplay reads the completed and reward lists and then
 * calls Clear.
 */
using System;
using System.Collections.Generic;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;
using Talvovik.Achievement.Publishers;

namespace BrareRix.Achievement
{	
	public class GalviliaAchievementPublisher : Talvovik.Achievement.IAchievementPublisher
	{
		/// <summary>
		/// Pairs a badge entity with the highest progress reported for it.
		/// </summary>
		public class BadgeProgress
		{
			IEntity badge;
			public IEntity Badge
			{
				get{ return badge;}
				set{ badge = value;}
			}
			
			double progress;
			public double Progress
			{
				get{ return progress;}
				set{ progress = value;}
			}
		}
		
		//Storage for now
		Dictionary<string,BadgeProgress> badges;
		/// <summary>
		/// A badge is added each time progress of 1 or more is reported for it, so the same badge
		/// can appear more than once.
		/// </summary>
		List<IEntity> completedAchievements;
		List<RewardEventArgs> obtainedRewards;
		
		public GalviliaAchievementPublisher()
		{
			badges = new Dictionary<string, BadgeProgress>();
			completedAchievements = new List<IEntity> ();
			obtainedRewards = new List<RewardEventArgs> ();
			RewardSystem.OnReward += ReportReward;
		}
		
		static GalviliaAchievementPublisher singleton = new GalviliaAchievementPublisher();
		
		public static GalviliaAchievementPublisher Instance{ get{ return singleton;} }					
		
		/// <summary>
		/// Builds a new array from the dictionary values, so callers get a snapshot rather than
		/// live storage.
		/// </summary>
		public BadgeProgress[] Achievements	
		{
			get{
				BadgeProgress[] bprogress = new BadgeProgress[badges.Count];
				badges.Values.CopyTo(bprogress,0);
				return bprogress;
			}
		}
		
		public IEntity[] CompletedAchievements
		{
			get{ return completedAchievements.ToArray();}
		}
		
		public RewardEventArgs[] ObtainedRewards
		{
			get{ return obtainedRewards.ToArray();}
		}

		/// <summary>
		/// Resets only the two lists. Badge progress in the dictionary stays.
		/// </summary>
		public void Clear()
		{
			completedAchievements.Clear();
			obtainedRewards.Clear();
		}
		
		#region IAchievementPublisher implementation
		public void ReportProgress (IEntity badge, double progress)
		{
			// Entities without AchievementData are ignored completely.
			AchievementData data = badge.Get<AchievementData>();
			if(data != null)
			{
				if(progress >= 1)
				{
					completedAchievements.Add(badge);
				}

				string key = badge.Name;
				BadgeProgress bprogress = null;
				
				// The first report for a name creates its entry, which starts at progress 0.
				if(!badges.TryGetValue(key,out bprogress))
				{
					bprogress = new BadgeProgress();
					bprogress.Badge = badge;
					badges.Add(key,bprogress);
				}
				
				// Only increases are stored. For example, 0.5 followed by 0.3 leaves 0.5.
				if(progress > bprogress.Progress)
				{
					bprogress.Progress = progress;
				}
			}
		}
		#endregion
		private void ReportReward(RewardEventArgs args)
		{
			// Appended in the order RewardSystem raises them, until Clear is called.
			obtainedRewards.Add (args);
		}
		
		/// <summary>
		/// Removes the reward handler subscribed in the constructor.
		/// </summary>
		~GalviliaAchievementPublisher()
		{
			RewardSystem.OnReward -= ReportReward;
		}
	}
}
