/*
 * Shared string constants: event names, resource paths, preference keys, UI prefab names and
 * analytics event names, referenced by other classes.
 */
using UnityEngine;

public class UConst
{
    #region 事件定义

    /// <summary>
    /// Pushed by GameCtrl.UseTip and AddTipCount, and handled by PlayPanel to refresh its tip
    /// counter.
    /// </summary>
    public const string Event_Update_Tip_Count = "Event_Update_Tip_Count";


    #endregion

    #region 音效相关
    public const string Sound_Button_Click = "";
    public const string Sound_Button_Error = "";

    #endregion

    #region 图片路径
    /// <summary>
    /// 互推游戏图标路径
    /// </summary>
    public const string TipDataImagePath = "UI/Art/AdsImage/";

    /// <summary>
    /// Resource folder prefix for game icon sprites.
    /// </summary>
    public const string SelviLinGameIconPath = "UI/Art/ICON/";

    #endregion

    #region 配置
    /// <summary>
    /// 进入游戏次数
    /// </summary>
    public const string EnterGameNumber = "EnterGameNumber_u";

    public const string APP_ID = "";
    #endregion

    #region UI界面名称定义

    public const string AdsPanel_PrefabName = "AdsPanel";

    public const string MessageBoxUI_PrefabName = "MessageBoxUI";

    /// <summary>
    /// Passed to UIManager.GetPanel when GameCtrl shows ad failure messages.
    /// </summary>
    public const string MessageTipUI_PrefabName = "MessageTipUI";

    #endregion

    #region 游戏子物体名称定义
    public const string Item_SelviLinGameItem = "SelviLinGameItem";
    #endregion

    #region UM事件统计定义
    /// <summary>
    /// 激励视频(Unity广告)
    /// </summary>
    public const string UM_Event_RewardVideo_UnityAds = "RewardVideo_UnityAds";
    /// <summary>
    /// 激励视频(Admob)
    /// </summary>
    public const string UM_Event_RewardVideo_Admob = "RewardVideo_Admob";
    /// <summary>
    /// 激励视频(广点通)
    /// </summary>
    public const string UM_Event_RewardVideo_GDT = "RewardVideo_GDT";


    #endregion
}
