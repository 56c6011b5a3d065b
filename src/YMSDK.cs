/*
 * Wraps the Yomob TGSDK for banner, interstitial and rewarded video ads. Start first replaces the
 * ad ids with SDKData values and then initializes. Only after the init-finished callback does it
 * set consent, configure the banner and call PreloadAd, which registers every TGSDK callback
 * before starting the preload. ShowVedio stores one caller callback and receives Success, Failed
 * or Close for events whose scene equals the reward video id.
 */
using System;
using Com.Yoyo.Tgsdk.Core;
using Together;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class YMSDK : Singleton<YMSDK>
{
    /// <summary>
    /// Defaults that InitYmID overwrites before Init runs, so the SDKData asset decides which ids
    /// are used.
    /// </summary>
    private string appid = "YOUR_YOMOB_APP_ID";
    private string bad = "YOUR_YOMOB_BANNER_ID";
    private string iadVedio = "YOUR_YOMOB_INTERSTITIAL_VIDEO_ID";
    private string iadImage = "YOUR_YOMOB_INTERSTITIAL_IMAGE_ID";
    private string vad = "YOUR_YOMOB_REWARD_VIDEO_ID";
    private string chanellId = "YOUR_CHANNEL_ID";

    /// <summary>
    /// Only one rewarded-video callback is held. A later ShowVedio replaces it, and it is not
    /// cleared after Close, so later events for that scene reach it again.
    /// </summary>
    private Action<YMADState> vadCallback;

    void Start()
    {
        // Ids must be copied before Init, because both Initialize and the banner config read these
        // fields.
        InitYmID();
        Init();
    }

    private void InitYmID()
    {
        appid = Singleton<SDKManager>.Instance.SdkData.ymAppid;
        bad = Singleton<SDKManager>.Instance.SdkData.ymBannerId;
        iadVedio = Singleton<SDKManager>.Instance.SdkData.ymInterVideoId;
        iadImage = Singleton<SDKManager>.Instance.SdkData.ymInterImageId;
        vad = Singleton<SDKManager>.Instance.SdkData.ymRewardVideoId;
    }

    private void Init()
    {
        // Turns off TGSDK debug mode before initializing.
        TGSDK.SetDebugModel(false);
        // 初始化成功回调
        TGSDK.SDKInitFinishedCallback = (msg) =>
        {
            //告诉服务器，用户已授权
            TGSDK.SetUserGDPRConsentStatus("yes");

            //请是否已成年确设置为 是 或 否
            TGSDK.SetIsAgeRestrictedUser("no");

            // Display.main.systemWidth is the native screen width, so the banner spans the full
            // width at a fixed height of 135, placed at offset 0, 0.
            float height = 135;
            TGSDK.SetBannerConfig(bad, "TGBannerNormal",
                0,
                0,
                Display.main.systemWidth,
                height,
                0
            );
            // Preloading starts only after init reports success, and that success callback is
            // where it runs.
            PreloadAd();
        };
        // The finished callback is assigned before Initialize, so a quick init still reaches it.
        TGSDK.Initialize(appid);
    }

    /// <summary>
    /// 预加载广告，可以加快广告的展示速度
    /// </summary>
    public void PreloadAd()
    {
        //预加载成功回调
        TGSDK.PreloadAdSuccessCallback = (msg) =>
        {
        };
        //预加载失败回调
        TGSDK.PreloadAdFailedCallback = (msg) =>
        {
            // Failures are only logged; nothing retries the preload.
            Debug.Log("PreloadAdFailedCallback : " + msg);
        };

        //插屏广告加载成功
        TGSDK.InterstitialLoadedCallback = (msg) =>
        {
            Debug.Log("InterstitialLoadedCallback : " + msg);
        };

        //插屏视频广告加载成功
        TGSDK.InterstitialVideoLoadedCallback = (msg) =>
        {
            Debug.Log("InterstitialVideoLoadedCallback : " + msg);
        };

        //激励视频广告加载成功
        TGSDK.AwardVideoLoadedCallback = (msg) =>
        {
            Debug.Log("AwardVideoLoadedCallback : " + msg);
        };

        //广告展示成功回调
        TGSDK.AdShowSuccessCallback = (scene, msg) =>
        {
            // TGSDK reports the scene id. Only the reward-video scene reaches vadCallback;
            // interstitial and banner events are only logged.
            if (scene.Equals(vad))
            {
                ShowVedioCallBack(YMADState.Success);
            }

            Debug.Log("AdShow : " + scene + " SuccessCallback : " + msg);
        };

        //广告展示失败回调
        TGSDK.AdShowFailedCallback = (scene, msg, err) =>
        {
            if (scene.Equals(vad))
            {
                ShowVedioCallBack(YMADState.Failed);
            }

            Debug.Log("AdShow : " + scene + " FailedCallback : " + msg + ", " + err);
        };

        //广告关闭回调
        TGSDK.AdCloseCallback = (scene, msg, award) =>
        {
            if (scene.Equals(vad))
            {
                // Close is forwarded whatever the award value is; award is only logged, so callers
                // cannot tell from the state alone whether the reward was earned.
                ShowVedioCallBack(YMADState.Close);
            }

            Debug.Log("AdClose : " + scene + " Callback : " + msg + " Award : " + award);
        };

        //广告点击回调
        TGSDK.AdClickCallback = (scene, msg) => { Debug.Log("AdClick : " + scene + " Callback : " + msg); };

        TGSDK.PreloadAd();
    }

    /// <summary>
    /// 展示大Banner
    /// </summary>
    public void ShowBigBanner()
    {
        // Uses the same id as ShowBanner, so the two methods do the same thing.
        ShowAd(bad);
    }

    public void CloseBigBanner()
    {
        // Same id as CloseBanner.
        TGSDK.CloseBanner(bad);
    }

    public void ShowBanner()
    {
        ShowAd(bad);
    }

    public void CloseBanner()
    {
        TGSDK.CloseBanner(bad);
    }

    public bool ShowIadImage()
    {
        // Returns false when TGSDK reports the ad cannot be shown yet.
        return ShowAd(iadImage);
    }

    public bool ShowIadVedio()
    {
        return ShowAd(iadVedio);
    }

    public void ShowVedio(Action<YMADState> callBack)
    {
        // The callback is stored before the show attempt. If ShowAd returns false, this method
        // reports nothing, so IsVideoAdReady is the way to know beforehand.
        vadCallback = callBack;
        ShowAd(vad);
    }

    private void ShowVedioCallBack(YMADState adState)
    {
        if (null != vadCallback) vadCallback(adState);
    }

    public bool IsVideoAdReady()
    {
        // Asks TGSDK directly whether the reward video can be shown now.
        return TGSDK.CouldShowAd(vad);
    }

    /// <summary>
    /// 展示广告
    /// </summary>
    /// <param name="sceneid"></param>
    private bool ShowAd(string sceneid)
    {
        // ShowAd is called only after CouldShowAd agrees; the bool tells the caller whether a show
        // was requested.
        if (TGSDK.CouldShowAd(sceneid))
        {
            TGSDK.ShowAd(sceneid);
            return true;
        }

        Debug.Log("Scene " + sceneid + " could not to show");

        return false;
    }
}
