/*
 * Sends achievement progress and leaderboard scores to Unity's Social API once the local user is
 * authenticated and achievements have loaded. Until then progress reports are queued, one per
 * badge name, and scores are dropped. The single instance starts authentication in its private
 * constructor. Successful authentication loads achievements, and that callback sets ready and
 * replays the queue.
 */
using System.Collections.Generic;
using Talvovik.EntitySystem;
using Talvovik.Leaderboard;
using UnityEngine;
using UnitySocial = UnityEngine.Social;
using UnitySocialPlatforms = UnityEngine.SocialPlatforms;

namespace Talvovik.Achievement.Publishers
{
	public class PendingAchievement
	{
		public IEntity achievement;
		public double progress;
	}

	public class GameCenterAchievementPublisher : IAchievementPublisher , ILeaderBoardPublisher
	{	
		bool ready;
		Dictionary<string,PendingAchievement> pendingAchievements;
		
		static GameCenterAchievementPublisher instance = new GameCenterAchievementPublisher();
		
		private GameCenterAchievementPublisher()
		{
			ready = false;
			pendingAchievements = new Dictionary<string,PendingAchievement>();
			// Runs when the static instance is first created, so authentication begins the first
			// time this type is used.
			UnitySocial.localUser.Authenticate (ProcessAuthentication);
		}
		
		public static GameCenterAchievementPublisher Instance{ get{return instance;} }
		
		private void ProcessAuthentication (bool success) 
		{
			// On failure ready stays false. Reports remain queued and scores keep being dropped.
			if(success)
				UnitySocial.LoadAchievements(FlushPendingAchievements);
		}
		
		private void FlushPendingAchievements(UnitySocialPlatforms.IAchievement[] achievements)
		{
			// Set before the replay so the ReportProgress calls take the send path. Otherwise they
			// would add to the dictionary while it is being enumerated.
			ready = true;
			
			foreach(PendingAchievement pa in pendingAchievements.Values)
			{
				ReportProgress(pa.achievement, pa.progress);
			}
			pendingAchievements.Clear();
		}
		
		
		
		#region IAchievementPublisher implementation
		public void ReportProgress (IEntity badge, double progress)
		{
			if(ready)
			{
				AchievementData achievementData = badge.Get<AchievementData>();
				if (achievementData != null)
				{
					// Social expects percent. For example, progress 0.5 is sent as 50. Badges
					// without AchievementData are skipped, and the result callback does nothing.
					UnitySocial.ReportProgress(achievementData.GameCenterId, progress * 100, success => {});
				}
			}
			else
			{
				PendingAchievement pa = new PendingAchievement();
				pa.achievement = badge;
				pa.progress = progress;
				// One report per badge name is queued, the highest. For example, 0.2 then 0.8
				// replays 0.8.
				if(!pendingAchievements.ContainsKey(badge.Name) || pendingAchievements[badge.Name].progress < progress)
				{
					pendingAchievements[badge.Name] = pa;
				}
			}
		}
		#endregion
		#region ILeaderBoardPublisher implementation
		public void ReportScore (string board, long score)
		{
			if(ready)
			{
				// Scores sent before ready are not queued and are lost.
				UnitySocial.ReportScore(score, board, success => {});
			}
		}
		#endregion
	}
}
