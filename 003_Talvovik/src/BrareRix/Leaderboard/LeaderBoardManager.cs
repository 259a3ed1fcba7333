/*
 * Sends four stats to leaderboards. init finds the Kills, Level, fireball kills and heal uses
 * stats under "Stats" and subscribes to each one's "Value" change. Each change sends the new value
 * to its board through every publisher in the list. The list holds only the shared Game Center
 * publisher instance. init must run after the stats are loaded. Each further call adds another set
 * of handlers, so one change is then reported once per call.
 */
using System.Collections.Generic;
using Talvovik.Leaderboard;
using Talvovik.Achievement.Publishers;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

namespace BrareRix.Leaderboard {
public class LeaderBoardManager {
	/// <summary>
	/// Built once when the class is first used; sendScore reports to every publisher in it.
	/// </summary>
	private static List<ILeaderBoardPublisher> publishers = GetPublishers();

	private static List<ILeaderBoardPublisher> GetPublishers() {
		List<ILeaderBoardPublisher> list = new List<ILeaderBoardPublisher>();
		list.Add(GameCenterAchievementPublisher.Instance);
		return list;
	}
	public static void init() {
		IEntity statsEntity = EntitySystem.FindEntity("Stats");
		IStat kills = statsEntity.FindChild("Kills").Get<IStat>();
		IStat level = statsEntity.FindChild("Level").Get<IStat>();
		IStat fire = statsEntity.FindChild("PowerUpAchievements").FindChild("Fireball").FindChild("EnemiesKilled").Get<IStat>();
		IStat healer = statsEntity.FindChild("PowerUpAchievements").FindChild("Heal").FindChild("TimesUsed").Get<IStat>();
	
		kills.PropertyChanged["Value"].OnChange += (sender, e) => {
			sendScore("grp.galvilia.totalkills", kills.Value);
		};
		level.PropertyChanged["Value"].OnChange += (sender, e) => {
			sendScore("grp.galvilia.totallevel", level.Value);
		};
		fire.PropertyChanged["Value"].OnChange += (sender, e) => {
			sendScore("grp.galvilia.fire", fire.Value);
		};
		healer.PropertyChanged["Value"].OnChange += (sender, e) => {
			sendScore("grp.galvilia.heal", healer.Value);
		};
	
	
	}
	/// <summary>
	/// Publishers are called in list order; one that throws stops the ones after it.
	/// </summary>
	private static void sendScore(string board, long score) {
		foreach (ILeaderBoardPublisher publisher in publishers) {
			publisher.ReportScore(board, score);
		}
	}
}}
