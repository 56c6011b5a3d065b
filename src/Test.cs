/*
 * Keyboard shortcuts for trying the shared UI panels. Each frame Update checks four keys and opens
 * a one-button dialog (O), a two-button dialog (T), the ads panel (A) or a short tip (B). Each
 * action asks UIManager for its panel by type and name string, so those strings must match the
 * panels UIManager knows.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Test : MonoBehaviour
{
    private void BtnEvent()
    {
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.O))
        {
            ShowMessageBoxUIOneBtn();
        }

        if (Input.GetKeyDown(KeyCode.T))
        {
            ShowMessageBoxUITwoBtn();
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            ShowAdsPanel();
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            ShowMessageTip();
        }
    }

    /// <summary>
    /// 显示消息提示
    /// </summary>
    public void ShowMessageTip()
    {
        string text = "123";
        // UnityEngine.Random.Range with ints excludes its upper bound, so the roll is 0 to 9. The
        // longer text appears for 6 to 9, four times in ten, and its coin figure runs from 1 to
        // 9999.
        if (Random.Range(0, 10) > 5)
        {
            text = "好好学习天天向上，金币 + " + Random.Range(1, 10000).ToString();
        }
        Singleton<UIManager>.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName).ShowTip(text, 1f);
    }

    /// <summary>
    /// 显示两个按钮的对话框，自定义按钮显示文字
    /// </summary>
    public void ShowMessageBoxUITwoBtn()
    {
        Singleton<UIManager>.Instance.GetPanel<MessageBoxUI>(UConst.MessageBoxUI_PrefabName).ShowMessageTwoBtn("测试测试测试测试测", "确定", "取消", () =>
        {
            Debug.LogError("点击确定按钮");
        }, () =>
        {
            Debug.LogError("点击取消按钮");
        });
    }

    /// <summary>
    /// 显示一个按钮的对话框，自定义按钮显示文字
    /// </summary>
    public void ShowMessageBoxUIOneBtn()
    {
        Singleton<UIManager>.Instance.GetPanel<MessageBoxUI>(UConst.MessageBoxUI_PrefabName).ShowMessageOneBtn("内容", () => { Debug.LogError("点击好的"); }, "好的");
    }

    /// <summary>
    /// 显示广告播放界面
    /// </summary>
    public void ShowAdsPanel()
    {
        Singleton<UIManager>.Instance.GetPanel<AdsPanel>(UConst.AdsPanel_PrefabName).ShowAds();
    }

    public void LoadAdmob()
    {

    }

    public void ShowAdmob()
    {

    }
}
