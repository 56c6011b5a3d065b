/*
 * Update prompt that HYKBManager shows when the remote build number is higher than the local one.
 * Show stores the OK and cancel callbacks, and the click handlers added in Start read whichever
 * callbacks are stored when clicked, so Show may run before or after Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class KBUpdatePanel : MonoBehaviour
{
    public GameObject uiRoot;

    private Callback okCallBack;

    private Callback cancelCallBack;

    public Text tipText;

    public Button okBtn;

    public Button cancelBtn;

    private string tipStr = "新版本内容已更新，请前往官方授权渠道好游快爆App下载更新！";

    private void Start()
    {
        okBtn.onClick.AddListener(() =>
        {
            if (okCallBack != null) okCallBack();
        });

        cancelBtn.onClick.AddListener(() =>
        {
            if (cancelCallBack != null) cancelCallBack();
        });
    }

    public void Show(CheckUpdateData cud, Callback okCB, Callback cancelCB)
    {
        uiRoot.SetActive(true);
        okCallBack = okCB;
        cancelCallBack = cancelCB;

        // "1" hides cancel so the store is the only way forward, and "2" shows it. Any other value
        // leaves the button as it was.
        if (cud.result.force_update.Equals("1"))
            cancelBtn.gameObject.SetActive(false);
        else if (cud.result.force_update.Equals("2"))
            cancelBtn.gameObject.SetActive(true);

        // An empty tiptxt falls back to the built-in tip string.
        if (string.IsNullOrEmpty(cud.result.tiptxt))
            tipText.text = tipStr;
        else
            tipText.text = cud.result.tiptxt;
    }

    public delegate void Callback();
}
