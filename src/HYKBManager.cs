/*
 * Runs the start-up gate. Start loads the main scene in the background with activation held back,
 * plays the intro video, and lets the scene activate when the clip ends. Separately, Init decides
 * whether the gating UI under uiRoot can be hidden: with no network it hides it at once; otherwise
 * it runs the install check, then a signed version request, and either hides the UI or shows the
 * update panel. UseActivityKey posts a signed gift-code form and shows a tip for the returned
 * code. Both requests sign with the lowercase MD5 hex of a formatted string that includes the
 * timestamp from GetTimeSpan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using AppCheck;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Awake calls DontDestroyOnLoad, so this object survives the scene switch. Other classes reach it
/// through Singleton&lt;HYKBManager&gt;.Instance.
/// </summary>
public class HYKBManager : Singleton<HYKBManager>
{
    //渠道URL
    public string activityKeyUrl = "https://huodong.4399.com/hykb/admincdkey/codesapi.php";

    /// <summary>
    /// CheckUpdate posts the version query here; the JSON reply is parsed into CheckUpdateData.
    /// </summary>
    public string checkUpdateUrl = "https://huodong3.3839.com/hykb/gave/api/ApiGameActionV2.php";
    /// <summary>
    /// Set to white when the intro clip reaches its end, just before the main scene is released.
    /// </summary>
    public Image bgImage;

    /// <summary>
    /// Chooses the game id (and, for gift codes, the secure value) sent in both requests.
    /// </summary>
    public EGameType gameType;

    /// <summary>
    /// The gating UI. Every path that lets play continue, including parse failures, ends by
    /// deactivating it.
    /// </summary>
    public GameObject uiRoot;
    public KBJudgePanel kbJudgePanel;
    public KBUpdatePanel kbUpdatePanel;
    /// <summary>
    /// Scene name given to LoadSceneAsync in Start.
    /// </summary>
    public string mainScene;

    /// <summary>
    /// Result of the install check. Only OtherError blocks; every other value moves on to the
    /// update check.
    /// </summary>
    public Status kbStatus = Status.Defualt;
    /// <summary>
    /// Kept in a field rather than passed to the coroutine, so a second UseActivityKey before the
    /// first reply replaces the callback both replies will call.
    /// </summary>
    private Action useActivityKeySuccessCallBack;

    public string videoUrl;

    /// <summary>
    /// Held so LoadMainScene can later set allowSceneActivation on the same load.
    /// </summary>
    private AsyncOperation gameScene;

    public VideoPlayer videoPlayer;

    /// <summary>
    /// Turns off Unity Analytics collection and performance reporting before any other start-up
    /// work.
    /// </summary>
    private void Awake()
    {
        UnityEngine.Analytics.Analytics.enabled = false;
        UnityEngine.Analytics.Analytics.deviceStatsEnabled = false;
        UnityEngine.Analytics.Analytics.initializeOnStartup = false;
        UnityEngine.Analytics.Analytics.limitUserTracking = false;
        UnityEngine.Analytics.PerformanceReporting.enabled = false;

        // Keeps this manager, its running coroutines and the held scene load alive when the main
        // scene activates.
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        Debug.Log("-----------开始异步加载场景: " + Time.time);
        // The load starts before the video so it can progress while the clip plays.
        gameScene = SceneManager.LoadSceneAsync(mainScene);
        // With activation off, Unity loads the scene but waits at the activation step. Without
        // this line the main scene would replace the intro as soon as it finished loading.
        gameScene.allowSceneActivation = false;

        Debug.Log("-----------开始播放视频: " + Time.time);
        CallFcm();
        PlayVideo();
    }

    private void CallFcm()
    {
        Singleton<HYKBFcm>.Instance.CallFcm();
    }

    private void PlayVideo()
    {
        // The player object is activated here; Init deactivates it again, so whichever runs later
        // decides its final state.
        videoPlayer.gameObject.SetActive(true);
        videoPlayer.Play();
        // loopPointReached fires when the clip reaches its end, which is the only place
        // LoadMainScene is called. The handler is added on each PlayVideo call, and Start calls it
        // once.
        videoPlayer.loopPointReached += player => { bgImage.color = Color.white; LoadMainScene(); };
    }

    /// <summary>
    /// Called from HYKBManagerTrigger.Start. With no network the checks are skipped and play is
    /// allowed.
    /// </summary>
    public void Init()
    {
        if (null != videoPlayer) videoPlayer.gameObject.SetActive(false);
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            HideUIRoot();
            Debug.Log("当前设备无网络，直接进游戏");
        }
        else
        {
            // In the Windows editor the install check is skipped and the version check runs
            // directly; on devices the install check comes first and starts the version check
            // itself.
            if (Application.platform == RuntimePlatform.WindowsEditor)
                StartCoroutine(CheckUpdate());
            else
                CheckInstall();
        }
    }

    private void PlayMovie()
    {
        Debug.Log("开始播放视频");
        // Plays videoUrl full-screen with controls hidden, scaled to fit, on a white background.
        Handheld.PlayFullScreenMovie(videoUrl, Color.white, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit);
        Debug.Log("视频播放结束");
    }

    private void CheckInstall()
    {
        // The status comes from CheckApkInstall for this game's id.
        kbStatus = CheckApkInstall.checkIsInstall(GetHYKBGameId(gameType));
        Debug.Log("快爆判断返回 ： " + kbStatus);
        if (kbStatus != Status.OtherError)
        {
            Debug.Log("验证通过,开始判断是否强更");
            StartCoroutine(CheckUpdate());
        }
        else
        {
            // uiRoot stays visible on this path, so play stays blocked behind the judge panel,
            // whose button opens the store and quits.
            if (null != kbJudgePanel) kbJudgePanel.Show();
        }
    }

    /// <summary>
    /// The callback runs only when the server answers with code "100".
    /// </summary>
    public void UseActivityKey(string activityKey, Action successCallBack)
    {
        useActivityKeySuccessCallBack = successCallBack;
        StartCoroutine(UseActivityKeyFinal(activityKey));
    }

    private IEnumerator UseActivityKeyFinal(string activityKey)
    {
        // Trimming happens before both the token and the form field, so both use the same key. For
        // example, " AB " with ts "100" hashes "#kb2100|AB$".
        activityKey = activityKey.Trim();
        var ac = "checkkey";
        var ts = GetTimeSpan();
        var gid = GetHYKBGameId(gameType);
        var secure = GetHYKBGameSecure(gameType);
        var device = string.Empty;
        // The editor sends a fixed device string; devices send the Android ID from GetDeveiceId.
        if (Application.platform == RuntimePlatform.WindowsEditor)
            device = "Test99000876900222";
        else
            device = GetDeveiceId();

        var token = string.Format("#kb2{0}|{1}$", ts, activityKey);
        token = MD5Str(token);

        var wwwForm = new WWWForm();
        wwwForm.AddField("ac", ac);
        wwwForm.AddField("ts", ts);
        wwwForm.AddField("key", activityKey);
        wwwForm.AddField("gid", gid);
        wwwForm.AddField("secure", secure);
        wwwForm.AddField("device", device);
        wwwForm.AddField("token", token);

        var request = UnityEngine.Networking.UnityWebRequest.Post(activityKeyUrl, wwwForm);
        // The reply is logged and parsed whether or not the request reported an error.
        yield return request.SendWebRequest();
        Debug.Log(request.error);
        Debug.Log(request.responseCode);
        Debug.Log(request.downloadHandler.text);
        // The code is compared as a string. "100" runs the success callback and then shows the
        // tip; any other code shows only the tip. An unknown code maps to an empty tip.
        var kd = new ActivityKeyData();
        try
        {
            kd = JsonUtility.FromJson<ActivityKeyData>(request.downloadHandler.text) ?? kd;
        }
        catch (ArgumentException)
        {
            // Not JSON, such as an error page: no code, so the tip of an unknown code.
        }
        if ("100".Equals(kd.code))
        {
            if (null != useActivityKeySuccessCallBack) useActivityKeySuccessCallBack();
            Singleton<UIManager>.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName)
                .ShowTip(Singleton<HYKBManager>.Instance.GetKeyCodeTip(kd.code), 2);
        }
        else
        {
            Singleton<UIManager>.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName)
                .ShowTip(Singleton<HYKBManager>.Instance.GetKeyCodeTip(kd.code), 2);
        }
    }

    private IEnumerator CheckUpdate()
    {
        // The token is the MD5 hex of "#{gameid}&{key}*{ts}|", so gameid, ts and token must stay
        // consistent with the form fields below.
        var gameid = GetHYKBGameId(gameType);

        var ac = "readgameversion";
        var ts = GetTimeSpan();
        var spliceStr = "YOUR_UPDATE_SIGN_KEY";
        var token = string.Format("#{0}&{1}*{2}|", gameid, spliceStr, ts);
        token = MD5Str(token);
        var wwwForm = new WWWForm();
        wwwForm.AddField("gameid", gameid);
        wwwForm.AddField("ac", ac);
        wwwForm.AddField("ts", ts);
        wwwForm.AddField("token", token);

        var request = UnityEngine.Networking.UnityWebRequest.Post(checkUpdateUrl, wwwForm);
        yield return request.SendWebRequest();
        Debug.Log(request.error);
        Debug.Log(request.responseCode);
        Debug.Log(request.downloadHandler.text);

        CheckUpdateData cud = null;
        try
        {
            cud = JsonUtility.FromJson<CheckUpdateData>(request.downloadHandler.text);
        }
        catch (ArgumentException)
        {
            // Not JSON, such as an error page: a failed parse, as a missing object.
        }
        // A missing object or a missing result hides the UI, so a failed check does not block
        // play.
        if (cud != null)
        {
            if (cud.result != null)
            {
                CheckUpdate(cud);
            }
            else
            {
                Debug.Log("result 解析失败");
                HideUIRoot();
            }
        }
        else
        {
            Debug.Log("解析失败");
            HideUIRoot();
        }
    }

    /// <summary>
    /// Needs code "100" and a result; anything else hides the UI. A force_update of "-1" means no
    /// prompt. Otherwise the last dot-separated part of last_client_version is compared with
    /// Main.curVersion.
    /// </summary>
    private void CheckUpdate(CheckUpdateData cud)
    {
        if (cud.code.Equals("100") && cud.result != null)
        {
            if (cud.result.force_update.Equals("-1"))
            {
                //不需要强制更新
                HideUIRoot();
            }
            else
            {
                //取出远端版本的Build版本号
                var versions = cud.result.last_client_version.Split('.');
                if (versions != null && versions.Length != 0)
                {
                    var remoteBuildVersion = -1;
                    // TryParse writes 0 when the part is not an integer, replacing the -1. For
                    // example, "1.2.15" gives 15, while "1.2.x" gives 0, which hides the UI
                    // whenever curVersion is 0 or more.
                    int.TryParse(versions[versions.Length - 1], out remoteBuildVersion);

                    // With "1.2.15": a curVersion of 15 or higher hides the UI, and 14 shows the
                    // panel.
                    if (remoteBuildVersion <= Singleton<Main>.Instance.curVersion)
                    {
                        Debug.Log("当前版本比较高,不需要弹窗");
                        HideUIRoot();
                    }
                    else
                    {
                        Debug.Log("版本比较低，需要弹窗");
                        // OK opens the store page for Main's gameType, not this component's
                        // gameType; cancel hides the UI. KBUpdatePanel hides the cancel button
                        // when force_update is "1".
                        kbUpdatePanel.Show(cud,
                            () =>
                            {
                                Singleton<HYKBManager>.Instance.OpenOnHYKBApp(
                                    Singleton<HYKBManager>.Instance.GetHYKBGameId(Singleton<Main>.Instance.gameType));
                            },
                            () =>
                            {
                                //继续游戏
                                HideUIRoot();
                            }
                        );
                    }
                }
                else
                {
                    HideUIRoot();
                }
            }
        }
        else
        {
            HideUIRoot();
        }
    }

    /// <summary>
    /// Maps the game type to the store's game id string. Unlisted types get string.Empty, which
    /// then goes into the requests and the store call as is.
    /// </summary>
    public string GetHYKBGameId(EGameType _gameType)
    {
        string gameid = string.Empty;
        switch (_gameType)
        {
            case EGameType.Wonderful:
                gameid = "119818";
                break;
            case EGameType.SuperHero:
                gameid = "117848";
                break;
            case EGameType.TextAdventure:
                gameid = "107864";
                break;
            case EGameType.WarOfHill:
                gameid = "99476";
                break;
            case EGameType.Tempo:
                gameid = "115817";
                break;
            case EGameType.Cowherd:
                gameid = "115285";
                break;
            case EGameType.BusSuccess:
                gameid = "117183";
                break;
            case EGameType.Brain:
                gameid = "112879";
                break;
            default:
                gameid = string.Empty;
                break;
        }

        return gameid;
    }

    /// <summary>
    /// Only two game types have a page URL; every other type gets string.Empty.
    /// </summary>
    public string GetHYKBGameUrl(EGameType _gameType)
    {
        string s = string.Empty;
        switch (_gameType)
        {
            case EGameType.SuperHero:
                s = "https://m.3839.com/a/117848.htm";
                break;
            case EGameType.Wonderful:
                s = "https://m.3839.com/a/119818.htm";
                break;
            default:
                s = string.Empty;
                break;
        }

        return s;
    }

    /// <summary>
    /// No default branch: unlisted types return the initial string.Empty.
    /// </summary>
    public string GetHYKBForumUrl(EGameType _gameType)
    {
        string rs = string.Empty;
        switch (_gameType)
        {
            case EGameType.SuperHero:
                rs = "https://bbs.3839.com/forum-12635.htm";
                break;
            case EGameType.Wonderful:
                rs = "https://bbs.3839.com/forum-14065.htm";
                break;
        }

        return rs;
    }

    /// <summary>
    /// Sent as the "secure" form field of the gift-code request. Only the two listed types set it;
    /// others get string.Empty.
    /// </summary>
    private string GetHYKBGameSecure(EGameType _gameType)
    {
        string Secure = string.Empty;
        switch (_gameType)
        {
            case EGameType.SuperHero:
                Secure = "";
                break;
            case EGameType.Wonderful:
                Secure = "YOUR_GAME_SECURE";
                break;
            default:
                Secure = string.Empty;
                break;
        }

        return Secure;
    }

    //领取礼包的返回码
    private string GetKeyCodeTip(string code)
    {
        // Codes not in the table, such as "113", leave this empty, and the tip is shown with that
        // empty text.
        var str = string.Empty;
        switch (code)
        {
            case "100":
                str = "兑换成功";
                break;
            case "101":
                str = "请求过期，请尝试校准你的手机时间。";
                break;
            case "102":
                str = "token错误，请重试！";
                break;
            case "103":
                str = "礼包码格式错误";
                break;
            case "104":
                str = "礼包码不存在或类型错误";
                break;
            case "105":
                str = "礼包码维护中";
                break;
            case "106":
                str = "礼包码尚未开启";
                break;
            case "107":
                str = "礼包码已过期";
                break;
            case "108":
                str = "礼包码已被使用";
                break;
            case "109":
                str = "服务器开小差了，请重试！";
                break;
            case "110":
                str = "请求非法";
                break;
            case "111":
                str = "礼包编号不能为空";
                break;
            case "112":
                str = "112";
                break;
            case "114":
                str = "礼包验证中，请稍后";
                break;
            case "115":
                str = "礼包码不存在";
                break;
            case "116":
                str = "设备号为空或格式错误";
                break;
        }

        return str;
    }

    #region 一些工具方法

    private string MD5Str(string input)
    {
        // Hashes the UTF-8 bytes of the input and writes each byte as two lowercase hex digits,
        // giving 32 characters.
        var md5 = new MD5CryptoServiceProvider();
        var data = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
        var sb = new StringBuilder();
        for (var i = 0; i < data.Length; i++) sb.Append(data[i].ToString("x2"));

        return sb.ToString();
    }

    private string GetTimeSpan()
    {
        // Whole seconds between the local clock and a fixed reference set 8 hours after the Unix
        // epoch. The count is rounded by Convert.ToInt64; a local clock 100 seconds past the
        // reference gives "100".
        return Convert.ToInt64((DateTime.Now - new DateTime(1970, 1, 1, 8, 0, 0, 0)).TotalSeconds).ToString();
    }

    /// <summary>
    /// Reaches Settings.Secure through JNI using the current activity's ContentResolver, so it
    /// works only on Android.
    /// </summary>
    private string GetDeveiceId()
    {
        var android_id = string.Empty;

        var unity_player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var current_activity = unity_player.GetStatic<AndroidJavaObject>("currentActivity");
        var context = current_activity.Call<AndroidJavaObject>("getContentResolver");
        var setting_secure = new AndroidJavaClass("android.provider.Settings$Secure");
        android_id = setting_secure.CallStatic<string>("getString", context, "android_id");
        Debug.Log("android_id : " + android_id);
        return android_id;
    }

    #endregion

    #region 倒计进场时常更改更改

    private void LoadMainScene()
    {
        Debug.Log("-----------切场景: " + Time.time);
        // Releases the load held back in Start; the main scene activates once loading completes.
        gameScene.allowSceneActivation = true;
    }

    private void HideUIRoot()
    {
        // Every "continue playing" path in this class ends here.
        uiRoot.gameObject.SetActive(false);
    }

    #endregion

    public void HideHYKBUIRoot()
    {
        // Public counterpart of HideUIRoot for callers outside this class.
        uiRoot.gameObject.SetActive(false);
    }

    public void OpenOnHYKBApp(string gameId)
    {
        // The class name is built from Main.identifier plus ".App". Its static OpenOnHYKB method
        // is called with the game id, and if the class object is null, the store's web page for
        // that id is opened instead.
        var ajc = new AndroidJavaClass(string.Format("{0}.App", Singleton<Main>.Instance.identifier));
        if (ajc == null)
        {
            Application.OpenURL(string.Format("https://www.3839.com/a/{0}.htm", gameId));
        }
        else
        {
            Debug.Log("call OpenOnHYKB");
            ajc.CallStatic("OpenOnHYKB", gameId);
        }
    }
}
/// <summary>
/// JsonUtility fills fields by name, so these must match the reply's keys; code is kept as a string
/// for the string comparisons.
/// </summary>
[Serializable]
public class ActivityKeyData
{
    public string code;
    public string msg;
}

/// <summary>
/// Top level of the version reply; result is null when the reply has no result object, which
/// CheckUpdate treats as a parse failure.
/// </summary>
[Serializable]
public class CheckUpdateData
{
    public string code;
    public CheckUpdateResultData result;
}

/// <summary>
/// force_update and last_client_version drive the prompt decision; tiptxt, when not empty, replaces
/// the panel's default text.
/// </summary>
[Serializable]
public class CheckUpdateResultData
{
    public string msg;
    public string download_url;
    public string force_update;
    public string tiptxt;
    public string last_client_version;
}
