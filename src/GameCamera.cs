/*
 * Records the screen size in Start and converts the midpoints of the screen edges into world
 * positions through curCamera, so game code can keep objects inside the visible area. curCamera
 * must be assigned before Start runs. The left and right borders are recomputed from the camera on
 * every call, while top and bottom return the values cached in Start.
 */
using UnityEngine;

public class GameCamera : Singleton<GameCamera>
{
    /// <summary>
    /// 光的摄像机
    /// </summary>
    public Camera lightCamera;
    /// <summary>
    /// 当前摄像机
    /// </summary>
    public Camera curCamera;

    public float sizeMin = 5;
    public float sizeMax = 9;
    float rateMin = 1.0f;
    float rateMax = 1.778f;

    /// <summary>
    /// 屏幕宽度
    /// </summary>
    public float width;
    /// <summary>
    /// 屏幕高度
    /// </summary>
    public float height;
    /// <summary>
    /// 宽高比
    /// </summary>
    public float rate;

    /// <summary>
    /// 左边中间的点
    /// </summary>
    public Vector3 leftCenterPos;
    /// <summary>
    /// 右边中间的点
    /// </summary>
    public Vector3 rightCenterPos;

    public  Vector3 topCenterPos;
    public Vector3 bottomCenterPos;


    void Start()
    {
        SetCameraSize();
        SetLeftRightPos();
    }

    /// <summary>
    /// 记录屏幕宽高及宽高比
    /// </summary>
    void SetCameraSize()
    {
        width = Screen.width;
        height = Screen.height;
        // The pixel counts are stored as floats before dividing, so the ratio keeps its fraction:
        // 1080 by 1920 gives 0.5625.
        rate = width / height;
    }

    void Update()
    {
    }

    /// <summary>
    /// 设置左右两侧的点
    /// </summary>
    void SetLeftRightPos()
    {
        // A z of 10 picks the plane 10 world units in front of the camera. For an orthographic
        // camera, x and y do not depend on it.
        leftCenterPos = curCamera.ScreenToWorldPoint(new Vector3(0, height / 2, 10));
        rightCenterPos = curCamera.ScreenToWorldPoint(new Vector3(width, height / 2, 10));

        topCenterPos = curCamera.ScreenToWorldPoint(new Vector3(width / 2, height, 10));
        bottomCenterPos = curCamera.ScreenToWorldPoint(new Vector3(width / 2, 0, 10));
    }

    public float BorderLeftX()
    {
        // Recomputing here picks up any camera movement since Start, but width and height still
        // come from Start.
        leftCenterPos = curCamera.ScreenToWorldPoint(new Vector3(0, height / 2, 10));
        return leftCenterPos.x;
    }

    public float BorderRightX()
    {
        rightCenterPos = curCamera.ScreenToWorldPoint(new Vector3(width, height / 2, 10));
        return rightCenterPos.x;
    }

    public float BorderTopY()
    {
        return topCenterPos.y;
    }

    public float BorderBottomY()
    {
        return bottomCenterPos.y;
    }
}
