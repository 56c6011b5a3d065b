/*
 * Sets the CanvasScaler's width-or-height match once in Start from the screen's aspect ratio, and
 * exposes the canvas size. CanvasWidth and CanvasHeight need Start to have run, since the
 * RectTransform is cached there.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasScaler))]
public class UICanvasScaler : MonoBehaviour
{
    private float ScreenMiddleRate = 1.778f;
    private CanvasScaler canvasScaler;
    private RectTransform canvasRectTransform;

    public float CanvasWidth()
    {
        return canvasRectTransform.sizeDelta.x;
    }

    public float CanvasHeight()
    {
        return canvasRectTransform.sizeDelta.y;
    }

    void Start()
    {
        SetCanvasScaler();
    }

    void SetCanvasScaler()
    {
        canvasScaler = this.transform.GetComponent<CanvasScaler>();
        canvasRectTransform = canvasScaler.transform.GetComponent<RectTransform>();
        // The ratio is compared with 1.778. Portrait 1080 by 1920 gives 1.7778, below it, so the
        // canvas matches height (1), while 1125 by 2436 gives 2.165 and matches width (0).
        // Landscape reverses the choice, and a square screen leaves the setting unchanged.
        if (Screen.height > Screen.width)
        {
            if (Screen.height * 1.0f / (Screen.width * 1.0f) < ScreenMiddleRate)
            {
                canvasScaler.matchWidthOrHeight = 1;
            }
            else
            {
                canvasScaler.matchWidthOrHeight = 0;
            }
        }
        else if (Screen.width > Screen.height)
        {
            if (Screen.width * 1.0f / (Screen.height * 1.0f) < ScreenMiddleRate)
            {
                canvasScaler.matchWidthOrHeight = 0;
            }
            else
            {
                canvasScaler.matchWidthOrHeight = 1;
            }
        }
    }
}
