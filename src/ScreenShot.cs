/*
 * Survives scene loads and saves a screenshot each time S is pressed, named from prefix,
 * channelType, the screen size and a counter, such as shot_None1080X1920_0.png. The counter
 * restarts at 0 every run.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour
{
    /// <summary>
    /// 截图前缀
    /// </summary>
    public string prefix;
    public EChannelType channelType = EChannelType.None;
    private int i = 0;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            ScreenCapture.CaptureScreenshot(prefix + channelType.ToString() + string.Format("{0}X{1}_", Screen.width, Screen.height) + i + ".png");
            i++;
        }
    }
}
