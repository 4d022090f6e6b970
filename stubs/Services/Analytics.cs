// Stand-ins of the analytics services the game reports to (Unity Analytics, GameAnalytics,
// Facebook's app events, AppsFlyer), which can't be reached here: each call records a line in the log.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent
    {
        public static void LevelStart(string levelName, int levelIndex) => Debug.Log($"[analytics] level start {levelName} ({levelIndex})");
    }
}

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public static class GameAnalytics
    {
        public static void Initialize() => Debug.Log("[gameanalytics] initialize");
        public static void NewProgressionEvent(GAProgressionStatus status, string progression01) =>
            Debug.Log($"[gameanalytics] progression {status} {progression01}");
        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, int score) =>
            Debug.Log($"[gameanalytics] progression {status} {progression01} score {score}");
        public static void NewDesignEvent(string eventName) => Debug.Log("[gameanalytics] design " + eventName);
    }
}

namespace Facebook.Unity
{
    public static class AppEventName
    {
        public const string AchievedLevel = "fb_mobile_level_achieved";
    }

    public static class AppEventParameterName
    {
        public const string Level = "fb_level";
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInitComplete = null, Action<bool> onHideUnity = null)
        {
            IsInitialized = true;
            Debug.Log("[facebook] init");
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Debug.Log("[facebook] activate app");

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) =>
            Debug.Log($"[facebook] event {logEvent} {valueToSum} {string.Join(" ", (parameters ?? new Dictionary<string, object>()).Select(p => p.Key + "=" + p.Value))}");
    }
}

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key) => Debug.Log("[appsflyer] key " + key);
    public static void setAppID(string appId) => Debug.Log("[appsflyer] app id " + appId);
    public static void init(string devKey, string callbackObject) => Debug.Log("[appsflyer] init");
}
