// Stand-in for the Umeng analytics SDK (Umeng.Analytics and Umeng.GA, the calls of UmengSDK and
// UmengAndroidLifeCycleCallBack). Analytics are not rebuilt: each call prints what it would report.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
    /// <summary>
    /// Each call only prints its name and arguments. The Umeng SDK records these events and sends
    /// them to its analytics service; nothing is recorded or sent here.
    /// </summary>
    public static class Analytics
    {
        static void Log(string call) { Debug.Log("[Umeng] " + call); }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Log("StartWithAppKeyAndChannelId " + appKey + " " + channelId); }
        public static void PageBegin(string page) { Log("PageBegin " + page); }
        public static void PageEnd(string page) { Log("PageEnd " + page); }
        public static void Event(string eventId) { Log("Event " + eventId); }
        public static void Event(string eventId, string label) { Log("Event " + eventId + " " + label); }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            var parts = new List<string>();
            if (attributes != null) foreach (var kv in attributes) parts.Add(kv.Key + "=" + kv.Value);
            Log("Event " + eventId + " {" + string.Join(", ", parts) + "}");
        }

        public static void onPause() { Log("onPause"); }
        public static void onResume() { Log("onResume"); }
        public static void onKillProcess() { Log("onKillProcess"); }
    }

    public static class GA
    {
        static void Log(string call) { Debug.Log("[Umeng.GA] " + call); }

        public static void StartLevel(string level) { Log("StartLevel " + level); }
        public static void FinishLevel(string level) { Log("FinishLevel " + level); }
        public static void FailLevel(string level) { Log("FailLevel " + level); }
        public static void SetUserLevel(int level) { Log("SetUserLevel " + level); }
    }
}
