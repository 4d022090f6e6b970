// Stand-in of Unity Ads (UnityEngine.Advertisements), an ad service that can't run here: it shows
// nothing, logs each call, and a rewarded video reports Finished at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported => true;
        public static void Initialize(string gameId, bool testMode = false) => Debug.Log("[ads] initialize " + gameId);
        public static bool IsReady(string placementId) => true;
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("[ads] show " + placementId + ": finished");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
