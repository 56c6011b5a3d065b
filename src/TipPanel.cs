/*
 * Shows a level's tip text, gated by GameCtrl's tip count and by the per-level isGetTip flag.
 */
using UnityEngine.UI;

public class TipPanel : BasePanelUI
{
    // 本关是否已取过提示, 加载关卡时重置
    public bool isGetTip;
    public Text tipText;

    #region Override
    public override void Init()
    {
        base.Init();

        rootRect.gameObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// 本关第一次显示时消耗一个提示, 没有提示则打开商店
    /// </summary>
    public void Show(string tip)
    {
        if (!isGetTip)
        {
            if (GameCtrl.Instance.TipCount > 0)
            {
                GameCtrl.Instance.UseTip();
                isGetTip = true;
            }
            else
            {
                // Returns before setting the text or showing the panel, so a player with no tips
                // sees only the shop, and isGetTip stays false.
                GameCtrl.Instance.ShowShopPanel();
                return;
            }
        }

        tipText.text = tip;
        base.Show();
    }
}
