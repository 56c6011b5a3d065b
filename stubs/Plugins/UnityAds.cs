// Stand-in for Unity Ads (UnityEngine.Advertisements: Advertisement, ShowOptions, ShowResult). Ads
// are not rebuilt: each call prints; once Initialize was called every placement is ready, and a
// show reports its result (Finished: watched to the end) through ShowOptions.resultCallback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        // The result a show reports; Finished unless a test sets another to reach the scripts'
        // skipped or failed handling.
        public static ShowResult result = ShowResult.Finished;

        public static void Initialize(string gameId)
        {
            Debug.Log("[UnityAds] Initialize " + gameId);
            initialized = true;
        }

        public static bool IsReady() { return initialized; }
        public static bool IsReady(string placementId) { return initialized; }

        public static void Show(ShowOptions options) { Show(null, options); }

        public static void Show(string placementId, ShowOptions options)
        {
            var r = initialized ? result : ShowResult.Failed;
            Debug.Log("[UnityAds] Show " + (placementId ?? "default") + ": " + r);
            if (options != null && options.resultCallback != null) options.resultCallback(r);
        }
    }
}
