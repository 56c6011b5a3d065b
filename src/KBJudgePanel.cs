/*
 * Blocking notice HYKBManager shows when the install check returns OtherError. Start sets the tip
 * text and wires OK to open the store page for Main.gameType and then quit the application; Show
 * only activates uiRoot.
 */
using AppCheck;
using UnityEngine;
using UnityEngine.UI;

public class KBJudgePanel : MonoBehaviour
{
    public Transform uiRoot;
    public Button okBtn;

    private string kbUrl = "https://www.3839.com/";

    public Text tipText;

    private string tipStr = "该游戏仅授权好游快爆APP独家发布，请前往好游快爆下载安装正版游戏";

    private void Start()
    {
        tipText.text = tipStr;
        okBtn.onClick.AddListener(() =>
        {
            Singleton<HYKBManager>.Instance.OpenOnHYKBApp(
                Singleton<HYKBManager>.Instance.GetHYKBGameId(Singleton<Main>.Instance.gameType));
            Application.Quit();
        });
    }

    public void Show()
    {
        uiRoot.gameObject.SetActive(true);
    }
}
