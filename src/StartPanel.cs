/*
 * The main menu. Init shows it at once, and each Show puts the menu figure in Idle at uibgPos and
 * then refills one recommended game item with random data. The buttons open the level, info and
 * join-us panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartPanel : BasePanelUI
{
    public Button buttonStart;
    public Button buttonInfo;
    public Button buttonJoinUs;
    public Vector3 uibgPos = new Vector3(3.5f, -2.16f, 0);

    // 推荐游戏的父节点
    public Transform gameItemRoot;

    private SelviLinGameItem gameItem;

    #region Override
    public override void Init()
    {
        base.Init();

        // 游戏开始时显示主菜单
        Show();
    }
    #endregion

    #region 事件响应
    public override void BtnEvent()
    {
        base.BtnEvent();

        buttonStart.onClick.AddListener(delegate
        {
            Singleton<SoundManager>.Instance.PlayAudio("button", false, 1f);
            GameCtrl.Instance.ShowLevelPanel();
        });
        buttonInfo.onClick.AddListener(delegate
        {
            Singleton<SoundManager>.Instance.PlayAudio("button", false, 1f);
            GameCtrl.Instance.ShowInfoPanel();
        });
        buttonJoinUs.onClick.AddListener(delegate
        {
            Singleton<SoundManager>.Instance.PlayAudio("button", false, 1f);
            GameCtrl.Instance.joinUsPanel.Show();
        });
    }
    #endregion

    public override void Show()
    {
        GameCtrl.Instance.ShowUIBG(true, EUIAnimationState.Idle, uibgPos);

        // 推荐一款游戏
        if (null == gameItem)
        {
            gameItem = Singleton<UIManager>.Instance.GetGameItem(gameItemRoot);
        }
        gameItem.Init(Singleton<Main>.Instance.GetRandomSelviLinGameData());

        base.Show();
    }
}
