/*
 * Forwards app lifecycle events to Umeng Analytics: pause when backgrounded, resume when
 * foregrounded, kill-process on quit. DontDestroyOnLoad keeps it active across scenes.
 */
using UnityEngine;

public class UmengAndroidLifeCycleCallBack : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    private void OnApplicationPause(bool isPause)
    {
        //进入后台
        if (isPause)
            Umeng.Analytics.onPause();
        else
            //回到前台
            Umeng.Analytics.onResume();
    }

    private void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}
