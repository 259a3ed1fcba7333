/*
 * Publisher that writes each badge name and progress value to the Unity console. It keeps no state
 * and sends nothing anywhere.
 */
using UnityEngine;
using Talvovik.EntitySystem;

namespace Talvovik.Achievement.Publishers
{
	public class DebugAchievementPublisher : IAchievementPublisher
	{
		public DebugAchievementPublisher ()
		{
		}
	
		#region IAchievementPublisher implementation
		public void ReportProgress (IEntity badge, double progress)
		{
			Debug.Log("Got Badge [" + badge.Name + "] to " + progress);
		}
		#endregion
	}
}
