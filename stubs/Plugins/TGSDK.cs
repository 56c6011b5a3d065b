// Stand-in for the Yomob TGSDK (Together.TGSDK, and the Com.Yoyo.Tgsdk.Core namespace YMSDK names).
// Ads are not rebuilt: each call prints; Initialize reports SDKInitFinishedCallback, PreloadAd
// reports PreloadAdSuccessCallback and makes every scene showable, and ShowAd on a showable scene
// reports AdShowSuccessCallback, then AdCloseCallback with the award given.
using System;
using UnityEngine;

namespace Together
{
    public static class TGSDK
    {
        public static Action<string> SDKInitFinishedCallback;
        public static Action<string> PreloadAdSuccessCallback;
        public static Action<string> PreloadAdFailedCallback;
        public static Action<string> InterstitialLoadedCallback;
        public static Action<string> InterstitialVideoLoadedCallback;
        public static Action<string> AwardVideoLoadedCallback;
        public static Action<string, string> AdShowSuccessCallback;
        public static Action<string, string, string> AdShowFailedCallback;
        public static Action<string, string, bool> AdCloseCallback;
        public static Action<string, string> AdClickCallback;

        static bool preloaded;

        static void Log(string call) { Debug.Log("[TGSDK] " + call); }

        public static void SetDebugModel(bool debug) { Log("SetDebugModel " + debug); }
        public static void SetUserGDPRConsentStatus(string status) { Log("SetUserGDPRConsentStatus " + status); }
        public static void SetIsAgeRestrictedUser(string status) { Log("SetIsAgeRestrictedUser " + status); }

        public static void SetBannerConfig(string scene, string type, float x, float y, float width, float height, int interval)
        {
            Log("SetBannerConfig " + scene + " " + type + " " + x + "," + y + " " + width + "x" + height + " " + interval);
        }

        public static void Initialize(string appId)
        {
            Log("Initialize " + appId);
            if (SDKInitFinishedCallback != null) SDKInitFinishedCallback("");
        }

        public static void PreloadAd()
        {
            Log("PreloadAd");
            preloaded = true;
            if (PreloadAdSuccessCallback != null) PreloadAdSuccessCallback("");
        }

        public static bool CouldShowAd(string scene) { return preloaded; }

        public static void ShowAd(string scene)
        {
            Log("ShowAd " + scene);
            if (!preloaded)
            {
                if (AdShowFailedCallback != null) AdShowFailedCallback(scene, "", "not preloaded");
                return;
            }
            if (AdShowSuccessCallback != null) AdShowSuccessCallback(scene, "");
            if (AdCloseCallback != null) AdCloseCallback(scene, "", true);
        }

        public static void CloseBanner(string scene) { Log("CloseBanner " + scene); }
    }
}

namespace Com.Yoyo.Tgsdk.Core
{
    // Only makes the namespace exist for `using Com.Yoyo.Tgsdk.Core;`; YMSDK uses none of its types.
    internal static class Placeholder { }
}
