/*
 * Wraps Unity Ads for rewarded video as a singleton that survives scene loads. Start reads the
 * game ids from SDKManager's data and then initializes the ads SDK, so SDKManager.Instance must
 * already hold that data. ShowUnityAds plays whichever placement is ready and reports the outcome
 * through the caller's callback, and AdsIsReady lets the UI check beforehand.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
public class UnityAdsSDK : Singleton<UnityAdsSDK>
{
    /// <summary>
    /// Android Game Id
    /// </summary>
    private string androidGameId;

    /// <summary>
    /// IOS Game Id
    /// </summary>
    private string IOSGameId;

    /// <summary>
    /// 显示UnityAds广告回调返回结果
    /// </summary>
    public ShowResult ShowResult;

    private string rewardedVideoPlacement = "rewardedVideo";
    private string videoPlacement = "video";

    void Start()
    {
        androidGameId = SDKManager.Instance.SdkData.unityAdsAndroidGameId;
        IOSGameId = SDKManager.Instance.SdkData.unityAdsIOSGameId;
        InitUnityAds();
    }

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// 初始化广告
    /// </summary>
    private void InitUnityAds()
    {
        Advertisement.Initialize(androidGameId);
    }

    /// <summary>
    /// 播放广告
    /// </summary>
    public void ShowUnityAds(Action<ShowResult> callback)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = callback;

        // Placements are tried in a fixed order: rewardedVideo, then video, then the default
        // placement. If none is ready the method returns without showing anything, and the
        // callback is never called, so check AdsIsReady first.
        if (Advertisement.IsReady(rewardedVideoPlacement))
        {
            Advertisement.Show(rewardedVideoPlacement, options);
            return;
        }
        else if (Advertisement.IsReady(videoPlacement))
        {
            Advertisement.Show(videoPlacement, options);
            return;
        }
        else if (Advertisement.IsReady())
        {
            Advertisement.Show(options);
            return;
        }
    }

    /// <summary>
    /// 广告是否准备就绪
    /// </summary>
    /// <returns>true 允许播放  false 不允许使用</returns>
    public bool AdsIsReady()
    {
       return Advertisement.IsReady() || Advertisement.IsReady(rewardedVideoPlacement) || Advertisement.IsReady(videoPlacement);
    }

}
