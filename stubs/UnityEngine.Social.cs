// Stand-in for Unity's social API (UnityEngine.Social and UnityEngine.SocialPlatforms), the
// sign-in service that takes achievements and scores. No service is reached: the local user
// signs in at once, and what is reported is kept and answered back by LoadAchievements and
// LoadScores.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
    }

    public interface IScore
    {
        string leaderboardID { get; }
        long value { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        private class Report : IAchievement, IScore
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
            public string leaderboardID { get; set; }
            public long value { get; set; }
        }

        private static readonly ILocalUser user = new LocalUser();
        private static readonly Dictionary<string, Report> achievements = new Dictionary<string, Report>();
        private static readonly List<Report> scores = new List<Report>();

        public static ILocalUser localUser { get { return user; } }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            callback(achievements.Values.ToArray<IAchievement>());
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = new Report { id = achievementID, percentCompleted = progress };
            callback(user.authenticated);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores.Add(new Report { leaderboardID = board, value = score });
            callback(user.authenticated);
        }

        /// <summary>The scores reported to that board, in the order they came.</summary>
        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            callback(scores.Where(s => s.leaderboardID == leaderboardID).ToArray<IScore>());
        }
    }
}
