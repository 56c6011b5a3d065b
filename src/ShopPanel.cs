/*
 * Offers tips for a rewarded video. Show reads the first shop entry and prints its count, and the
 * buy button's reward callback adds that many tips and closes the panel.
 */
using UnityEngine.UI;

public class ShopPanel : BasePanelUI
{
    public Button buttonBuy;
    // 购买得到的提示数
    public Text countText;

    private ShopData data;

    #region Override
    public override void Init()
    {
        base.Init();

        rootRect.gameObject.SetActive(false);
    }
    #endregion

    #region 事件响应
    public override void BtnEvent()
    {
        base.BtnEvent();

        // 看激励视频得提示
        buttonBuy.onClick.AddListener(delegate
        {
            Singleton<SoundManager>.Instance.PlayAudio("button", false, 1f);
            GameCtrl.Instance.ShowRewardVideo(delegate
            {
                // data is the entry read by the last Show, so this callback relies on Show having
                // run before the button is pressed.
                GameCtrl.Instance.AddTipCount(data.count);
                Hide();
            });
        });
    }
    #endregion

    public override void Show()
    {
        data = GameCtrl.Instance.ShopDatas[0];
        countText.text = "x" + data.count;

        base.Show();
    }
}
