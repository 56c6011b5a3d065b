// Stand-in for the HYKB (4399 store) anti-addiction SDK's Unity side (HykbSingleFcm.HykbContext and
// ToastUtils). The SDK itself is reached through the engine's Android bridge stand-in; this part
// runs a runnable "on the UI thread" at once, hands out the activity as a bridge object, and prints
// toasts.
using UnityEngine;

namespace HykbSingleFcm
{
    public class HykbContext
    {
        static HykbContext instance;
        AndroidJavaObject activity;

        public static HykbContext GetInstance() { return instance ?? (instance = new HykbContext()); }

        public void RunOnUIThread(AndroidJavaRunnable runnable) { if (runnable != null) runnable(); }

        public AndroidJavaObject GetActivity()
        {
            if (activity == null)
                activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            return activity;
        }
    }

    public static class ToastUtils
    {
        public static void showToast(string msg) { Debug.Log("Toast: " + msg); }
    }
}
