// Stand-in of the sign-in and leaderboard services (Google Play Games and Unity's Social API), which
// can't be reached here: sign-in succeeds as this machine's user; achievements and scores are kept
// in a local list; the leaderboard UI prints that list.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Debug.Log("[play games] activate");
            return new PlayGamesPlatform();
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public string userName => Environment.UserName;
            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("[social] signed in as " + userName);
                callback(true);
            }
        }

        // What was reported, in order: "achievement ID 100" or "score BOARD 1234".
        public static readonly List<string> Reported = new List<string>();

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Reported.Add($"achievement {achievementID} {progress}");
            Debug.Log($"[social] achievement {achievementID} {progress}");
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Reported.Add($"score {board} {score}");
            Debug.Log($"[social] score {board} {score}");
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("[social] leaderboard shown");
            Console.WriteLine("Leaderboard (" + localUser.userName + "):");
            foreach (string line in Reported) Console.WriteLine("  " + line);
        }
    }
}
