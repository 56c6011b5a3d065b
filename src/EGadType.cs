/// <summary>
/// 广点通广告类型
/// </summary>
public enum EGadType
{
    Banner,
    Interstitial,
    RewardVideo
}
