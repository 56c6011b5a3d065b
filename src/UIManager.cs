/*
 * Central UI service: it holds the root canvas and scaler, the ads entries shown by AdsPanel, and
 * a cache of panels keyed by prefab name. GetPanel loads a panel from Resources/UI/Panel on first
 * request or reuses the cached instance, then reparents it to fill rootCanvas. Message boxes and
 * game items are instantiated fresh on every call and are not cached. Start chooses a portrait or
 * landscape reference resolution once, from the screen shape.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : Singleton<UIManager>
{
    /// <summary>
    /// Built in code from two fixed entries; AdsPanel takes this array reference in its BtnEvent.
    /// </summary>
    [HideInInspector]
    public AdsPanelData[] adsDataArray = {
        new AdsPanelData(ETipType.OPEN_URL, EGameType.WarOfHill, "AppleID", "https://www.taptap.com/app/63799", "GuShanYuanZheng"),
        new AdsPanelData(ETipType.QUN, EGameType.None, "null", "https://jq.qq.com/?_wv=1027&k=5gPOOtg", "QQ")

    };
    /// <summary>
    /// Keys are the prefab names passed to GetPanel. An entry can hold a destroyed panel, which
    /// Unity compares equal to null, and GetPanel treats such an entry as missing.
    /// </summary>
    public Dictionary<string, BasePanelUI> panelDic = new Dictionary<string, BasePanelUI>();
    public CanvasScaler canvasScaler;
    public Canvas rootCanvas;

    void Start()
    {

        // Decided once at Start, so a later change of screen orientation does not swap the
        // reference resolution.
        if (Screen.height > Screen.width)
        {
            canvasScaler.referenceResolution = new Vector2(750, 1334);

        }
        else
        {
            canvasScaler.referenceResolution = new Vector2(1334, 750);
        }
    }

    /// <summary>
    /// BackgroundFitter uses this rect as the canvas size for fitting backgrounds.
    /// </summary>
    public RectTransform GetRectTransform()
    {
        RectTransform ret = GetComponent<RectTransform>();
        if (null == ret)
        {

            Debug.LogError("GetManagerRecttransform is null");
        }
        return ret;
    }


    public MessageBoxUI GetMessageBoxUI()
    {
        MessageBoxUI ret = Instantiate(Resources.Load("UI/Panel/MessageBoxUI") as GameObject).GetComponent<MessageBoxUI>();
        // With stretched anchors, zero sizeDelta makes the dialog root fill the canvas exactly.
        ret.rootRect.SetParent(rootCanvas.transform);
        ret.rootRect.localPosition = Vector3.zero;
        ret.rootRect.localScale = Vector3.one;
        ret.rootRect.sizeDelta = Vector3.zero;

        return ret;
    }


    public SelviLinGameItem GetGameItem(Transform parentTsf)
    {
        // Parented without resetting its size, so the parent's layout decides where the item goes.
        SelviLinGameItem ret = Instantiate(Resources.Load("UI/Item/SelviLinGameItem") as GameObject).GetComponent<SelviLinGameItem>();

        ret.transform.SetParent(parentTsf);
        ret.transform.localScale = Vector3.one;
        ret.transform.localPosition = Vector3.zero;

        return ret;
    }


    /// <summary>
    /// 一下为通用方法
    /// </summary>
    /// <returns></returns>
    public T GetPanel<T>(string prefabName)
    {
        BasePanelUI panel = null;
        // A cached entry counts only while its object is alive. Panels closed with OnClose are
        // destroyed, so the next request instantiates a new one and AddPanel replaces the stale
        // entry.
        if (panelDic.ContainsKey(prefabName) && null != panelDic[prefabName] && null != panelDic[prefabName].gameObject)
        {

            panel = panelDic[prefabName];


        }
        else
        {

        // The prefab name serves both as the cache key and as the path under Resources/UI/Panel,
        // and new panels are activated right away.
        panel = Instantiate(Resources.Load("UI/Panel/" + prefabName) as GameObject).GetComponent<BasePanelUI>();
        panel.gameObject.SetActive(true);

        AddPanel(prefabName, panel);
        }



        // This also runs for cached panels, so every call moves the panel back under rootCanvas,
        // at local zero and scale one.
        panel.CurRectTransform.SetParent(rootCanvas.transform);
        panel.CurRectTransform.localPosition = Vector3.zero;
        panel.CurRectTransform.localScale = Vector3.one;
        panel.CurRectTransform.sizeDelta = Vector3.zero;

        T ret = default(T);
        // A type mismatch returns default(T), which is null for class types, while the panel still
        // stays cached and parented.
        if (panel is T)
        {
            ret = (T)(object)panel;
        }

        return ret;
    }


    public void AddPanel(string prefabName, BasePanelUI panel)
    {
        if (!panelDic.ContainsKey(prefabName))
        {
            panelDic.Add(prefabName, panel);
        }
        else
        {
            // Replacing a key destroys the previous panel first; the recursive call then finds the
            // key free, so it recurses at most once.
            RemovePanel(prefabName);

            AddPanel(prefabName, panel);
        }
    }

    public void RemovePanel(string prefabName)
    {
        BasePanelUI panel = null;

        if (panelDic.ContainsKey(prefabName))
        {
            panel = panelDic[prefabName];
            panelDic.Remove(prefabName);
        }
        // A stale entry whose panel is already destroyed compares equal to null and is just
        // removed from the dictionary.
        if (null != panel && null != panel.gameObject)
        {
            Destroy(panel.gameObject);
        }
    }
    #region Texture

    public Sprite GetGameIcon(string _iconName)
    {
        // The icon name is appended to UConst.SelviLinGameIconPath; a missing sprite is logged and
        // null is returned.
        Sprite icon =  Resources.Load<Sprite>(UConst.SelviLinGameIconPath + _iconName);

        if (null == icon)
        {
            Debug.LogError("获取ICON 失败，icon名字 ： " + _iconName);
        }
        return icon;
    }

    #endregion

    public void HideAllPanelWithout(string withoutPanelName="")
    {
        foreach (KeyValuePair<string, BasePanelUI> dic in panelDic)
        {

            // Hide also runs each panel's stored hide callback, if one was given to Show.
            if (dic.Key != withoutPanelName&&dic.Value.IsShow())
            {
                dic.Value.Hide();
                
            }
        }
    }
}
