/// <summary>
/// 互推条目的跳转方式: 商店, 网址, 加群
/// </summary>
public enum ETipType
{
    APP_STORE,
    OPEN_URL,
    QUN
}
