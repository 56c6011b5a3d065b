/*
 * Panel with only the base close-button behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageAdsUI : BasePanelUI
{
    public override void BtnEvent()
    {
        base.BtnEvent();
         
    }
}
