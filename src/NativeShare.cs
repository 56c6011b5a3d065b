/*
 * Shares text and a picture through Android's share chooser. Awake captures a screenshot under
 * ScreenshotName; on mobile Unity writes a relative screenshot name under persistentDataPath, which
 * matches ScreenShotPath. Share builds an ACTION_SEND intent of type image/png carrying the picture
 * at imagePath as EXTRA_STREAM and shareText as EXTRA_TEXT, and starts it from the current Unity
 * activity.
 */
using UnityEngine;

public class NativeShare : Singleton<NativeShare>
{
    private string ScreenshotName = "新年祝福.png";

    public void ShareScreenshotWithText(string text)
    {
        // The URL is built with an empty app id, and subject is passed as an empty string.
        Share(text, ScreenShotPath(), string.Format("https://itunes.apple.com/app/id{0}", ""), "");
    }

    public string ScreenShotPath()
    {
        return Application.persistentDataPath + "/" + ScreenshotName;
    }

    private void Awake()
    {
        // CaptureScreenshot writes the file at the end of the frame, so the file may not exist
        // right after this call.
        ScreenCapture.CaptureScreenshot(ScreenshotName);
        DontDestroyOnLoad(this);
    }

    public void Share(string shareText, string imagePath, string url, string subject = "")
    {
        var intentClass = new AndroidJavaClass("android.content.Intent");
        var intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        var uriClass = new AndroidJavaClass("android.net.Uri");
        var uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

        intentObject.Call<AndroidJavaObject>("setType", "image/png");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);

        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");

        // createChooser wraps the intent so the user picks the target app; subject becomes the
        // chooser title.
        var chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);

        currentActivity.Call("startActivity", chooser);
    }

    public void ScreenShot()
    {
        // Overwrites the same file, since the name is fixed.
        ScreenCapture.CaptureScreenshot(ScreenshotName);
    }
}
