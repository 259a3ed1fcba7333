using System;
using Talvovik.EntitySystem;

namespace Talvovik.Mechanics
{
	public class RewardSystem
	{
		
	    /// <summary>
	    /// Static backing delegate for OnReward; subscribers stay until they remove themselves.
	    /// </summary>
	    private static Action<RewardEventArgs> notify;
	    private static readonly Random random = new Random();
	    public static event Action<RewardEventArgs> OnReward {
			add {
				notify += value;
			}
			remove {
				notify -= value;
			}
		}
		
		public static void applyRewards(IEntity rewardContainer, IEntity targetStats) 
		{
			// A null container or target applies nothing and raises no event.
			if (rewardContainer != null && targetStats != null) 
			{
				foreach (IEntity child in rewardContainer.Childs) 
				{
					// Children without an IReward component are skipped.
					IReward reward = child.Get<IReward>();
					if(reward != null) 
					{
						applyReward(reward, targetStats);
					}
				}
			}
		}

		/**
	     * Depending on the reward type it sets, increments, increments by a random amount from the value to the max value,
	     * or increments with the given chance, to the value. Then it has to notify the new value to the
	     * applyRewards function.
	     */
		public static void applyReward(IReward reward, IEntity targetStats) 
		{
			// Runs before the type check, so the stat is created even when a CHANCE roll then
			// misses.
			IStat stat = getStatOrCreate(targetStats, reward.Stat);

			switch (reward.RewardType)
			{
				case RewardType.FIXED: stat.Value = reward.Value; break;
				case RewardType.INC: stat.Value += reward.Value; break;
				// Next's upper bound is exclusive, hence +1: Value 5, MaxValue 10 adds 5 to 10.
				case RewardType.RANGE: stat.Value += random.Next(reward.Value, reward.MaxValue + 1); break;
				case RewardType.CHANCE:
					// Applies with probability Chance; a miss returns without notifying.
					if (random.NextDouble() >= reward.Chance) return;
					stat.Value += reward.Value; break;
			}
			if ( notify != null )
			{
				notify(new RewardEventArgs(reward, stat));
			}
		}

		private static IStat getStatOrCreate(IEntity rootStats, string childPath) 
		{
			IStat result = null;
			// Stat is a slash-separated path; missing levels are created under the previous one,
			// and a new leaf starts at 0.
			string[] levels = childPath.Split('/');
			IEntity currentChild = rootStats;
			foreach (string levelName in levels) 
			{
				IEntity level = currentChild.FindChild(levelName);
				if(level == null) 
				{
					level = EntitySystem.EntitySystem.CreateEntity(levelName);
					level.Parent = currentChild;
				}
				currentChild = level;
			}
			
			result = currentChild.Get<IStat>();
			if(result == null) 
			{
				result = currentChild.Add<IStat>(new BaseStat(0));
			}
			
			return result;
		}
	}
}
