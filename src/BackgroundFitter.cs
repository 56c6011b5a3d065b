/*
 * Resizes the RectTransform that holds an Image so its sprite fills or fits the UI root canvas
 * while keeping the sprite's aspect ratio. Start finds the canvas rect, first from UIManager and
 * then from a GameObject named UIRootCanvas, and then the Image, and fits once. AdsPanel calls
 * SetImageSize again with each new sprite. Because of ExecuteInEditMode, the same lifecycle also
 * runs in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/BackgroundFitter")]
[ExecuteInEditMode]
public class BackgroundFitter : MonoBehaviour
{
    RectTransform m_uiCanvasRect;
    RectTransform m_painting;
    private Image m_image;

    void Awake()
    {
        m_painting = GetComponent<RectTransform>();
    }

    void Start()
    {
        if (m_painting == null)
        {
            m_painting = GetComponent<RectTransform>();
        }

        if (m_painting == null)
        {
            return;
        }

        m_uiCanvasRect = Singleton<UIManager>.Instance.GetRectTransform();

        if (m_uiCanvasRect == null)
        {
            m_uiCanvasRect = GameObject.Find("UIRootCanvas").GetComponent<RectTransform>();

        }

        if (m_uiCanvasRect == null)
        {
            return;
        }
        // m_image is set only here, so until Start has found the canvas and the Image,
        // SetImageSize returns without doing anything.
        m_image = m_painting.GetComponent<Image>();

        SetImageSize();
    }

    public void SetImageSize(Sprite _sprite=null)
    {
        if (null == m_image || null == m_uiCanvasRect || null == m_uiCanvasRect)
        {
            return;
        }

        if (null != _sprite)
            m_image.sprite = _sprite;

        // SetNativeSize makes the rect match the sprite's pixel size, so modWidth and modHeight
        // below carry the sprite's aspect ratio.
        m_image.SetNativeSize();
        float modWidth = m_painting.rect.size.x;
        float modHeight = m_painting.rect.size.y;
        float actualWidth = m_uiCanvasRect.rect.width;
        float actualHeight = m_uiCanvasRect.rect.height;

        if (actualWidth > actualHeight)
        {
            //调节高度  
            if ((modWidth / modHeight) > (actualWidth / actualHeight))
            {
                // A sprite relatively wider than the landscape canvas is sized to the canvas
                // height and centered, so it overflows left and right: a 2000x1000 sprite on a
                // 1334x750 canvas becomes 1500x750.
                m_painting.anchorMin = new Vector2(0.5f, 0.5f);
                m_painting.anchorMax = new Vector2(0.5f, 0.5f);
                m_painting.pivot = new Vector2(0.5f, 0.5f);
                m_painting.sizeDelta = new Vector2(actualHeight * modWidth / modHeight, actualHeight);
            }
            else
            {
                // Otherwise the width matches the canvas and the image hangs from the top edge, so
                // it overflows downward: a 1000x1000 sprite on a 1334x750 canvas becomes
                // 1334x1334.
                m_painting.anchorMin = new Vector2(0.5f, 1f);
                m_painting.anchorMax = new Vector2(0.5f, 1f);
                m_painting.pivot = new Vector2(0.5f, 1f);
                m_painting.anchoredPosition = Vector2.zero;
                m_painting.sizeDelta = new Vector2(actualWidth, actualWidth * modHeight / modWidth);
            }
        }
        else
        {
            // On a portrait canvas the width always matches and the image is centered, so a tall
            // sprite overflows above and below and a wide one leaves empty bands.
            m_painting.anchorMin = new Vector2(0.5f, 0.5f);
            m_painting.anchorMax = new Vector2(0.5f, 0.5f);
            m_painting.pivot = new Vector2(0.5f, 0.5f);
            m_painting.sizeDelta = new Vector2(actualWidth, actualWidth * modHeight / modWidth);
        }
    }
}
