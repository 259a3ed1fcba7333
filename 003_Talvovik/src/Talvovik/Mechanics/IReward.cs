/*
 * Describes a reward applied to a stat path. RewardType selects how RewardSystem uses Value,
 * MaxValue and Chance.
 */
namespace Talvovik.Mechanics
{
	public interface IReward : Talvovik.EntitySystem.IEntityComponent
	{
		string Stat {
			get;
			set;
		}

		RewardType RewardType
		{
			get;
			set;
		}

		int Value {
			get;
			set;
		}

		int MaxValue {
			get;
			set;
		}

		float Chance {
			get;
			set;
		}
	}

	public enum RewardType 
	{
		FIXED,
		INC,
		RANGE,
		CHANCE
	}
}
