/*
 * Bridges Unity to an Android ad library through the Java class com.gdt.ads.GDTAds and a few
 * sibling Java classes. It passes position IDs read from SDKManager and forwards results back as
 * events. Start renames the GameObject, creates the Java class handle and then calls InitGDT, in
 * that order. GDT2Unity accepts "type#state" strings, maps them to EGadType and EGadState, and
 * raises gadEvent, plus a one-shot interstitial callback or a persistent reward video callback.
 * Calls made through gdtJaveClass sit in try/catch blocks that only log, so those failures never
 * reach the caller.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class GadSDK : Singleton<GadSDK> {
    /// <summary>
    /// Filled by InitGDT and sent to the Java side together in one call.
    /// </summary>
    public static string APPID = "";
    public static string BannerPosID = "";
    public static string InterteristalPosID = "";
    public static string BannerPosIDV2 = "";
    public static string InterteristalPosIDV2 = "";
    public static string RewardVideoPosID = "";
    public static string SplashAdPosID = "";
    public static string NativeExpressAdId = "";
    /// <summary>
    /// Stays null if construction fails in InitJavaClass; each later CallStatic on it then throws a
    /// NullReferenceException, which that method's catch block logs.
    /// </summary>
    private AndroidJavaClass gdtJaveClass;
    public GadEvent gadEvent = new GadEvent();

    /// <summary>
    /// The interstitial callback is cleared after its first call in GDT2Unity; the reward callback
    /// stays set until the next LoadRewardVideoAD replaces it.
    /// </summary>
    private Action<EGadState> InterstitialADCallBack;
    private Action<EGadState> RewardVideoADCallBack;

    void Start() {
        // Renamed before the Java side is set up, so anything that addresses this object by name
        // finds it as GadSDK.
        this.gameObject.name = "GadSDK";
        InitJavaClass();
        InitGDT();
    }

    private void Awake() {
        DontDestroyOnLoad(this.gameObject);
    }

    private void InitJavaClass() {
        try {
            this.gdtJaveClass = new AndroidJavaClass("com.gdt.ads.GDTAds");
            if (this.gdtJaveClass == null) {
                Debug.Log("gdtJaveClass is null");
            } else {
                Debug.Log("gdtJaveClass is not null");
            }
        } catch (Exception ex) {
            Debug.Log(ex.Message);
        }
    }

    public void InitID() {
    }

    public void InitGDT() {
        APPID = SDKManager.Instance.SdkData.gadAPPID;
        BannerPosID = SDKManager.Instance.SdkData.gadBannerPosID;
        InterteristalPosID = SDKManager.Instance.SdkData.gadInterteristalPosID;
        RewardVideoPosID = SDKManager.Instance.SdkData.gadRewardVideoPosID;
        BannerPosIDV2 = SDKManager.Instance.SdkData.gadBannerPosIDV2;
        InterteristalPosIDV2 = SDKManager.Instance.SdkData.gadInterteristalPosIDV2;
        SplashAdPosID = SDKManager.Instance.SdkData.gadSplashPosID;
        NativeExpressAdId = SDKManager.Instance.SdkData.gadNativeExpressPosId;
        try {
            // The argument order must match the Java InitGDT parameters: app, banner, banner V2,
            // interstitial, interstitial V2, reward video, splash, native express.
            this.gdtJaveClass.CallStatic("InitGDT", APPID, BannerPosID, BannerPosIDV2,
                InterteristalPosID, InterteristalPosIDV2, RewardVideoPosID,
                SplashAdPosID, NativeExpressAdId);
        } catch (Exception ex) {
            Debug.Log(ex.Message);
        }
        Debug.Log("InitGDT" + APPID);
    }

    public void ShowInterstitialAD() {
        try {
            this.gdtJaveClass.CallStatic("ShowInterstitialAD");
        } catch (Exception ex) {
            Debug.Log(ex.Message);
        }
    }
    //加载并显示V2插屏
    public void LoadAndShowInterstitialAdV2() {
        try {
            this.gdtJaveClass.CallStatic("LoadAndShowInterstitialAdV2");
        } catch (Exception ex) {
            Debug.Log(ex.Message);
        }
    }
    //预加载V2插屏
    public void LoadInterstitialADV2() {
        try {
            this.gdtJaveClass.CallStatic("LoadInterstitialAdV2");
        } catch (Exception ex) {
            Debug.Log(ex.Message);
        }
    }
    //显示V2插屏
    public void ShowInterstitialADV2() {
        try {
            this.gdtJaveClass.CallStatic("ShowInterstitialAdV2");
        } catch (Exception ex) {
            Debug.Log(ex.Message);
        }
    }


    /// <summary>
    /// Stores callBack, or clears it when null, before the load starts, so it is in place when
    /// results come back through GDT2Unity.
    /// </summary>
    public void LoadRewardVideoAD(System.Action<EGadState> callBack = null) {
        this.RewardVideoADCallBack = callBack;
        Debug.Log("LoadRewardVideoAd");
        try {
            this.gdtJaveClass.CallStatic("LoadRewardVideoAd");
        } catch (Exception ex) {
            Debug.Log(ex.Message);
        }
    }

    public void ShowNativeExpressAd() {
        // Creates a fresh Java class handle on each call and has no try/catch, so a missing class
        // or method throws to the caller. ShowBanner2 and HideBanner2 work the same way.
        new AndroidJavaClass("com.gdt.ads.NativeExpressActivity").CallStatic("RefreshNatvieExpressAd");
    }

    public void HideNativeExpressAd() {
        new AndroidJavaClass("com.gdt.ads.NativeExpressActivity").CallStatic("HideNativeExpressAd");
    }

    public void ShowBanner2() {
        new AndroidJavaClass("com.gdt.ads.UnifiedBanner").CallStatic("RefreshBanner");
    }

    public void HideBanner2() {
        new AndroidJavaClass("com.gdt.ads.UnifiedBanner").CallStatic("HideBanner");
    }

    /// <summary>
    /// Parses "adType#adState". For example, "RewardVideoADListener#onVideoReward" splits into two
    /// parts and raises gadEvent with EGadType.RewardVideo and EGadState.VideoReward. Parts after
    /// the second are ignored, and fewer than two parts does nothing. Split runs before the try, so
    /// a null param throws here.
    /// </summary>
    public void GDT2Unity(string param) {
        Debug.Log(" --------- GDT2Unity  param: " + param);
        string[] state = param.Split('#');
        try {
            if (state != null && state.Length > 1) {
                string adType = state[0];
                string adState = state[1];
                Debug.Log(" --------- 收到Android发送过来的消息，adType： " + adType + "  adState:  " + adState);
                // Any state name not in the switch stays NoAD, so it looks the same to listeners
                // as a real onNoAD.
                EGadState gEvent = EGadState.NoAD;
                switch (adState) {
                    case "onNoAD":
                        gEvent = EGadState.NoAD;
                        break;

                    case "onADReceive":
                        gEvent = EGadState.ADReceiv;
                        break;

                    case "onADOpened":
                        gEvent = EGadState.ADOpenOverlay;
                        break;

                    case "onADLeftApplication":
                        gEvent = EGadState.ADLeftApplication;
                        break;

                    case "onADExposure":
                        gEvent = EGadState.ADExposure;
                        break;

                    case "onADClosed":
                        gEvent = EGadState.ADClosed;
                        break;

                    case "onADClicked":
                        gEvent = EGadState.ADClicked;
                        break;

                    case "onVideoComplete":
                        gEvent = EGadState.VideoComplete;
                        break;

                    case "onVideoCached":
                        gEvent = EGadState.VideoCached;
                        break;

                    case "onVideoReward":
                        gEvent = EGadState.VideoReward;
                        break;

                    case "onVideoError":
                        gEvent = EGadState.VideoError;
                        break;

                    case "onVideoADShow":
                        gEvent = EGadState.VideoADShow;
                        break;

                    case "onVideoADLoad":
                        gEvent = EGadState.VideoADLoad;
                        break;

                    case "onVideoADExpose":
                        gEvent = EGadState.VideoADExpose;
                        break;

                    case "onVideoADClose":
                        gEvent = EGadState.VideoADClose;
                        break;

                    case "onVideoADClick":
                        gEvent = EGadState.VideoADClick;
                        break;

                    default:
                        break;
                }

                // Any adType other than these three raises nothing, though the state was still
                // mapped.
                switch (adType) {
                    case "BannerADListener":
                        gadEvent.Invoke(EGadType.Banner, gEvent);
                        break;

                    case "InterstitialADListener":
                        gadEvent.Invoke(EGadType.Interstitial, gEvent);
                        // Called once, then cleared, so only the first interstitial event after it
                        // is set reaches it.
                        if (this.InterstitialADCallBack != null) {
                            this.InterstitialADCallBack(gEvent);
                            this.InterstitialADCallBack = null;
                        }
                        break;

                    case "RewardVideoADListener":
                        gadEvent.Invoke(EGadType.RewardVideo, gEvent);
                        // Not cleared, so it also receives every later reward video event, such as
                        // load, reward and close.
                        if (this.RewardVideoADCallBack != null) {
                            this.RewardVideoADCallBack(gEvent);
                        }
                        break;

                    default:
                        break;
                }
            }
        } catch (Exception ex) {
            Debug.Log(ex.Message);
        }
    }
}

/// <summary>
/// Carries (ad type, mapped state) for each message handled by GDT2Unity.
/// </summary>
public class GadEvent : UnityEvent<EGadType, EGadState> {
}
