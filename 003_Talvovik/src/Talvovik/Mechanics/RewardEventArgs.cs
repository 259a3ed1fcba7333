/*
 * Read-only payload for reward notifications: the applied reward and the stat it changed, read
 * after the change.
 */
using System;
using Talvovik.EntitySystem;

namespace Talvovik.Mechanics
{
	public class RewardEventArgs : EventArgs
	{
		private IReward reward;

		private IStat stat;
		
		public RewardEventArgs(IReward reward, IStat stat) 
		{
			this.reward = reward;
			this.stat = stat;
		}
		
		public IReward Reward
		{
			get 
			{
				return reward;
			}
		}

		public IStat Stat 
		{
			get 
			{
				return stat;
			}
		}
	}
}
