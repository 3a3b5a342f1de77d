// Stand-in for the Unity engine: Social (Game Center leaderboard/achievements), answering success and recording what was reported.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string userName { get; }
        string id { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool signedIn;
            public string userName { get { return "Player"; } }
            public string id { get { return "local-player"; } }
            public bool authenticated { get { return signedIn; } }
            public void Authenticate(Action<bool> callback) { signedIn = true; if (callback != null) callback(true); }
        }

        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
        }

        static LocalUser user;
        // Recorded for tests: scores as (score, leaderboard id), achievement progress by id, UI opened counts.
        public static List<KeyValuePair<long, string>> reportedScores;
        public static Dictionary<string, double> reportedProgress;
        public static int leaderboardShown, achievementsShown;

        static Social() { Clear(); Host.reset += Clear; }

        static void Clear()
        {
            user = new LocalUser();
            reportedScores = new List<KeyValuePair<long, string>>();
            reportedProgress = new Dictionary<string, double>();
            leaderboardShown = achievementsShown = 0;
        }

        public static ILocalUser localUser { get { return user; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            reportedScores.Add(new KeyValuePair<long, string>(score, board));
            if (callback != null) callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reportedProgress[achievementID] = progress;
            if (callback != null) callback(true);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            var list = new List<IAchievement>();
            foreach (var p in reportedProgress) list.Add(new Achievement { id = p.Key, percentCompleted = p.Value });
            callback(list.ToArray());
        }

        public static void ShowLeaderboardUI() { leaderboardShown++; }

        public static void ShowAchievementsUI() { achievementsShown++; }
    }
}
