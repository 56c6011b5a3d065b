/*
 * Persistent singleton that sets the frame rate and screen sleep, works out the sales channel, and
 * builds the list of SelviLinGameData entries used for game recommendations. Awake resolves
 * channelType through GetChannel. Start then builds the list, and its last three entries depend on
 * that channel. The list feeds the random recommendation, lookups by EGameType, and
 * OpenGameOnMarket, which picks a store URL field based on channelType. On Android, the channel
 * query and native sharing both go through a Java class whose name is identifier followed by .App.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Main: Singleton<Main>
{
    /// <summary>
    /// The game this build runs as; GetRandomSelviLinGameData skips it and GetCurSelviLinGameData
    /// looks it up.
    /// </summary>
    public EGameType gameType = EGameType.None;
    /// <summary>
    /// Set in the Inspector for non-Android platforms; on Android it is overwritten from the native
    /// channel string.
    /// </summary>
    public EChannelType channelType = EChannelType.None;
    public string showVersion;          //游戏显示的版本号
    /// <summary>
    /// Keeps showVersion as it was before GetChannel appends the channel suffix.
    /// </summary>
    public string startShowVersion;     //游戏开始显示的版本号
    /// <summary>
    /// Prefix used to build the Java class name for native calls: identifier followed by .App.
    /// </summary>
    public string identifier;
    public List<SelviLinGameData> selvilinGameDataList = new List<SelviLinGameData>();
    public int curVersion;

    const int m_targetFrameRate = 30;

    /// <summary>
    /// Launch count that SetEnterGameNumber loads and stores; it stays 0 until that method runs.
    /// </summary>
    private int enterGameNumber = 0;
    public int EnterGameNumber { get
        {
            return enterGameNumber;
        }
    }


    /// <summary>
    /// Cache filled by GetCurSelviLinGameData.
    /// </summary>
    public SelviLinGameData curGameData;

    void Awake()
    {
        Application.targetFrameRate = m_targetFrameRate;

        startShowVersion = showVersion;

        // Runs in Awake so channelType is final before Start calls InitHKGameData, which adds
        // three entries only for GooglePlay.
        GetChannel();

        // Keeps this object, and the data it holds, across scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        // Keeps the screen on while the game runs; OnApplicationQuit restores the system setting.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        InitHKGameData();


        Debug.Log("当前游戏：" + gameType + " 当前渠道：" + channelType);
    }

    private void OnApplicationQuit()
    {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    public void SetCurGameType(EGameType _gameType)
    {
        gameType = _gameType;
    }

    /// <summary>
    /// 设置进入游戏次数
    /// </summary>
    private void SetEnterGameNumber()
    {
        // Read with default 0, incremented, and written back, so on the first launch the stored
        // count goes from absent to 1.
        enterGameNumber = PlayerPrefs.GetInt(UConst.EnterGameNumber, 0);
        enterGameNumber++;
        PlayerPrefs.SetInt(UConst.EnterGameNumber, enterGameNumber);
    }

    //创建Hkey游戏结构
    private SelviLinGameData CreateSelvilinGameData(string nameCN, string introduceCN, string nameEN, string introduceEN,
        string appleId, string androidUrl, string tapUrl, string coolApkUrl, string kbUrl,
        string iconFileName,EGameType gameType)
    {
        SelviLinGameData data = new SelviLinGameData();
        data.gameType = gameType;
        // Any of the three Chinese language values selects the CN name and introduction; every
        // other language gets the EN text.
        if (Application.systemLanguage == SystemLanguage.Chinese ||
            Application.systemLanguage == SystemLanguage.ChineseSimplified ||
            Application.systemLanguage == SystemLanguage.ChineseTraditional
            )
        {
            data.name = nameCN;
            data.introduce = introduceCN;
        }
        else
        {
            data.name = nameEN;
            data.introduce = introduceEN;
        }
        // tapUrl, coolApkUrl and kbUrl are stored in android_TAP_URL, android_COOL_URL and
        // android_3839_URL, which OpenGameOnMarket chooses between by channel.
        data.appleId = appleId;
        data.androidUrl = androidUrl;
        data.android_TAP_URL = tapUrl;
        data.android_COOL_URL = coolApkUrl;
        data.android_3839_URL = kbUrl;
        data.iconName = iconFileName;
        // imagePath starts empty, while iconName carries the icon file name.
        data.imagePath = "";
        return data;
    }

    private void InitHKGameData()
    {
        // Clearing first means a second call rebuilds the list instead of appending copies.
        selvilinGameDataList.Clear();

        // Nine entries are added for every channel, in this order, and that order fixes the
        // indexes the random pick draws from.
        selvilinGameDataList.Add(CreateSelvilinGameData("妙啊", 
            "妙啊星人！想要三连？凭本事去拿！",
            "Wonderful", 
            "Horizontal adventure game", 
            "APPLE_APP_ID_WONDERFUL",
            "https://play.google.com/store/apps/details?id=com.selvilin.wonderful",
            "https://www.taptap.com/app/182556", "https://www.coolapk.com/game/com.selvilin.wonderful",
            "https://www.3839.com/a/119818.htm",
            "妙啊", EGameType.Wonderful));
        

        selvilinGameDataList.Add(CreateSelvilinGameData("我要坐公交",
            "目标：成功的到车站。无论你如何排除万难、历经险阻，总之你就去坐公交。",
            "Bus Success",
            "Your object is to catch the bus",
             "APPLE_APP_ID_BUS_SUCCESS",
             "https://play.google.com/store/apps/details?id=com.selvilin.bus.success",
             "https://www.taptap.com/app/176781", "https://www.coolapk.com/game/246142",
             "https://www.3839.com/a/117183.htm",
             "我要坐公交", EGameType.BusSuccess));


        selvilinGameDataList.Add(CreateSelvilinGameData("游戏人生-我的超级英雄",
            "这是一个关于父亲和孩子的故事",
            "GameOfLife-MySuperHero",
            "This is a story about fathers and children",
             "APPLE_APP_ID_SUPER_HERO",
             "https://play.google.com/store/apps/details?id=com.selvilin.superhero",
             "https://www.taptap.com/app/177901", "https://www.coolapk.com/game/248195",
             "https://www.3839.com/a/117848.htm",
             "超级英雄", EGameType.SuperHero));


        selvilinGameDataList.Add(CreateSelvilinGameData("鹊桥相会",
            "牛郎织女七夕鹊桥相会后传，剪纸风的美术风格益智游戏",
            "Magpie bridge meet",
            "The story of the cowherd and weaver girl",
             "APPLE_APP_ID_COWHERD",
             "https://play.google.com/store/apps/details?id=com.selvilin.cowherd",
             "https://www.taptap.com/app/172377", "https://www.coolapk.com/game/239510",
             "https://www.3839.com/a/115285.htm",
             "鹊桥相会", EGameType.Cowherd));

        selvilinGameDataList.Add(CreateSelvilinGameData("一分钟反应挑战",
            "考验反应能力的知识问答游戏,3秒钟选择出正确的答案！",
            "One minute response challenge",
            "Knowledge quiz that tests reaction ability",
             "APPLE_APP_ID_TEMPO",
             "https://play.google.com/store/apps/details?id=com.selvilin.tempo",
             "https://www.taptap.com/app/173706", "https://www.coolapk.com/game/240546",
              "https://www.3839.com/a/115817.htm",
             "反应挑战", EGameType.Tempo));

        selvilinGameDataList.Add(CreateSelvilinGameData("气球英雄",
            "气球英雄大冒险！",
            "Balloon Hero",
            "Balloon Hero",
             "APPLE_APP_ID_BALLOON_HERO",
             "https://play.google.com/store/apps/details?id=com.selvilin.ballonhero",
             "https://www.taptap.com/app/177616", "https://www.coolapk.com/game/com.selvilin.ballonhero",
              "https://www.3839.com/a/117544.htm",
             "气球英雄", EGameType.BalloonHero));

        selvilinGameDataList.Add(CreateSelvilinGameData("孤山远征",
            "低多边形对战游戏,孤山远征,征讨恶龙！",
            "War of Hill",
            "War of Hill:LowPolygon art!",
             "APPLE_APP_ID_WAR_OF_HILL",
             "https://play.google.com/store/apps/details?id=com.selvilin.safari",
             "https://www.taptap.com/app/63799", "https://www.coolapk.com/game/com.selvilin.safari",
             "https://www.3839.com/a/99476.htm",
             "孤山远征", EGameType.WarOfHill));


        selvilinGameDataList.Add(CreateSelvilinGameData("魔塔冒险者",
            "耐玩的文字冒险生存游戏",
            "Tower Adventure",
            "Tower Adventure",
             "APPLE_APP_ID_TEXT_ADVENTURE",
             "https://play.google.com/store/apps/details?id=com.selvilin.textadventure",
             "https://www.taptap.com/app/154152", "https://www.coolapk.com/game/com.selvilin.textadventure",
             "https://www.3839.com/a/107864.htm",
             "魔塔冒险者", EGameType.TextAdventure));


        selvilinGameDataList.Add(CreateSelvilinGameData("1分钟大脑挑战",
            "记忆、逻辑、反应力、数学运算等等，等你来挑战！",
            "Brain Builder",
            "Memory, logic, reactivity, math, etc,Wait for you to challenge!",
             "APPLE_APP_ID_BRAIN",
             "https://play.google.com/store/apps/details?id=com.selvilin.brain",
             "https://www.taptap.com/app/165906", "https://www.coolapk.com/game/com.selvilin.brain",
             "https://www.3839.com/a/112879.htm",
             "一分钟大脑挑战", EGameType.Brain));

        // channelType must already be resolved here, which Awake's GetChannel call ensures; other
        // channels get only the nine shared entries.
        if (channelType==EChannelType.GooglePlay)
        {
            selvilinGameDataList.Add(CreateSelvilinGameData("猫叫神器",
            "专为养猫人士量身定制的一款APP,模拟猫叫声,猫咪玩具,猫咪恶作剧等等",
            "Meow~",
            "Suitable for cat owners.A good companion for a cat.",
             "APPLE_APP_ID_MEOW",
             "https://play.google.com/store/apps/details?id=com.selvilin.meow",
            "http://gdown.baidu.com/data/wisegame/05c124a5ed807f53/maojiaoshenqi_1.apk",
             "https://www.coolapk.com/apk/24901",
             "http://gdown.baidu.com/data/wisegame/05c124a5ed807f53/maojiaoshenqi_1.apk",
             "猫叫神器", EGameType.Meow));


            selvilinGameDataList.Add(CreateSelvilinGameData("小贱出宫",
            "魔性小贱要出宫",
            "Toilet Success",
            "Toilet Success - Spoof Game",
             "APPLE_APP_ID_TOILET_SUCCESS",
             "https://play.google.com/store/apps/details?id=com.selvilin.toilet.success",
             "https://www.taptap.com/app/120318", "https://www.coolapk.com/game/com.selvilin.toilet.success",
             "https://www.3839.com/a/98761.htm",
             "小贱出宫", EGameType.ToiletSuccess));


            selvilinGameDataList.Add(CreateSelvilinGameData("小贱出宫2",
            "魔性小贱要出宫",
            "Toilet Success 2",
            "Toilet Success 2 - Spoof Game",
             "APPLE_APP_ID_TOILET_SUCCESS_2",
             "https://play.google.com/store/apps/details?id=com.selvilin.toilet.success2",
             "https://www.taptap.com/app/169918", "https://www.coolapk.com/game/com.selvilin.toilet.success2",
             "https://www.3839.com/a/114378.htm",
             "小贱出宫2", EGameType.ToiletSuccess2));

        }

    }
    //随机获取一款游戏 ，主界面上特有游戏推荐
    public SelviLinGameData GetRandomSelviLinGameData()
    {

        SelviLinGameData data = null;
        int count= selvilinGameDataList.Count;
        // Random.Range with int bounds excludes the upper bound, so the index runs from 0 to count
        // - 1. The list must not be empty.
        int index = UnityEngine.Random.Range(0, count);
        data= selvilinGameDataList[index];

        // If the pick is the running game, the method retries recursively, so the list needs at
        // least one entry of another EGameType. With nine entries and one match, each try repeats
        // with a 1 in 9 chance.
        if(data.gameType== gameType)
        {
            data = GetRandomSelviLinGameData();
        }

        return data;

    }

    public SelviLinGameData GetSelviLinGameData(EGameType _gameType)
    {
        SelviLinGameData data = null;
        // Linear search that returns the first entry whose gameType matches, or null when none
        // does.
        for(int i = 0,length= selvilinGameDataList.Count; i < length; i++)
        {
            if(selvilinGameDataList[i].gameType == _gameType)
            {
                data= selvilinGameDataList[i];
                break;
            }
        }

        return data;
    }
    public SelviLinGameData GetCurSelviLinGameData()
    {
        // Also stores the result in curGameData, which becomes null if gameType has no entry, as
        // with EGameType.None.
        curGameData = GetSelviLinGameData(gameType);
        return curGameData;
    }

    //打开当前游戏在市场上
    public void OpenCurGameOnMarket(bool isKB=false)
    {
        OpenGameOnMarket(GetCurSelviLinGameData(), isKB);
    }
    //打开游戏在市场上
    public void OpenGameOnMarket(SelviLinGameData data, bool isKB=false)
    {
        // A null entry, such as the one GetCurSelviLinGameData returns for an unlisted gameType,
        // logs an error and opens nothing.
        if (data == null)
        {
            Debug.LogError("data is null");
            return;
        }

        // isKB only matters off GooglePlay, where it opens android_3839_URL whatever the channel.
        // On GooglePlay it is ignored and androidUrl opens.
        if (isKB&&channelType!=EChannelType.GooglePlay)
        {
            Application.OpenURL(data.android_3839_URL);
            return;
        }

        if (channelType==EChannelType.GooglePlay)
        {
            Application.OpenURL(data.androidUrl);
        }
        else if (channelType==EChannelType.TapTap)
        {
            Application.OpenURL(data.android_TAP_URL);
        }
        else if (channelType==EChannelType.CoolApk)
        {
            Application.OpenURL(data.android_COOL_URL);
        }
        else if (channelType==EChannelType.HYKB)
        {
            Application.OpenURL(data.android_3839_URL);
        }
        else if(channelType==EChannelType.WDJ)
        {
            // WDJ and any unmatched channel, including None, open the android_TAP_URL link.
            Application.OpenURL(data.android_TAP_URL);
        }
        else
        {
            Application.OpenURL(data.android_TAP_URL);
        }
              
    }

    /// <summary>
    /// 安卓分享方式
    /// </summary>
    public void AndroidNativeShare(string shareText)
    {
        // Works only where the Android Java bridge exists; the class name is built from identifier
        // on each call.
        AndroidJavaClass jc = new AndroidJavaClass(string.Format("{0}.App", identifier));
        jc.CallStatic("Share",shareText);
    }

    /// <summary>
    /// 获取市场渠道
    /// </summary>
    private string GetChannel()
    {
        // Off Android, the Inspector's channelType is kept and its name is appended to showVersion
        // with no separator, for example TapTap for EChannelType.TapTap.
        if (Application.platform != RuntimePlatform.Android)
        {
            // Reads channelType through Main.Instance rather than through this.
            showVersion += Main.Instance.channelType.ToString();
            return string.Empty;
        }
           

        string appChannn = string.Empty;
        AndroidJavaClass jc = new AndroidJavaClass(string.Format("{0}.App", identifier));
        // The native static GetChannel method supplies the channel string.
        appChannn = jc.CallStatic<string>("GetChannel");
      
        Debug.Log("cur channel " + appChannn);
        // On Android the suffix is separated by an underscore, for example _HYKB for the HYKB
        // channel.
        showVersion = showVersion + "_" + appChannn;

        // Matching is exact and case-sensitive; any other string maps to EChannelType.None.
        switch (appChannn)
        {
            case "TapTap":
                channelType = EChannelType.TapTap;
                break;
            case "HYKB":
                channelType = EChannelType.HYKB;
                break;
            case "CoolApk":
                channelType = EChannelType.CoolApk;
                break;
            case "GooglePlay":
                channelType = EChannelType.GooglePlay;
                break;
            case "WDJ":
                channelType = EChannelType.WDJ;
                break;
            default:
                channelType = EChannelType.None;
                break;
        }

        return appChannn;
    }
}
