/*
 * Panel with one button that opens an external link in the system browser.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoinUsPanel : BasePanelUI
{
    public Button buttonQQ;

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
        buttonQQ.onClick.AddListener(delegate
        {
            Application.OpenURL("https://chat.example/join/2");
        });

    }

    #endregion

}
