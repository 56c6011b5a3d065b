/*
 * Panel that starts at fromPos with a position tween set from fromPos to toPos but disabled.
 * Nothing moves until the tween is enabled or played. Its ad button gets a listener next to the
 * base close button.
 */
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class MessageAdsTweenUI : BasePanelUI
{
    public Vector3 fromPos;
    public Vector3 toPos;
    public Button adsBtn;
  
    public uTweenPosition tweenPosition;

    public override void Init()
    {
        base.Init();

        // transform.position is in world space, so fromPos and toPos are world positions, and this
        // runs once through Start.
        this.transform.position = fromPos;
        tweenPosition.from = fromPos;
        tweenPosition.to = toPos;
        tweenPosition.enabled = false;
    }

    public override void BtnEvent()
    {
        base.BtnEvent();

        adsBtn.onClick.AddListener(OnAdsBtnClick);
    }

    void OnAdsBtnClick()
    {

    }

}
