/*
 * Settings panel with a save-reset button and a channel-dependent external link button. BtnEvent
 * wires the buttons, and the reset goes through a confirmation dialog before GameCtrl.ResetGame
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPanel : BasePanelUI
{
    public Button buttonReset;
    public Button buttonQQ;
    public Text ideaText;

    #region Override
    public override void Init()
    {
        base.Init();
    }
    #endregion

    #region 事件响应
    public override void BtnEvent()
    {
        base.BtnEvent();

        buttonReset.onClick.AddListener(OnInfoBtnClick);

        // The link button is hidden on the GooglePlay channel and shown on all others.
        if(Singleton<Main>.Instance.channelType == EChannelType.GooglePlay)
        {
            buttonQQ.gameObject.SetActive(false);
        }
        else
        {
            buttonQQ.gameObject.SetActive(true);
        }
        buttonQQ.onClick.AddListener(delegate
        {
            Singleton<SoundManager>.Instance.PlayAudio("button", false, 1f);
            Application.OpenURL("https://chat.example/join/1");
        });
    }
    /// <summary>
    /// 重置游戏
    /// </summary>
    private void OnInfoBtnClick()
    {
        Singleton<SoundManager>.Instance.PlayAudio("button", false, 1f);
        // Two-button dialog: only the confirming delegate calls ResetGame, and cancel has no
        // action.
        Singleton<UIManager>.Instance.GetMessageBoxUI().ShowMessageTwoBtn("是否删除游戏存档", "删除", "取消",
            delegate
            {
                GameCtrl.Instance.ResetGame();
            }, null);
    }
    #endregion
}
