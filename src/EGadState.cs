/// <summary>
/// 广点通广告的回调状态
/// </summary>
public enum EGadState
{
    /// <summary>
    /// NoAD is the first member, so its value is 0, which is also the value of any unset EGadState.
    /// </summary>
    NoAD,
    ADReceiv,
    ADOpenOverlay,
    ADLeftApplication,
    ADExposure,
    ADClosed,
    ADClicked,
    VideoComplete,
    VideoCached,
    VideoReward,
    VideoError,
    VideoADShow,
    VideoADLoad,
    VideoADExpose,
    VideoADClose,
    VideoADClick
}
