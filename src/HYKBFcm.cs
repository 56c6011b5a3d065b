/*
 * Drives the Android fcm SDK from com.m3839.fcm.sdk, but only while OpenFcm is true. Start builds
 * Java ArrayLists of holiday and make-up working-day strings. Later, CallFcm moves to the Android
 * UI thread and runs InitSDK, which builds a config from those lists and fixed play-time settings,
 * then starts the SDK with a listener proxy. OnDestroy destroys the SDK instance if one was
 * created. The SDK reports back through HykbFcmListenerProxy.onFcm as numeric codes.
 */
using System;
using UnityEngine;

public class HYKBFcm : Singleton<HYKBFcm> {
    /// <summary>
    /// Checked in InitDayList, CallFcm and OnDestroy; when false, no Java objects are created and
    /// nothing is destroyed.
    /// </summary>
    public bool OpenFcm = true;

    private AndroidJavaObject holidayList;//节日列表

    private AndroidJavaObject workDayList;//工作日列表

    private bool fcmOpen;

    private HykbSingleFcm.HykbContext hykbContext;

    private AndroidJavaObject fcmSDKObject;

    private bool isHomeOrMenu;

    private void Awake() {
        DontDestroyOnLoad(gameObject);
    }
    // Use this for initialization
    void Start() {
        // The lists are built here, so CallFcm must come after Start; otherwise InitSDK passes
        // null lists to the builder.
        InitDayList();
    }

    void InitDayList() {
        if (OpenFcm) {
            #region 节日列表

            //假期时段
            //2020年国庆中秋假期第一天
            //2020年国庆中秋假期第二天
            //2020年国庆中秋假期第三天
            //2020年国庆中秋假期第四天
            //2020年国庆中秋假期第五天
            //2020年国庆中秋假期第六天
            //2020年国庆中秋假期第七天
            //2020年国庆中秋假期第八天

            Debug.Log("add holidayList------");
            // Each entry is a java.lang.String in year-month-day form; ArrayList.add returns a
            // boolean, hence Call<bool>.
            holidayList = new AndroidJavaObject("java.util.ArrayList");
            holidayList.Call<bool>("add", new AndroidJavaObject("java.lang.String", "2020-06-25"));
            holidayList.Call<bool>("add", new AndroidJavaObject("java.lang.String", "2020-06-26"));
            holidayList.Call<bool>("add", new AndroidJavaObject("java.lang.String", "2020-06-27"));
            holidayList.Call<bool>("add", new AndroidJavaObject("java.lang.String", "2020-10-01"));
            holidayList.Call<bool>("add", new AndroidJavaObject("java.lang.String", "2020-10-02"));
            holidayList.Call<bool>("add", new AndroidJavaObject("java.lang.String", "2020-10-03"));
            holidayList.Call<bool>("add", new AndroidJavaObject("java.lang.String", "2020-10-04"));
            holidayList.Call<bool>("add", new AndroidJavaObject("java.lang.String", "2020-10-05"));
            holidayList.Call<bool>("add", new AndroidJavaObject("java.lang.String", "2020-10-06"));
            holidayList.Call<bool>("add", new AndroidJavaObject("java.lang.String", "2020-10-07"));
            holidayList.Call<bool>("add", new AndroidJavaObject("java.lang.String", "2020-10-08"));
            #endregion


            #region 工作日列表

            //工作时段
            //2020年9月27日本为周日 补班 (调休)
            //2020年10月10日本为周六 补班(调休)

            workDayList = new AndroidJavaObject("java.util.ArrayList");
            // Lists the weekend days that the comments above say are worked as make-up days.
            workDayList.Call<bool>("add", new AndroidJavaObject("java.lang.String", "2020-06-28"));
            workDayList.Call<bool>("add", new AndroidJavaObject("java.lang.String", "2020-09-27"));
            workDayList.Call<bool>("add", new AndroidJavaObject("java.lang.String", "2020-10-10"));
            Debug.Log("add holidayList------finish");
            #endregion
        }

    }

    public void CallFcm() {
        if (OpenFcm) {
            // The context fetched here is reused by InitSDK to get the activity, so InitSDK
            // depends on CallFcm having run first.
            hykbContext = HykbSingleFcm.HykbContext.GetInstance();
            // SDK initialization is posted to the Android UI thread instead of running on Unity's
            // thread.
            hykbContext.RunOnUIThread(new AndroidJavaRunnable(() => {
                InitSDK();
            }));
        }
    }

    public void InitSDK() {
        AndroidJavaObject configBuilder = new AndroidJavaObject("com.m3839.fcm.sdk.HykbFcmSDKConfig$Builder");
        Debug.Log("Init hykb fcm start --------1");
        // Each setter returns the builder, so the chain continues through Call<AndroidJavaObject>
        // until build returns the config. The night start and end hours are passed as strings, and
        // the play times as floats.
        AndroidJavaObject fcmSDKConfig = configBuilder
            .Call<AndroidJavaObject>("setNormalPlayTime", 1.5f)
            .Call<AndroidJavaObject>("setHolidayPlayTime", 1.5f)
            .Call<AndroidJavaObject>("setNightStartTime", "22")
            .Call<AndroidJavaObject>("setNightEndTime", "8")
            .Call<AndroidJavaObject>("setDefaultPassword", "8888")
            .Call<AndroidJavaObject>("setContact", "contact@example.com")
            .Call<AndroidJavaObject>("setHolidayList", holidayList)
            .Call<AndroidJavaObject>("setWorkdayList", workDayList)
            .Call<AndroidJavaObject>("build");

        AndroidJavaClass fcmClass = new AndroidJavaClass("com.m3839.fcm.sdk.HykbFcmSDK");
        this.fcmSDKObject = fcmClass.CallStatic<AndroidJavaObject>("getInstance");
        // Uses hykbContext set in CallFcm; calling InitSDK directly would dereference null here.
        this.fcmSDKObject.Call("initSDK", hykbContext.GetActivity(), fcmSDKConfig, new HykbFcmListenerProxy());
        this.fcmSDKObject.Call("setDebug", true);    // 设置SDK调试模式，release版本不设置即可
        Debug.Log("Init hykb fcm end --------");
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// fcmSDKObject is only non-null once InitSDK has reached getInstance, so destroy is skipped
    /// otherwise.
    /// </summary>
    private void OnDestroy() {
        if (OpenFcm) {
            if (this.fcmSDKObject != null) {
                this.fcmSDKObject.Call("destroy");
                Debug.Log("destroy : 游戏对象被销毁了");
            }
        }
    }

    /// <summary>
    /// Unity routes calls on the named Java interface to methods of this proxy whose names and
    /// signatures match, as onFcm does.
    /// </summary>
    internal class HykbFcmListenerProxy : AndroidJavaProxy {
        public HykbFcmListenerProxy() : base("com.m3839.fcm.sdk.IHykbFcmListener") {
        }
        void onFcm(int code, string msg) {
            Debug.Log("code = " + code + ",msg = " + msg);

            // Finishes the current activity. It then exits LaunchActivity's static launchActivity
            // and quits the app only when that field is set; when it is null, only the current
            // activity is finished.
            if (code == 1000) {//防沉迷验证关闭
                AndroidJavaClass launchClass = new AndroidJavaClass("com.m3839.fcm.sdk.LaunchActivity");
                AndroidJavaObject launchObject = launchClass.GetStatic<AndroidJavaObject>("launchActivity");
                HykbSingleFcm.HykbContext.GetInstance().GetActivity().Call("finish");
                if (launchObject == null) {
                    Debug.Log("launchobject 为空");
                } else {
                    Debug.Log("launchobject 不为空");
                    launchObject.Call("exit");
                    Application.Quit();
                }
            } else if (code == 1001) {//验证密码关闭成功
                // Codes 1001 to 1003 only show a toast; any other code is only logged.
                HykbSingleFcm.ToastUtils.showToast("青少年模式已关闭");
            } else if (code == 1002) {//密码开启成功
                HykbSingleFcm.ToastUtils.showToast("青少年模式已开启");
            } else if (code == 1003) {//未绑定联系方式
                HykbSingleFcm.ToastUtils.showToast("游戏未设置找回密码联系方式");
            }
        }
    }

}
