// Stand-in for the admob Unity plug-in (namespace admob: Admob, AdProperties, AdSize, AdmobEvent)
// and the GoogleAdMobAds namespace that SDKManager names. Ads are not rebuilt: each call prints, a
// load makes that kind of ad ready and reports onAdLoaded, and a show reports opened (rewarded for
// a reward video) and closed through the event handlers the scripts registered.
using UnityEngine;

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public static class AdmobEvent
    {
        public const string onAdLoaded = "onAdLoaded";
        public const string onAdFailedToLoad = "onAdFailedToLoad";
        public const string onAdOpened = "onAdOpened";
        public const string onAdClosed = "onAdClosed";
        public const string onRewarded = "onRewarded";
        public const string onRewardedAdFailToPresent = "onRewardedAdFailToPresent";
    }

    public class AdProperties
    {
        public bool testing;
        public void isTesting(bool test) { testing = test; }
    }

    public class AdSize
    {
        public readonly int width, height;
        public AdSize(int width, int height) { this.width = width; this.height = height; }
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize SmartBanner = new AdSize(-1, -2);
        public override string ToString() { return width + "x" + height; }
    }

    public class Admob
    {
        static Admob instance;
        public static Admob Instance() { return instance ?? (instance = new Admob()); }

        public event AdmobEventHandler bannerEventHandler;
        public event AdmobEventHandler interstitialEventHandler;
        public event AdmobEventHandler rewardedVideoEventHandler;
        public event AdmobEventHandler nativeBannerEventHandler;

        bool interstitialReady, rewardedVideoReady;

        static void Log(string call) { Debug.Log("[admob] " + call); }

        static void Raise(AdmobEventHandler handler, string eventName, string msg = "")
        {
            if (handler != null) handler(eventName, msg);
        }

        public void initSDK(AdProperties properties) { Log("initSDK testing=" + (properties != null && properties.testing)); }

        public void showBannerRelative(string adId, AdSize size, int position, int marginY, string instanceName)
        {
            Log("showBannerRelative " + adId + " " + size + " " + position + " " + marginY + " " + instanceName);
            Raise(bannerEventHandler, AdmobEvent.onAdLoaded);
        }

        public void removeBanner(string instanceName) { Log("removeBanner " + instanceName); }
        public void removeAllBanner() { Log("removeAllBanner"); }

        public void showNativeBannerRelative(string adId, AdSize size, int position, int marginY, string instanceName)
        {
            Log("showNativeBannerRelative " + adId + " " + size + " " + position + " " + marginY + " " + instanceName);
            Raise(nativeBannerEventHandler, AdmobEvent.onAdLoaded);
        }

        public void removeNativeBanner(string instanceName) { Log("removeNativeBanner " + instanceName); }

        public bool isInterstitialReady() { return interstitialReady; }

        /// <summary>
        /// The plug-in loads ads over the network and reports onAdLoaded or onAdFailedToLoad later;
        /// here every load succeeds and raises onAdLoaded before the call returns.
        /// </summary>
        public void loadInterstitial(string adId)
        {
            Log("loadInterstitial " + adId);
            interstitialReady = true;
            Raise(interstitialEventHandler, AdmobEvent.onAdLoaded);
        }

        public void showInterstitial()
        {
            Log("showInterstitial");
            if (!interstitialReady) return;
            interstitialReady = false;
            Raise(interstitialEventHandler, AdmobEvent.onAdOpened);
            Raise(interstitialEventHandler, AdmobEvent.onAdClosed);
        }

        public bool isRewardedVideoReady() { return rewardedVideoReady; }

        public void loadRewardedVideo(string adId)
        {
            Log("loadRewardedVideo " + adId);
            rewardedVideoReady = true;
            Raise(rewardedVideoEventHandler, AdmobEvent.onAdLoaded);
        }

        public void showRewardedVideo()
        {
            Log("showRewardedVideo");
            // In the plug-in a viewer who closes a reward video early gets no onRewarded, and the
            // events arrive later; here every shown video raises opened, rewarded with message
            // "true", and closed, in that order, within this call.
            if (!rewardedVideoReady) { Raise(rewardedVideoEventHandler, AdmobEvent.onRewardedAdFailToPresent); return; }
            rewardedVideoReady = false;
            Raise(rewardedVideoEventHandler, AdmobEvent.onAdOpened);
            Raise(rewardedVideoEventHandler, AdmobEvent.onRewarded, "true");
            Raise(rewardedVideoEventHandler, AdmobEvent.onAdClosed);
        }
    }
}

namespace GoogleAdMobAds
{
    // Only makes the namespace exist for `using GoogleAdMobAds;`; the scripts use none of its types.
    internal static class Placeholder { }
}
