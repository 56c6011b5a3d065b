/*
 * Toast that shows a text, replays its position tween over _hideTime seconds and hides itself once
 * that time has passed.
 */
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class MessageTipUI : BasePanelUI
{
    public Image bgImage;
    public Text content;
    public uTweenPosition tweenPos;

    public void ShowTip(string tip, float _hideTime = 2f)
    {
    tweenPos.Reset();
    tweenPos.duration = _hideTime;
    tweenPos.Play(PlayDirection.Forward);
        Show();
        content.text = tip;
        // Cancelling first makes a new tip restart the timer instead of being hidden by an older
        // tip's pending Hide.
        CancelInvoke();

        Invoke("Hide", _hideTime);
    }
}
