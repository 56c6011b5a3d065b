/*
 * Base class for panels whose visible content lives under rootRect, whose GameObject Show and Hide
 * switch on and off. Start calls Init, which calls BtnEvent, so subclasses wire their listeners by
 * overriding BtnEvent and calling base to hook up closeBtn. Hide only deactivates the content and
 * runs the callback given to Show, while OnClose also destroys the whole GameObject through
 * OnRealse.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BasePanelUI : MonoBehaviour
{
    public RectTransform rootRect;
    public Button closeBtn;
    public delegate void BtnEventCallBack();
    /// <summary>
    /// Set only by Show(BtnEventCallBack) and never cleared, so a later plain Show followed by Hide
    /// runs the same callback again.
    /// </summary>
    private BtnEventCallBack panelHideEvent;
    private RectTransform curRectTransform;

    public RectTransform CurRectTransform
    {
        get
        {
            if (null == curRectTransform)
            {
                curRectTransform = GetComponent<RectTransform>();
            }
            return curRectTransform;
        }
    }

    void Start()
    {
        Init();
    }

    void Update()
    {

    }

    public virtual void Init()
    {
        // Each run of BtnEvent adds listeners, and Start runs once per component, so a second
        // explicit Init would register every listener twice.
        BtnEvent();
    }

    public virtual void BtnEvent()
    {
        if (null != closeBtn)
        {
            closeBtn.onClick.AddListener(Hide);
        }
    }

    public virtual void Show(BtnEventCallBack onHideCallBack)
    {
        Show();
        panelHideEvent = onHideCallBack;
    }

    public virtual void Show()
    {
        rootRect.gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        rootRect.gameObject.SetActive(false);
        if (null != panelHideEvent)
        {
            panelHideEvent();
        }
    }

    public virtual void OnClose()
    {
        rootRect.gameObject.SetActive(false);
        OnRealse();
    }

    public virtual void OnRealse()
    {
        // Unity carries out Destroy at the end of the frame, so code that runs after OnClose in
        // the same call still works on the live object.
        Destroy(gameObject);
    }

    public void SetAsFirst()
    {
        if (null != CurRectTransform)
        {
            CurRectTransform.SetAsFirstSibling();
        }
    }

    public void SetAsLast()
    {
        if (null != CurRectTransform)
        {
            CurRectTransform.SetAsLastSibling();
        }
    }

    public bool IsShow()
    {
        return rootRect.gameObject.activeSelf;
    }
}
