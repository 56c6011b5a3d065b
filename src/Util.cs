/*
 * Shortcuts to the more-games ads panel, to an app's store page by its id, and to the QQ group.
 */
using UnityEngine;

/// <summary>
/// 常用跳转: 更多游戏, 商店页, QQ群
/// </summary>
public static class Util
{
    // 显示互推面板
    public static void MoreGame()
    {
        Singleton<UIManager>.Instance.GetPanel<AdsPanel>(UConst.AdsPanel_PrefabName).ShowAds();
    }

    // 打开应用的商店页
    public static void OpenOnMarket(string appID)
    {
        Application.OpenURL(string.Format("https://itunes.apple.com/app/id{0}", appID));
    }

    // 加QQ群
    public static void JionQQ()
    {
        Application.OpenURL("https://jq.qq.com/?_wv=1027&k=5gPOOtg");
    }
}
