/*
 * Dialog with one or two buttons. UIManager.GetMessageBoxUI creates a fresh instance, and the
 * caller sets its text and callbacks with ShowMessageOneBtn or ShowMessageTwoBtn. Neither of these
 * methods activates rootRect. Either button runs its callback and then closes, and closing
 * destroys the dialog, so each instance serves one message.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxUI : BasePanelUI
{
    public Text contentText;
    public Button okButton;
    public Text okText;
    public Button cancelButton;
    public Text cancelText;
    BtnEventCallBack OKCallBack;
    BtnEventCallBack CancelCallBack;

    public void ShowMessageOneBtn(string content, BtnEventCallBack callBack, string _okText)
    {
        OKCallBack = callBack;
        contentText.text = content;
        // One-button mode only hides the cancel button and leaves CancelCallBack as any earlier
        // call set it.
        cancelButton.gameObject.SetActive(false);
        // Null or empty text keeps the label the prefab already has.
        if (! string.IsNullOrEmpty(_okText))
        {
            okText.text = _okText;
        }
    }

    public void ShowMessageTwoBtn(string content, string ok, string cancel, BtnEventCallBack _okCallBack, BtnEventCallBack _cancelCallBack)
    {
        OKCallBack = _okCallBack;
        CancelCallBack = _cancelCallBack;
        contentText.text = content;
        cancelButton.gameObject.SetActive(true);

        if (!string.IsNullOrEmpty(ok))
        {
            okText.text = ok;
        }
        if (!string.IsNullOrEmpty(cancel))
        {
            cancelText.text = cancel;

        }
    }


    public override void BtnEvent()
    {
        base.BtnEvent();
        okButton.onClick.AddListener(OnOKBtnClick);
        cancelButton.onClick.AddListener(OnCancelBtnClick);
    }

    private void OnOKBtnClick()
    {
        // The callback runs before OnClose, so it can still read the dialog, and destruction
        // follows afterwards.
        if (null != OKCallBack)
        {
            OKCallBack();
        }
        OnClose();
    }

    private void OnCancelBtnClick()
    {
        if (null != CancelCallBack)
        {
            CancelCallBack();
        }
        OnClose();
    }

    public override void OnRealse()
    {
        base.OnRealse();

        // The callbacks are cleared after Destroy is requested; since Destroy is carried out at
        // the end of the frame, this still runs on the live object.
        OKCallBack = null;
        CancelCallBack = null;
    }
}
