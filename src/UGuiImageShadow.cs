/*
 * Gives a UGUI Image a drop shadow by creating a semi-transparent black copy beside it and keeping
 * the copy at an offset. The copy is a sibling, not a child, so the script moves it in LateUpdate
 * and destroys it in OnDestroy itself.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UGui Image Shadow
/// </summary>
[RequireComponent(typeof(Image))]
public class UGuiImageShadow : MonoBehaviour
{
    private Image curImage;
    private Image shadowImage;
    /// <summary>
    /// World-space displacement added to the image's position to place the shadow.
    /// </summary>
    public Vector3 offset = new Vector3(3, 3, 0);
    private Color shadowColor = new Color(0f, 0f, 0f, 0.3f);
    // Use this for initialization
    void Start()
    {
        curImage = gameObject.GetComponent<Image>();
        InitShadow();
    }

    private void InitShadow()
    {
        var go = new GameObject(gameObject.name + "_shadow");
        shadowImage = go.AddComponent<Image>();
        // Sprite, image type and size are copied once here; later changes to them are not mirrored
        // onto the shadow.
        shadowImage.sprite = curImage.sprite;
        shadowImage.type = curImage.type;
        shadowImage.transform.SetParent(curImage.transform.parent);
        shadowImage.transform.position = curImage.transform.position + offset;
        shadowImage.transform.rotation = curImage.transform.rotation;
        shadowImage.transform.localScale = curImage.transform.localScale;
        shadowImage.rectTransform.sizeDelta = curImage.rectTransform.sizeDelta;
        shadowImage.color = shadowColor;
        // As the first sibling it is drawn before the other siblings, so it sits underneath the
        // image.
        shadowImage.rectTransform.SetAsFirstSibling();
    }

    private void UpdateShadow()
    {
        if (null != shadowImage)
        {
            shadowImage.transform.position = curImage.transform.position + offset;
            shadowImage.transform.rotation = curImage.transform.rotation;
            shadowImage.transform.localScale = curImage.transform.localScale;
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // LateUpdate runs after Update, so the shadow follows the image's position, rotation and
        // scale for the current frame.
        UpdateShadow();
    }

    private void OnDestroy()
    {
        print("Script was destroyed");
        if (null != shadowImage)
            GameObject.Destroy(shadowImage.gameObject);
    }
}
