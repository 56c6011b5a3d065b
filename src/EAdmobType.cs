/// <summary>
/// Admob 广告类型
/// </summary>
public enum EAdmobType
{
    Banner,
    Interstitial,
    RewardBasedVideo,
    NativeExpress
}
