/// <summary>
/// 发布渠道
/// </summary>
public enum EChannelType
{
    None,
    GooglePlay,
    TapTap,
    CoolApk,
    HYKB,
    WDJ,
    WIN
}
