/*
 * Unlocks an item by consuming its costs from targetStats and, only if that succeeds, applying its
 * reward children. A null item yields an empty result and false.
 */
using System.Collections.Generic;
using Talvovik.EntitySystem;
using UnityEngine;

namespace Talvovik.Mechanics
{
	public class UnlockSystem
	{
		public static bool unlock(IEntity item, IEntity targetStats, out ICollection<IConsumable> result)
		{
			if (item == null) {
				result = new List<IConsumable>();
				return false;
			}
			bool isOk = ConsumableSystem.Do(item, targetStats, out result);
			if (isOk) {
				RewardSystem.applyRewards(item, targetStats);
			}
			Debug.Log("Valor de resultisok"+ isOk);
			return isOk;
		}
	}
}
