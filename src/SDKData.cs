/*
 * Asset holding the per-build SDK identifiers, loaded from Resources as "SDKData" by
 * SDKManager.SdkData. YMSDK copies the ym fields when it starts. The other fields group ids and
 * keys for the ad and analytics SDKs that SDKManager can attach.
 */
using UnityEngine;

public class SDKData : ScriptableObject
{
    public string appName;
    public string tdID;

    #region 免费的Sdk

    /// <summary>
    /// Android and iOS ids are kept in separate fields, so each platform needs its own set filled
    /// in.
    /// </summary>
    public string admobAndroidAppID;

    public string admobAndroidBannerID;

    public string admobAndroidInterstitialID;

    public string admobAndroidRewardVideoID;

    public string admobAndroidNatieID;

    public string admobIOSAppID;

    public string admobIOSBannerID;

    public string admobIOSInterstitialID;

    public string admobIOSRewardVideoID;

    public string admobIOSNatieID;

    public string mtaAndroidAppKey;
    public string mtaIOSAppKey;

    public string unityAdsAndroidGameId;

    public string unityAdsIOSGameId;

    public string gadAPPID;

    public string gadBannerPosID;

    public string gadInterteristalPosID;

    public string gadBannerPosIDV2;

    public string gadInterteristalPosIDV2;

    public string gadRewardVideoPosID;

    public string gadSplashPosID;

    public string gadNativeExpressPosId;

    /// <summary>
    /// The only numeric id here; every other entry is a string.
    /// </summary>
    public int mtpGameId;

    public string mtpAppKey;

    public string umAndroidKey;

    public string umIOSKey;

    public string buglyAndroidId;

    public string buglyIOSId;

    #endregion

    #region 广告

    /// <summary>
    /// Read by YMSDK.InitYmID, which overwrites YMSDK's built-in ids with these values before TGSDK
    /// is initialized.
    /// </summary>
    public string ymAppid;

    public string ymBannerId;

    public string ymInterImageId;

    public string ymInterVideoId;

    public string ymRewardVideoId;

    #endregion
}
