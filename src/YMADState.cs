/// <summary>
/// 视频广告播放结果
/// </summary>
public enum YMADState
{
    Success,
    Failed,
    Close
}
