// Stand-in for Unity's Social API on its own local platform, as when no Google Play plug-in is
// active: sign-in answers true, scores and achievement progress are kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static readonly SortedDictionary<string, long> scores = new SortedDictionary<string, long>(StringComparer.Ordinal);
        static readonly SortedDictionary<string, double> progress = new SortedDictionary<string, double>(StringComparer.Ordinal);

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievementID, double value, Action<bool> callback)
        {
            progress[achievementID] = value;
            callback?.Invoke(true);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards:");
            foreach (var s in scores) Debug.Log("  " + s.Key + ": " + s.Value);
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements:");
            foreach (var p in progress) Debug.Log("  " + p.Key + ": " + p.Value + "%");
        }

        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback) { callback?.Invoke(true); }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}
