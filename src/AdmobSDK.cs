/*
 * Wraps the admob plugin in a persistent singleton. It reads ad unit IDs from SDKManager, starts
 * the plugin, and exposes banner, native banner, interstitial and rewarded video calls. Start runs
 * InitAdmob, which fills the ID fields, registers four plugin callbacks and initializes the SDK.
 * Every public call returns early while the plugin handle is still null. Each plugin callback is
 * forwarded to one public AdEvent per ad format, carrying the format enum and the event name, so
 * callers subscribe to those events rather than to the plugin.
 */
using UnityEngine.Events;
using UnityEngine;
using admob;


public class AdmobSDK : Singleton<AdmobSDK> {
    private void Awake() {
        // Keeps the same instance, with its registered callbacks and event listeners, alive across
        // scene loads.
        DontDestroyOnLoad(this.gameObject);
    }
    /// <summary>
    /// Set by InitAdmob before InitAdmobID reads it to decide whether the configured IDs are
    /// overwritten.
    /// </summary>
    private bool admobTest;
    private string appID;
    private string bannerID;
    private string interstitialID;
    private string rewardVideoID;
    private string nativeID;
    /// <summary>
    /// Each event is raised with (format, event name) by the matching plugin callback at the end of
    /// the class.
    /// </summary>
    public AdEvent interEvent = new AdEvent();
    public AdEvent bannerEvent = new AdEvent();
    public AdEvent rewardVideoEvent = new AdEvent();
    public AdEvent nativeBannerEvent = new AdEvent();

    void Start() {
        // Test mode comes from SDKManager, so that singleton must already hold its data when Start
        // runs.
        InitAdmob(SDKManager.Instance.AdmobTest);
    }

    public void InitAdmob(bool isTest) {
        admobTest = isTest;
        Debug.Log("start unity admob-------------");
        // Must follow the admobTest assignment, because InitAdmobID chooses the IDs from it.
        InitAdmobID();
        admob.AdProperties adproperties = new admob.AdProperties();
        adproperties.isTesting(admobTest);
        // ad stays null until this point, so every public method is a no-op if called before
        // Start.
        ad = admob.Admob.Instance();
        // Handlers are added with +=, so running InitAdmob a second time would register each one
        // again and deliver every plugin event twice.
        ad.bannerEventHandler += onBannerEvent;
        ad.interstitialEventHandler += onInterstitialEvent;
        ad.rewardedVideoEventHandler += onRewardedVideoEvent;
        ad.nativeBannerEventHandler += onNativeBannerEvent;
        Debug.Log("admob appid " + appID);

        ad.initSDK(adproperties);

    }
    private string bgColorCode = string.Empty;
    private Admob ad;
    /// <summary>
    /// Reads the Android IDs from SdkData, then in test mode overwrites every ID except appID with
    /// fixed literals.
    /// </summary>
    private void InitAdmobID() {
        this.appID = SDKManager.Instance.SdkData.admobAndroidAppID;
        this.bannerID = SDKManager.Instance.SdkData.admobAndroidBannerID;
        this.interstitialID = SDKManager.Instance.SdkData.admobAndroidInterstitialID;
        this.rewardVideoID = SDKManager.Instance.SdkData.admobAndroidRewardVideoID;
        this.nativeID = SDKManager.Instance.SdkData.admobAndroidNatieID;
        if (this.admobTest) {
            this.bannerID = "ca-app-pub-3940256099942544/6300978111";
            this.interstitialID = "ca-app-pub-3940256099942544/1033173712";
            this.rewardVideoID = "ca-app-pub-3940256099942544/5224354917";
            this.nativeID = "ca-app-pub-3940256099942544/2247696110";
        }
    }

    #region banner api

    /// <summary>
    /// instanceName keys each banner, so several can be shown at once and removed one at a time
    /// with RemoveBanner.
    /// </summary>
    public void ShowBanner(AdSize size, int position, int marginY = 0, string instanceName = "defaultBanner") {
        if (ad == null) {
            return;
        }

        ad.showBannerRelative(bannerID, size, position, marginY, instanceName);
    }

    public void RemoveBanner(string instanceName = "defaultBanner") {
        if (ad == null) {
            return;
        }

        ad.removeBanner(instanceName);
    }

    public void RemoveAllBanner() {
        if (ad == null) {
            return;
        }

        ad.removeAllBanner();
    }

    #endregion banner api

    #region native banner api
    public void ShowNative(AdSize size, int position, int marginY = 0, string instanceName = "defaultNativeBanner") {
        if (ad == null) {
            return;
        }
        ad.showNativeBannerRelative(nativeID, size, position, marginY, instanceName);
    }
    public void HideNative(string instanceName = "defaultNativeBanner") {
        if (ad == null) {
            return;
        }
        ad.removeNativeBanner(instanceName);
    }
    #endregion native banner api

    #region interstitial api
    /// <summary>
    /// Returns true only when a loaded interstitial was shown; otherwise it starts a load and
    /// returns false, so a later call can succeed.
    /// </summary>
    public bool ShowInterstitial() {
        if (ad == null) {
            Debug.Log("ad is null");
            return false;
        }

        if (ad.isInterstitialReady()) {
            ad.showInterstitial();
            return true;
        }

        ad.loadInterstitial(interstitialID);
        return false;
    }

    public void LoadInterstitial() {
        if (ad == null) {
            return;
        }

        if (!ad.isInterstitialReady()) {
            ad.loadInterstitial(interstitialID);
        }
    }
    #endregion interstitial api

    #region reard video api
    /// <summary>
    /// Replaces every existing listener on rewardVideoEvent with _event, or with none when _event
    /// is null, so only the latest caller hears the outcome.
    /// </summary>
    public void ShowRewardVideo(UnityAction<EAdmobType, string> _event = null) {
        if (ad == null) {
            return;
        }

        rewardVideoEvent.RemoveAllListeners();
        if (_event != null) {
            rewardVideoEvent.AddListener(_event);
        }

        if (ad.isRewardedVideoReady()) {
            ad.showRewardedVideo();
        } else {
            LoadRewardVideo();
            // With nothing ready, the caller's listener hears onRewardedAdFailToPresent
            // immediately while the load started above runs.
            rewardVideoEvent.Invoke(EAdmobType.RewardBasedVideo, AdmobEvent.onRewardedAdFailToPresent);
        }
    }

    public void LoadRewardVideo() {
        if (ad == null) {
            return;
        }

        // In test mode a fixed literal is loaded instead of rewardVideoID.
        if (admobTest) {
            ad.loadRewardedVideo("ca-app-pub-3940256099942544/1712485313");
        } else {
            ad.loadRewardedVideo(rewardVideoID);
        }
    }

    public bool IsRewardVideoReady() {
        if (ad == null) {
            return false;
        }

        return ad.isRewardedVideoReady();
    }
    #endregion reard video api

    #region callback api
    /// <summary>
    /// msg is only logged; listeners receive the format and event name.
    /// </summary>
    private void onInterstitialEvent(string eventName, string msg) {
        Debug.Log("handler onAdmobEvent---" + eventName + "   " + msg);
        interEvent.Invoke(EAdmobType.Interstitial, eventName);
    }

    private void onBannerEvent(string eventName, string msg) {
        Debug.Log("handler onAdmobBannerEvent---" + eventName + "   " + msg);
        bannerEvent.Invoke(EAdmobType.Banner, eventName);
    }

    private void onRewardedVideoEvent(string eventName, string msg) {
        Debug.Log("handler onRewardedVideoEvent---" + eventName + "  rewarded: " + msg);
        rewardVideoEvent.Invoke(EAdmobType.RewardBasedVideo, eventName);
    }

    private void onNativeBannerEvent(string eventName, string msg) {
        Debug.Log("handler onAdmobNativeBannerEvent---" + eventName + "   " + msg);
        nativeBannerEvent.Invoke(EAdmobType.NativeExpress, eventName);
    }

    #endregion callback api
}


/// <summary>
/// One two-argument event type shared by all four ad formats.
/// </summary>
public class AdEvent : UnityEvent<EAdmobType, string> {

}
