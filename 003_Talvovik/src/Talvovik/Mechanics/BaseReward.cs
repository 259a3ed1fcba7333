using Talvovik.EntitySystem;

namespace Talvovik.Mechanics
{
	/**
	 * Component that defines the behaviour of stats. The stats are defines by an value and a maxvalue indicating how has to
	 * grow the stat, or decrease. For example a life stat indicates that when it reaches 0 you have died, so the maxvalue
	 * is 0, and the value is 100. The parent of this component should be the object that you want to apply to the reward.
	 * 
	 * The reward reporter object should be another component that has on its container the logic behind and the only access
	 * should be through the reward interface.
	 */
	public class BaseReward : EntityComponent, IReward
	{
		public static readonly string STAT = "Stat";
		public static readonly string REWARD_TYPE = "RewardType";
		public static readonly string VALUE = "Value";
		public static readonly string MAX_VALUE = "MaxValue";
		public static readonly string CHANCE = "Chance";
		
		/// <summary>
		/// Stat stays unset here; it must be set before applying, because RewardSystem splits it as
		/// a path and Split fails on null.
		/// </summary>
		public BaseReward() : this(null)
		{
			
		}
		
		public BaseReward(string stat) 
		{
			Stat = stat;
			// INC adds Value to the target stat.
			RewardType = RewardType.INC;
		}
		
		public string Stat 
		{
			get 
			{
				return Get<string> (STAT);
			}
			set 
			{
				Set<string>(STAT, value);
			}
		}

		public RewardType RewardType
		{
			get 
			{
				return Get<RewardType>(REWARD_TYPE);
			}
			set 	
			{
				Set<RewardType>(REWARD_TYPE, value);
			}
		}
		
		public int Value 
		{
			get 
			{
				return Get<int>(VALUE);
			}
			set 
			{
				Set<int>(VALUE, value);
			}
		}
		
		/// <summary>
		/// Only RANGE reads MaxValue, as an inclusive upper bound.
		/// </summary>
		public int MaxValue 
		{
			get 
			{
				return Get<int>(MAX_VALUE);
			}
			set 
			{
				Set<int> (MAX_VALUE, value);
			}
		}
		

		public float Chance 
		{
			get 
			{
				// A missing or unreadable Chance is stored and returned as 0, so a CHANCE reward
				// with it never applies.
				try {

					return Get<float>(CHANCE);
				} catch (System.Exception) {
					this.Chance = 0;
					return 0;
				}
			}
			set 
			{
				Set<float> (CHANCE, value);
			}
		}

	}
}
