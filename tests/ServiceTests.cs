// In-process tests of the SDK wrappers, the store gate and helpers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test gets a new instance whose field initializer and constructor switch to a fresh temp
/// folder and run World.Reset, so Singleton instances, recorded Android calls, platform settings
/// and PlayerPrefs from one test never reach the next.
/// </summary>
public class ServiceTests : IDisposable
{
    /// <summary>
    /// The Android bridge strings asserted below start with Id, the identifier handed to Main, as
    /// in "com.x.App.Share(t)"; Wonderful is the page expected for EGameType.Wonderful on the
    /// GooglePlay channel.
    /// </summary>
    const string Id = "com.x", Wonderful = "https://play.google.com/store/apps/details?id=com.selvilin.wonderful";
    /// <summary>
    /// Text of every call the AndroidJavaObject stub recorded, in order; World.Reset empties it
    /// before each test.
    /// </summary>
    static List<string> Calls { get { return AndroidJavaObject.Calls; } }

    /// <summary>
    /// Field initializers run before the constructor, so the working folder is switched before
    /// World.Reset; Dispose switches back.
    /// </summary>
    readonly IDisposable dir = World.InTempDir();

    public ServiceTests() { World.Reset(); }
    /// <summary>
    /// Some theories set the static Advertisement.result to Skipped or Failed, so it is put back to
    /// Finished for tests that rely on the default outcome.
    /// </summary>
    public void Dispose() { Advertisement.result = ShowResult.Finished; dir.Dispose(); }

    /// <summary>
    /// The component is added and its fields are set inside the same Host.Build call; tests that
    /// need later lifecycle steps call Host.Step afterwards.
    /// </summary>
    static T Make<T>(Action<T> set = null) where T : Component
    {
        T c = null;
        Host.Build(() => { c = new GameObject(typeof(T).Name).AddComponent<T>(); set?.Invoke(c); });
        return c;
    }

    /// <summary>
    /// The finally restores the previous writer even when a throws, as it can with an Assert inside
    /// a, such as the one in the first Admob test.
    /// </summary>
    static string Out(Action a)
    {
        var w = new StringWriter();
        var o = Console.Out;
        Console.SetOut(w);
        try { a(); } finally { Console.SetOut(o); }
        return w.ToString();
    }

    /// <summary>
    /// A null old value removes LANG again rather than leaving it set to the test language.
    /// </summary>
    static void Lang(string lang, Action a)
    {
        string old = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", lang);
        try { a(); } finally { Environment.SetEnvironmentVariable("LANG", old); }
    }

    /// <summary>
    /// The single step lets Main's startup run before callers read selvilinGameDataList or open
    /// store links.
    /// </summary>
    static Main MainOn(EChannelType ch)
    {
        var m = Make<Main>(x => { x.channelType = ch; x.gameType = EGameType.Wonderful; x.identifier = Id; });
        Host.Step();
        return m;
    }

    /// <summary>
    /// Tests read the wrappers through GadSDK, AdmobSDK and UnityAdsSDK Instance only after these
    /// two frames.
    /// </summary>
    static void Sdk(Action<SDKManager> set) { Make(set); Host.Step(2); }

    /// <summary>
    /// Canvas and CanvasScaler sit on the UIManager's own GameObject, and panels such as
    /// MessageTipUI and AdsPanel are then fetched through UIManager.Instance.
    /// </summary>
    static void Ui()
    {
        Program.Register();
        Make<UIManager>(u => { u.rootCanvas = u.gameObject.AddComponent<Canvas>(); u.canvasScaler = u.gameObject.AddComponent<CanvasScaler>(); });
    }

    /// <summary>
    /// The Finished row of the fallback theory expects this to read "" when no tip was shown.
    /// </summary>
    static string Tip { get { return UIManager.Instance.GetPanel<MessageTipUI>("MessageTipUI").content.text; } }

    /// <summary>
    /// Both Gad and UnityAds are switched on, so the fallback can be reached; the list gains one
    /// entry per reward, so its Count is the number of rewards granted.
    /// </summary>
    static List<int> Shop()
    {
        var got = new List<int>();
        Ui();
        Sdk(s => s.Gad = s.UnityAds = true);
        new GameObject("GameCtrl").AddComponent<GameCtrl>().ShowRewardVideo(() => got.Add(1));
        return got;
    }

    [Fact]
    public void GadRewardVideo_RunsRewardCallback()
    {
        var got = Shop();
        Assert.Contains("com.gdt.ads.GDTAds.LoadRewardVideoAd()", Calls);
        // Simulates the native side reporting a reward through the "Listener#event" string that
        // GDT2Unity parses.
        GadSDK.Instance.GDT2Unity("RewardVideoADListener#onVideoReward");
        Assert.Single(got);
    }

    /// <summary>
    /// On onVideoError the reward moves to Unity ads: Finished grants one reward and shows no tip,
    /// while Skipped and Failed grant none and show the failure tip.
    /// </summary>
    [Theory]
    [InlineData(ShowResult.Finished, 1, "")]
    [InlineData(ShowResult.Skipped, 0, "广告播放失败")]
    [InlineData(ShowResult.Failed, 0, "广告播放失败")]
    public void GadVideoError_FallsBackToUnityAds_RewardOrToast(ShowResult r, int rewards, string tip)
    {
        var got = Shop();
        // Set before the error is raised, because the fallback show reports whatever result is
        // current at that moment.
        Advertisement.result = r;
        GadSDK.Instance.GDT2Unity("RewardVideoADListener#onVideoError");
        Assert.Equal(rewards, got.Count);
        Assert.Equal(tip, Tip);
    }

    [Fact]
    public void JoinQQButton_OpensQQGroupPage()
    {
        var j = Make<JoinQQ>(x => x.btn = new GameObject("QQ").AddComponent<Button>());
        // One frame lets JoinQQ's startup run; only after it is the click expected to print an
        // OpenURL line.
        Host.Step();
        Assert.Contains("OpenURL https://jq.qq.com/?_wv=1027&k=5gPOOtg", Out(j.btn.onClick.Invoke));
    }

    [Theory]
    [InlineData(EChannelType.HYKB, "Android com.x.App.OpenOnHYKB(119818)")]
    [InlineData(EChannelType.GooglePlay, "OpenURL " + Wonderful)]
    public void RateUsPanel_OpensStoreAppOrStorePage(EChannelType ch, string expected)
    {
        // HYKB opens the store app through the Android bridge with the game id, while GooglePlay
        // prints an OpenURL line.
        MainOn(ch);
        var p = Make<RateUsPanel>(x => x.rateButton = new GameObject("Rate").AddComponent<Button>());
        // The startup frame is captured on its own to prove that showing the panel opens nothing;
        // only the click may.
        string started = Out(() => Host.Step());
        Assert.DoesNotContain("OpenURL", started);
        Assert.DoesNotContain("OpenOnHYKB", started);
        Assert.Contains(expected, Out(p.rateButton.onClick.Invoke));
    }

    /// <summary>
    /// Each row shows which data field wins: on GooglePlay androidUrl even with kb, on None the TAP
    /// URL or the 3839 URL when kb is true.
    /// </summary>
    [Theory]
    [InlineData(EChannelType.GooglePlay, true, "g")]
    [InlineData(EChannelType.TapTap, false, "t")]
    [InlineData(EChannelType.CoolApk, false, "c")]
    [InlineData(EChannelType.HYKB, false, "k")]
    [InlineData(EChannelType.None, false, "t")]
    [InlineData(EChannelType.None, true, "k")]
    public void OpenGameOnMarket_ByChannel(EChannelType ch, bool kb, string url)
    {
        var m = Make<Main>(x => x.channelType = ch);
        // One-letter URLs make the printed line name exactly which field was chosen.
        var d = new SelviLinGameData { androidUrl = "g", android_TAP_URL = "t", android_COOL_URL = "c", android_3839_URL = "k" };
        // Trim removes the newline that the console write adds.
        Assert.Equal("OpenURL " + url, Out(() => m.OpenGameOnMarket(d, kb)).Trim());
    }

    /// <summary>
    /// GooglePlay yields 12 entries against 9 for the other channels, and the first name follows
    /// LANG, with zh_CN and zh_TW both giving the Chinese name.
    /// </summary>
    [Theory]
    [InlineData(EChannelType.None, "en_US.UTF-8", 9, "Wonderful")]
    [InlineData(EChannelType.GooglePlay, "zh_CN.UTF-8", 12, "妙啊")]
    [InlineData(EChannelType.TapTap, "zh_TW.UTF-8", 9, "妙啊")]
    public void MainGameList_GooglePlayAddsThree_NamesByLanguage(EChannelType ch, string lang, int count, string first)
    {
        Lang(lang, () =>
        {
            var list = MainOn(ch).selvilinGameDataList;
            Assert.Equal(count, list.Count);
            Assert.Equal(first, list[0].name);
        });
    }

    /// <summary>
    /// Three entries, one per ETipType: APP_STORE opens a store URL built from its id ("42"), while
    /// OPEN_URL and QUN open their own url fields.
    /// </summary>
    [Theory]
    [InlineData(">", "https://itunes.apple.com/app/id42")]
    [InlineData(">>", "u1")]
    [InlineData("><", "u2")]
    public void AdsPanel_WrapsAndFreePlayByTipType(string moves, string url)
    {
        Ui();
        UIManager.Instance.adsDataArray = new[]
        {
            new AdsPanelData(ETipType.APP_STORE, EGameType.None, "42", "u0", "QQ"),
            new AdsPanelData(ETipType.OPEN_URL, EGameType.None, "", "u1", "QQ"),
            new AdsPanelData(ETipType.QUN, EGameType.None, "", "u2", "QQ")
        };
        Util.MoreGame();
        Host.Step();
        var p = UIManager.Instance.GetPanel<AdsPanel>("AdsPanel");
        Assert.True(p.IsShow());
        // Steps right, at most three times, until the current entry shows the QUN label, so every
        // row starts on the third entry whatever entry the panel opened on.
        for (int i = 0; i < 3 && p.freeButtonText.text != "加群"; i++) p.rightButton.onClick.Invoke();
        // From the third entry, ">" wraps to the first (APP_STORE), ">>" reaches the second
        // (OPEN_URL) and "><" returns to the third (QUN).
        foreach (char c in moves) (c == '>' ? p.rightButton : p.leftButton).onClick.Invoke();
        Assert.Equal("OpenURL " + url, Out(p.freePlayButton.onClick.Invoke).Trim());
    }

    /// <summary>
    /// On TapTap, isKb switches the item from the store page to the HYKB app; the GooglePlay row
    /// expects the store page with isKb set.
    /// </summary>
    [Theory]
    [InlineData(EChannelType.GooglePlay, true, "OpenURL " + Wonderful)]
    [InlineData(EChannelType.TapTap, false, "OpenURL https://www.taptap.com/app/182556")]
    [InlineData(EChannelType.TapTap, true, "Android com.x.App.OpenOnHYKB(119818)")]
    public void GameItemButton_StorePageByChannelOrStoreApp(EChannelType ch, bool kb, string expected)
    {
        Ui();
        var m = MainOn(ch);
        // The item is created under UIManager's transform and filled with Main's Wonderful data;
        // the following frame lets its startup run before the click.
        var item = UIManager.Instance.GetGameItem(UIManager.Instance.transform);
        item.isKb = kb;
        item.Init(m.GetSelviLinGameData(EGameType.Wonderful));
        Host.Step();
        Assert.Contains(expected, Out(item.btn.onClick.Invoke));
    }

    [Theory]
    [InlineData("en_US.UTF-8", "Hold right to reach the goal.")]
    [InlineData("zh_CN.UTF-8", "按住向右按钮走到终点。")]
    [InlineData("zh_TW.UTF-8", "按住向右按鈕走到終點。")]
    public void Localization_TableBySystemLanguage(string lang, string level1)
    {
        // Loaded in the order English, Chinese-S, Chinese-T and handed to Localization as its
        // languages array.
        var files = new[] { "English", "Chinese-S", "Chinese-T" }.Select(n => Resources.Load<TextAsset>("Languages/" + n)).ToArray();
        Lang(lang, () => Assert.Equal(level1, Make<Localization>(l => l.languages = files).GetString("level1")));
    }

    [Fact]
    public void Localization_MissingNewlineFormatAndUnknownLanguage()
    {
        // "\\n" stores a backslash and n, which GetString must turn into a real newline; "noline"
        // has no '=' and must not break parsing; f holds a composite format.
        var table = new TextAsset("a = x\\ny\r\nnoline\r\nf = {0}+{1}\r\n") { name = "English" };
        // LANG=C names none of the tables, yet the single English table still answers, and
        // SetLanguage with an unknown name keeps it.
        Lang("C", () =>
        {
            var l = Make<Localization>(x => x.languages = new[] { table });
            Assert.Equal("x\ny", l.GetString("a"));
            Assert.Null(l.GetString("missing"));
            Assert.Equal("1+2", l.GetFormatString("f", 1, 2));
            Assert.Null(l.GetFormatString("missing", 1));
            l.SetLanguage("Klingon");
            Assert.Equal("x\ny", l.GetString("a"));
        });
    }

    /// <summary>
    /// Loads the Launch scene and steps five frames so HYKBManager.Instance is the gate that scene
    /// built; callers then set its URLs before calling Init.
    /// </summary>
    static HYKBManager Gate()
    {
        Program.Register();
        Host.LoadScene("Launch");
        Host.Step(5);
        return HYKBManager.Instance;
    }

    /// <summary>
    /// Columns: server version, force flag, tip, sign key, expected tip (null means the gate stays
    /// hidden) and whether Cancel is shown; a wrong key or an unreachable server hides the gate
    /// like force "-1".
    /// </summary>
    [Theory]
    [InlineData("1.0.5", "1", "T", "YOUR_UPDATE_SIGN_KEY", "T", false)]
    [InlineData("1.0.5", "2", "", "YOUR_UPDATE_SIGN_KEY", "新版本内容已更新，请前往官方授权渠道好游快爆App下载更新！", true)]
    [InlineData("1.0.9", "-1", "T", "YOUR_UPDATE_SIGN_KEY", null, false)]
    [InlineData("1.0.1", "1", "T", "YOUR_UPDATE_SIGN_KEY", null, false)]
    [InlineData("1.0.5", "1", "T", "WRONG_KEY", null, false)]
    [InlineData("1.0.5", "1", "T", null, null, false)]
    public void VersionCheck_UpdatePanelOrGateHidden(string version, string force, string tip, string key, string shownTip, bool cancel)
    {
        var m = Gate();
        // A null key becomes "" for the server, which is then stopped before Init so the request
        // cannot connect.
        var s = new HykbServer(0, key ?? "", version, force, tip, new string[0]);
        s.Start();
        m.checkUpdateUrl = s.Url;
        if (key == null) s.Stop();
        // Overrides the LinuxPlayer value that World.Reset sets, before Init starts the request.
        Application.platform = RuntimePlatform.WindowsEditor;
        // The finally stops the server even when Init or stepping throws; in the null-key row Stop
        // runs a second time.
        try { m.Init(); Host.Step(3); } finally { s.Stop(); }
        var panel = m.kbUpdatePanel;
        // The video player is hidden in every row, whether or not the panel shows.
        Assert.False(m.videoPlayer.gameObject.activeSelf);
        Assert.Equal(shownTip != null, m.uiRoot.activeSelf);
        Assert.Equal(shownTip != null, panel.uiRoot.activeSelf);
        if (shownTip == null) return;
        Assert.Equal(shownTip, panel.tipText.text);
        Assert.Equal(cancel, panel.cancelBtn.gameObject.activeSelf);
        // The OK click opens the HYKB app under the gate's own package prefix rather than Id, and
        // the cancel click after it closes the gate even in rows where the Cancel button is
        // inactive.
        panel.okBtn.onClick.Invoke();
        Assert.Contains(Calls, c => c.StartsWith("com.selvilin.toilet.success.App.OpenOnHYKB("));
        panel.cancelBtn.onClick.Invoke();
        Assert.False(m.uiRoot.activeSelf);
    }

    [Fact]
    public void NoNetwork_HidesGateAtOnce()
    {
        var m = Gate();
        // Without a network, Init hides the gate at once, without any Host.Step.
        Application.internetReachability = NetworkReachability.NotReachable;
        m.Init();
        Assert.False(m.uiRoot.activeSelf);
        Assert.False(m.videoPlayer.gameObject.activeSelf);
    }

    [Fact]
    public void ReplyNotJson_HidesGate()
    {
        var m = Gate();
        // Binding port 0 obtains a free port, which is released at once so HttpListener, which
        // needs an explicit port in its prefix, can take it.
        var free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        using var page = new HttpListener();
        // One assignment both points the gate at the listener and registers the prefix, which
        // HttpListener requires to end in '/'.
        page.Prefixes.Add(m.checkUpdateUrl = "http://127.0.0.1:" + port + "/");
        page.Start();
        // Answers the single request with HTML instead of JSON; the gate must then hide.
        Task.Run(() => { var c = page.GetContext(); c.Response.OutputStream.Write("<html>502</html>"u8); c.Response.Close(); });
        Application.platform = RuntimePlatform.WindowsEditor;
        m.Init();
        Host.Step(3);
        Assert.False(m.uiRoot.activeSelf);
    }

    [Fact]
    public void GiftCode_SuccessCallbackOnceAndTipPerAnswer()
    {
        var m = Gate();
        // The server knows only one key, "K1".
        var s = new HykbServer(0, "k", "1", "-1", "", new[] { "K1" });
        s.Start();
        m.activityKeyUrl = s.Url;
        int n = 0;
        try
        {
            // " K1 " succeeds, so the key is trimmed; reusing K1 gives the used-key tip and the
            // unknown K2 the missing-key tip.
            foreach (var (key, tip) in new[] { (" K1 ", "兑换成功"), ("K1", "礼包码已被使用"), ("K2", "礼包码不存在") })
            {
                m.UseActivityKey(key, () => n++);
                Host.Step(2);
                Assert.Equal(tip, Tip);
            }
        }
        finally { s.Stop(); }
        // The success callback runs only for the first, successful redemption.
        Assert.Equal(1, n);
    }

    /// <summary>
    /// Brain has an id but no page or forum and ToiletSuccess has nothing, yet OpenOnHYKBApp still
    /// sends a bridge call with whatever id it gets.
    /// </summary>
    [Theory]
    [InlineData(EGameType.Wonderful, "119818", "https://m.3839.com/a/119818.htm", "https://bbs.3839.com/forum-14065.htm")]
    [InlineData(EGameType.SuperHero, "117848", "https://m.3839.com/a/117848.htm", "https://bbs.3839.com/forum-12635.htm")]
    [InlineData(EGameType.Brain, "112879", "", "")]
    [InlineData(EGameType.ToiletSuccess, "", "", "")]
    public void StoreHelpers_IdPageForumByGame_OpenOnHYKBApp(EGameType g, string id, string page, string forum)
    {
        // Main with identifier Id makes the bridge call carry the "com.x" prefix.
        Make<Main>(x => x.identifier = Id);
        var m = HYKBManager.Instance;
        Assert.Equal(id, m.GetHYKBGameId(g));
        Assert.Equal(page, m.GetHYKBGameUrl(g));
        Assert.Equal(forum, m.GetHYKBForumUrl(g));
        m.OpenOnHYKBApp(id);
        Assert.Contains("com.x.App.OpenOnHYKB(" + id + ")", Calls);
    }

    [Fact]
    public void HYKBFcm_DayListsAndSdkSetUp()
    {
        var f = Make<HYKBFcm>();
        Host.Step();
        f.CallFcm();
        // Keeps the text between '(' and the closing ')', so each ArrayList.new adds an empty item
        // that marks where a list starts: eleven holidays, then three workdays, 14 adds in all.
        var days = Calls.Where(c => c.StartsWith("java.util.ArrayList.new") || c.StartsWith("java.lang.String.new"))
            .Select(c => c.Substring(c.IndexOf('(') + 1).TrimEnd(')'));
        Assert.Equal(",2020-06-25,2020-06-26,2020-06-27,2020-10-01,2020-10-02,2020-10-03,2020-10-04,2020-10-05,2020-10-06,2020-10-07,2020-10-08"
            + ",,2020-06-28,2020-09-27,2020-10-10", string.Join(",", days));
        Assert.Equal(14, Calls.Count(c => c == "java.util.ArrayList.add(java.lang.String)"));
        // Builder chains are recorded as "previous.method", so these two lines prove the holiday
        // list is set after the contact and the workday list after the holidays.
        Assert.Contains("setContact.setHolidayList(java.util.ArrayList)", Calls);
        Assert.Contains("setHolidayList.setWorkdayList(java.util.ArrayList)", Calls);
        Assert.Contains("getInstance.initSDK(currentActivity, build, HYKBFcm+HykbFcmListenerProxy)", Calls);
    }

    [Theory]
    [InlineData(1000, null)]
    [InlineData(1001, "Toast: 青少年模式已关闭")]
    [InlineData(1002, "Toast: 青少年模式已开启")]
    [InlineData(1003, "Toast: 游戏未设置找回密码联系方式")]
    public void FcmListener_1000QuitsOthersToast(int code, string toast)
    {
        // The listener is a private nested type, created by reflection and called through
        // AndroidJavaProxy.Invoke with the Java method name and arguments.
        var p = (AndroidJavaProxy)Activator.CreateInstance(typeof(HYKBFcm).GetNestedType("HykbFcmListenerProxy", BindingFlags.NonPublic));
        string o = Out(() => p.Invoke("onFcm", new object[] { code, "m" }));
        // Host.Quit is true only for 1000, the one code that prints no toast.
        Assert.Equal(toast == null, Host.Quit);
        if (toast != null) Assert.Contains(toast, o);
    }

    /// <summary>
    /// The test flag selects which interstitial id the load uses.
    /// </summary>
    [Theory]
    [InlineData(false, "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID")]
    [InlineData(true, "ca-app-pub-3940256099942544/1033173712")]
    public void Admob_InterstitialLoadsWhenNotReadyShowsWhenReady(bool test, string id)
    {
        Sdk(s => { s.Admob = true; s.AdmobTest = test; });
        var ad = admob.Admob.Instance();
        // Shows any interstitial already loaded, so the first ShowInterstitial below starts from
        // not ready.
        if (ad.isInterstitialReady()) ad.showInterstitial();
        var ev = new List<string>();
        AdmobSDK.Instance.interEvent.AddListener((t, e) => ev.Add(e));
        // The first call returns false and starts a load; the second then shows, giving loaded,
        // opened, closed.
        Assert.Contains("[admob] loadInterstitial " + id, Out(() => Assert.False(AdmobSDK.Instance.ShowInterstitial())));
        Assert.True(AdmobSDK.Instance.ShowInterstitial());
        Assert.Equal(new[] { "onAdLoaded", "onAdOpened", "onAdClosed" }, ev);
    }

    [Fact]
    public void Admob_RewardVideo_FailsToPresentUntilLoadedThenRewards()
    {
        Sdk(s => s.Admob = true);
        var ad = admob.Admob.Instance();
        if (ad.isRewardedVideoReady()) ad.showRewardedVideo();
        var ev = new List<string>();
        AdmobSDK.Instance.ShowRewardVideo((t, e) => ev.Add(e));
        AdmobSDK.Instance.ShowRewardVideo((t, e) => ev.Add(e));
        // The first ShowRewardVideo loads but fails to present, and the second opens, rewards and
        // closes.
        Assert.Equal("onAdLoaded,onRewardedAdFailToPresent,onAdOpened,onRewarded,onAdClosed", string.Join(",", ev));
    }

    [Fact]
    public void UnityAds_ReadyAfterInit_ShowReportsResult()
    {
        Assert.Contains("[UnityAds] Initialize YOUR_UNITY_ADS_ANDROID_GAME_ID", Out(() => Sdk(s => s.UnityAds = true)));
        Assert.True(UnityAdsSDK.Instance.AdsIsReady());
        ShowResult? r = null;
        // r gets Finished, the default Advertisement.result restored by Dispose.
        Assert.Contains("Show rewardedVideo", Out(() => UnityAdsSDK.Instance.ShowUnityAds(x => r = x)));
        Assert.Equal(ShowResult.Finished, r);
    }

    [Fact]
    public void Gad_CallsGoThroughTheBridge()
    {
        Sdk(s => s.Gad = true);
        GadSDK.Instance.LoadRewardVideoAD();
        GadSDK.Instance.ShowBanner2();
        // The init call carries every id in this order.
        Assert.Contains("com.gdt.ads.GDTAds.InitGDT(YOUR_GAD_APP_ID, YOUR_GAD_BANNER_POS_ID, YOUR_GAD_BANNER_POS_ID_V2, YOUR_GAD_INTERTERISTAL_POS_ID, "
            + "YOUR_GAD_INTERTERISTAL_POS_ID_V2, YOUR_GAD_REWARD_VIDEO_POS_ID, YOUR_GAD_SPLASH_POS_ID, YOUR_GAD_NATIVE_EXPRESS_POS_ID)", Calls);
        Assert.Contains("com.gdt.ads.GDTAds.LoadRewardVideoAd()", Calls);
        Assert.Contains("com.gdt.ads.UnifiedBanner.RefreshBanner()", Calls);
    }

    [Fact]
    public void GadGDT2Unity_ParsesTypeAndState()
    {
        Sdk(s => s.Gad = true);
        var gad = GadSDK.Instance;
        var ev = new List<string>();
        var cb = new List<EGadState>();
        gad.gadEvent.AddListener((t, s) => ev.Add(t + ":" + s));
        gad.LoadRewardVideoAD(cb.Add);
        // The interstitial callback is a private field, so it is set through reflection to cb.Add.
        typeof(GadSDK).GetField("InterstitialADCallBack", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(gad, (Action<EGadState>)cb.Add);
        foreach (var p in new[] { "InterstitialADListener#onADClosed", "InterstitialADListener#onADClosed", "RewardVideoADListener#bogus", "RewardVideoADListener", "BannerADListener#onADExposure" })
            gad.GDT2Unity(p);
        // Text before '#' picks the type and after it the state: an unknown state gives NoAD, an
        // input with no '#' raises no event, so five inputs give four events.
        Assert.Equal("Interstitial:ADClosed,Interstitial:ADClosed,RewardVideo:NoAD,Banner:ADExposure", string.Join(",", ev));
        // The interstitial callback fires for the first ADClosed only and the reward callback once
        // with NoAD, so each callback is used once.
        Assert.Equal(new[] { EGadState.ADClosed, EGadState.NoAD }, cb);
    }

    [Fact]
    public void YMSDK_PreloadsAfterInit_RewardSceneOnlyReachesCallback()
    {
        string o = Out(() => { Make<YMSDK>(); Host.Step(); });
        // Initialization, banner setup and preload must print in this order.
        Assert.Matches("Initialize YOUR_YM_APP_ID[\\s\\S]*SetBannerConfig YOUR_YM_BANNER_ID[\\s\\S]*PreloadAd", o);
        var y = YMSDK.Instance;
        var got = new List<YMADState>();
        Assert.True(y.IsVideoAdReady());
        y.ShowVedio(got.Add);
        Assert.True(y.ShowIadVedio());
        // After both show calls the callback has seen Success, then Close.
        Assert.Equal(new[] { YMADState.Success, YMADState.Close }, got);
    }

    [Theory]
    [InlineData(RuntimePlatform.WindowsEditor, 1)]
    [InlineData(RuntimePlatform.OSXEditor, 1)]
    [InlineData(RuntimePlatform.Android, 8)]
    public void Umeng_ReportsOnlyOnPlayer_EventsAlways(RuntimePlatform platform, int lines)
    {
        // Set before Make so the component sees this platform at startup.
        Application.platform = platform;
        string o = Out(() =>
        {
            var u = Make<UmengSDK>();
            Host.Step();
            u.StartLevel("1"); u.FinishLevel("1"); u.FailLevel("1"); u.PageBegin("p"); u.PageEnd("p"); u.PlayerLevel(2); u.Event("e");
        });
        // On the editors the only "[Umeng" line is the Event one; on Android there are eight, one
        // more than the seven calls.
        Assert.Equal(lines, o.Split('\n').Count(l => l.StartsWith("[Umeng")));
        Assert.Contains("[Umeng] Event e", o);
    }

    [Fact]
    public void LifeCycle_ForwardsPauseResumeQuit()
    {
        var c = Make<UmengAndroidLifeCycleCallBack>();
        // Pause true must give onPause, pause false onResume and Application.Quit onKillProcess,
        // in that order.
        string o = Out(() => { c.SendMessage("OnApplicationPause", true); c.SendMessage("OnApplicationPause", false); Application.Quit(); });
        Assert.Matches("onPause[\\s\\S]*onResume[\\s\\S]*onKillProcess", o);
    }

    [Fact]
    public void Share_ScreenshotSendIntentAndAppShare()
    {
        var s = Make<NativeShare>();
        // The screenshot file appears in the working folder as soon as the component is made,
        // while ScreenShotPath reports it under persistentDataPath.
        Assert.True(File.Exists("新年祝福.png"));
        Assert.Equal(Application.persistentDataPath + "/新年祝福.png", s.ScreenShotPath());
        s.ShareScreenshotWithText("hi");
        // Calls are joined with '|' and matched in order: intent, file Uri, stream extra, image
        // type, text extra, chooser, then startActivity.
        Assert.Matches(@"Intent\.ACTION_SEND\(\)\|android\.content\.Intent\.setAction.*android\.net\.Uri\.parse\(file://" + Regex.Escape(s.ScreenShotPath())
            + @"\).*EXTRA_STREAM.*putExtra\(.*, parse\).*setType\(image/png\).*EXTRA_TEXT.*putExtra\(.*, hi\)"
            + @".*createChooser\(android\.content\.Intent, \)\|currentActivity\.startActivity\(createChooser\)", string.Join("|", Calls));
        Make<Main>(m => m.identifier = Id).AndroidNativeShare("t");
        Assert.Contains("com.x.App.Share(t)", Calls);
    }

    [Fact]
    public void LogoThenSplashVideo_LoadNextScenes()
    {
        Host.RegisterScene("A", () => { var l = new GameObject("Logo").AddComponent<LogoPanel>(); l.logoDurTime = 1; l.NextScene = "B"; });
        Host.RegisterScene("B", () => { var v = new GameObject("Splash").AddComponent<SplashVideo>(); v.videoUrl = "v.mp4"; v.mainScene = "C"; });
        Host.RegisterScene("C", () => new GameObject("InC"));
        Host.LoadScene("A");
        // The logo lasts one second, so at 0.9 s the splash scene is not loaded yet; the next 0.2
        // s must play the movie and reach scene C.
        Host.RunFor(0.9f);
        Assert.Null(GameObject.Find("Splash"));
        Assert.Contains("PlayFullScreenMovie v.mp4", Out(() => Host.RunFor(0.2f)));
        Assert.NotNull(GameObject.Find("InC"));
    }
}
