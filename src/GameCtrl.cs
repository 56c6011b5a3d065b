/*
 * Central singleton controller for the game's progress, levels, panels and ads. Start loads the
 * LevelDataTime asset and calls Init, which builds the level and shop tables and reads the saved
 * max level and tip count from PlayerPrefs. LoadLevel swaps in a level prefab and resets the
 * player unit, and the panel methods toggle panels and set gameState, which PlayPanel's timer
 * reads. When the timer ends or the level is cleared, GameOver records the result and invokes
 * ShowResultPanel after a delay, and that method may show an interstitial. Reward videos try the
 * Gad SDK first and fall back to Unity Ads.
 */
using System.Collections.Generic;
using UnityEngine;
using PridaRio;
using UnityEngine.Advertisements;

/// <summary>
/// Awake assigns Singleton&lt;GameCtrl&gt;.Instance, which other scripts use to reach this object.
/// </summary>
public class GameCtrl : Singleton<GameCtrl>
{
    public delegate void LoadLevelCallBack();
    public delegate void RewardVideoCallBack();

    /// <summary>
    /// PlayerPrefs key for the highest unlocked level id.
    /// </summary>
    private const string KEY_CUR_GAME_LEVEL = "CurGameLevel";
    /// <summary>
    /// Format pattern for per-level star keys, e.g. level 7 gives "LEVEL_STAR_7".
    /// </summary>
    private const string KEY_LEVEL_STAR = "LEVEL_STAR_{0}";

    private const string KEY_TIP_COUNT = "GAME_TIP_COUNT";

    /// <summary>
    /// Tip count used when no tip count has been saved yet.
    /// </summary>
    private const int DEFAUT_TIP_COUNT = 0;

    // 通关动画播放时间
    private float resultAnimationTime = 1f;

    /// <summary>
    /// Set to Game only by ShowPlayPanel and ResetCurLevel; PlayPanel stops its timer on any other
    /// state.
    /// </summary>
    public EGameState gameState = EGameState.Menu;

    public GameLevel curGameLevel;
    /// <summary>
    /// LevelItem compares each level id against this to decide whether its button is unlocked.
    /// </summary>
    private int curMaxLevelId;
    public int CurMaxLevelId { get { return curMaxLevelId; } }

    public GameObject uiBG;
    public UIAnimation uiAnimation;
    public Transform maTong;

    private int curLevelId;
    public int CurLevelId { get { return curLevelId; } }

    private int tipCount;
    public int TipCount { get { return tipCount; } }

    /// <summary>
    /// Cleared on every LoadLevel, set by GameOver and passed to the result panel.
    /// </summary>
    private bool gameResult;
    public bool GameResult { get { return gameResult; } }

    public UnitMovement curUnit;
    public UnitAnimation curUnitAnimation;

    /// <summary>
    /// Entry order here is the order LevelPanel uses for its buttons.
    /// </summary>
    private List<LevelData> levelDatas = new List<LevelData>();
    public List<LevelData> LevelDatas { get { return levelDatas; } }

    private List<ShopData> shopDatas = new List<ShopData>();
    public List<ShopData> ShopDatas { get { return shopDatas; } }

    /// <summary>
    /// 面板显示
    /// </summary>
    public StartPanel startPanel;
    public LevelPanel levelPanel;
    public PlayPanel playPanel;
    public ResultPanel resultPanel;
    public ShopPanel shopPanel;
    public InfoPanel infoPanel;
    public TipPanel tipPanel;
    public JoinUsPanel joinUsPanel;

    /// <summary>
    /// Receives each cleared level's time in GameOver.
    /// </summary>
    private LevelDataTime levelDataTime;
    /// <summary>
    /// Number of results to count down before another interstitial may show; starts at 0.
    /// </summary>
    private int adShowCountDown = 0;
    /// <summary>
    /// Kept in a field so the asynchronous ad callbacks can invoke it later.
    /// </summary>
    private RewardVideoCallBack rewardVideoCallBack;

    #region Override
    // Use this for initialization
    void Start()
    {
        levelDataTime = Resources.Load<LevelDataTime>("New Level Data Time");
        gameState = EGameState.Menu;
        Init();
    }

    void Awake()
    {
        Singleton<GameCtrl>.Instance = this;
    }
    #endregion

    /// <summary>
    /// Builds the static tables first, then reads the saved progress values.
    /// </summary>
    private void Init()
    {
        Singleton<SoundManager>.Instance.PlayMusic("bgm1", true, 0.3f);
        InitLevelDatas();
        InitShopDatas();
        InitMaxLevel();
        InitTipCount();
    }

    private void InitShopDatas()
    {
        shopDatas.Clear();
        // The shop holds one entry: id 1, price 0, count 1, empty product ID.
        shopDatas.Add(GetShopData(1, 0, 1, ""));
    }

    private ShopData GetShopData(int id, int price, int count, string productID)
    {
        ShopData data = new ShopData();
        data.id = id;
        data.price = price;
        data.count = count;
        data.productID = productID;

        return data;
    }


    /// <summary>
    /// Builds 29 levels with ids 1 to 29; time is the limit PlayPanel counts down, and tip is the
    /// localized string under key "level" plus the id.
    /// </summary>
    private void InitLevelDatas()
    {
        levelDatas.Clear();

        levelDatas.Add(GetLevelData(1, 10, Singleton<Localization>.Instance.GetString("level1")));
        levelDatas.Add(GetLevelData(2, 10, Singleton<Localization>.Instance.GetString("level2")));
        levelDatas.Add(GetLevelData(3, 10, Singleton<Localization>.Instance.GetString("level3")));

        levelDatas.Add(GetLevelData(4, 11, Singleton<Localization>.Instance.GetString("level4")));
        levelDatas.Add(GetLevelData(5, 11, Singleton<Localization>.Instance.GetString("level5")));

        levelDatas.Add(GetLevelData(6, 15, Singleton<Localization>.Instance.GetString("level6")));
        levelDatas.Add(GetLevelData(7, 15, Singleton<Localization>.Instance.GetString("level7")));
        levelDatas.Add(GetLevelData(8, 15, Singleton<Localization>.Instance.GetString("level8")));
        levelDatas.Add(GetLevelData(9, 15, Singleton<Localization>.Instance.GetString("level9")));

        levelDatas.Add(GetLevelData(10, 18, Singleton<Localization>.Instance.GetString("level10")));
        levelDatas.Add(GetLevelData(11, 21, Singleton<Localization>.Instance.GetString("level11")));
        levelDatas.Add(GetLevelData(12, 22, Singleton<Localization>.Instance.GetString("level12")));
        levelDatas.Add(GetLevelData(13, 18, Singleton<Localization>.Instance.GetString("level13")));
        levelDatas.Add(GetLevelData(14, 23, Singleton<Localization>.Instance.GetString("level14")));
        levelDatas.Add(GetLevelData(15, 13, Singleton<Localization>.Instance.GetString("level15")));
        levelDatas.Add(GetLevelData(16, 23, Singleton<Localization>.Instance.GetString("level16")));
        levelDatas.Add(GetLevelData(17, 18, Singleton<Localization>.Instance.GetString("level17")));
        levelDatas.Add(GetLevelData(18, 13, Singleton<Localization>.Instance.GetString("level18")));
        levelDatas.Add(GetLevelData(19, 13, Singleton<Localization>.Instance.GetString("level19")));
        levelDatas.Add(GetLevelData(20, 18, Singleton<Localization>.Instance.GetString("level20")));
        levelDatas.Add(GetLevelData(21, 25, Singleton<Localization>.Instance.GetString("level21")));

        levelDatas.Add(GetLevelData(22, 25, Singleton<Localization>.Instance.GetString("level22")));
        levelDatas.Add(GetLevelData(23, 33, Singleton<Localization>.Instance.GetString("level23")));
        levelDatas.Add(GetLevelData(24, 28, Singleton<Localization>.Instance.GetString("level24")));
        levelDatas.Add(GetLevelData(25, 15, Singleton<Localization>.Instance.GetString("level25")));
        levelDatas.Add(GetLevelData(26, 50, Singleton<Localization>.Instance.GetString("level26")));
        levelDatas.Add(GetLevelData(27, 18, Singleton<Localization>.Instance.GetString("level27")));
        levelDatas.Add(GetLevelData(28, 50, Singleton<Localization>.Instance.GetString("level28")));

        levelDatas.Add(GetLevelData(29, 18, Singleton<Localization>.Instance.GetString("level29")));
    }

    private LevelData GetLevelData(int id, float time, string tip)
    {
        LevelData levelData = new LevelData();
        levelData.id = id;
        levelData.time = time;
        levelData.tip = tip;

        return levelData;
    }

    /// <summary>
    /// 获取关卡数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public LevelData GetLevelData(int id)
    {
        // Linear scan by id; returns null when no level has that id.
        int count = levelDatas.Count;
        for (int i = 0; i != count; ++i)
        {
            if (levelDatas[i].id == id)
            {
                return levelDatas[i];
            }
        }
        return null;
    }
    // 获取关卡评级
    public int GetLevelStar(int levelId)
    {
        // A level with no saved rating reads as 0 stars.
        return PlayerPrefs.GetInt(string.Format(KEY_LEVEL_STAR, levelId), 0);
    }
    // 设置关卡评级
    public void SetLevelStar(int levelId, int star)
    {
        // Only a better rating is saved, e.g. stored 2 and new 1 leaves 2, while new 3 overwrites
        // it.
        int curStar = GetLevelStar(levelId);
        if (star > curStar)
        {
            PlayerPrefs.SetInt(string.Format(KEY_LEVEL_STAR, levelId), star);
        }
    }


    private void InitMaxLevel()
    {
        // Defaults to 1 so the first level is unlocked on a fresh save.
        curMaxLevelId = PlayerPrefs.GetInt(KEY_CUR_GAME_LEVEL, 1);
    }

    private void InitTipCount()
    {
        tipCount = PlayerPrefs.GetInt(KEY_TIP_COUNT, DEFAUT_TIP_COUNT);
    }

    public void UseTip()
    {
        // Saves the new count immediately, then broadcasts the event that PlayPanel uses to
        // refresh its tip counter.
        tipCount -= 1;
        PlayerPrefs.SetInt(KEY_TIP_COUNT, tipCount);
        EventManager.Instance.PushEvent(UConst.Event_Update_Tip_Count, null);
    }

    public void AddTipCount(int addCount)
    {
        tipCount += addCount;
        PlayerPrefs.SetInt(KEY_TIP_COUNT, tipCount);
        EventManager.Instance.PushEvent(UConst.Event_Update_Tip_Count, null);
    }

   
    /// <summary>
    /// 设置当前最大关卡
    /// </summary>
    /// <param name="levelId"></param>
    /// <param name="force">是否强制设置</param>
    public void SetMaxLevel(int levelId, bool force = false)
    {
        // Forced writes may lower the value; ResetGame uses this to go back to 1.
        if (force)
        {
            curMaxLevelId = levelId;
            PlayerPrefs.SetInt(KEY_CUR_GAME_LEVEL, curMaxLevelId);
            return;
        }

        // Without force the stored max only ever increases.
        if (levelId > curMaxLevelId)
        {
            curMaxLevelId = levelId;
            PlayerPrefs.SetInt(KEY_CUR_GAME_LEVEL, curMaxLevelId);
        }
    }

    /// <summary>
    /// 加载关卡
    /// </summary>
    /// <param name="levelId"></param>
    public void LoadLevel(int levelId, LoadLevelCallBack callBack)
    {
        // 重置Tip
        GameCtrl.Instance.tipPanel.isGetTip = false;

        // The previous result is cleared before the new level exists.
        gameResult = false;
        // 释放之前的
        ReleaseCurLevel();
        // 加载新
        GameObject levelPrefab = Resources.Load("Level/Level_" + levelId) as GameObject;
        // Position is set on the loaded prefab asset itself, so the instantiated copy starts at
        // the origin.
        levelPrefab.transform.localPosition = Vector3.zero;
        // The resource path is built from the id, e.g. level 5 loads "Level/Level_5".
        curGameLevel = GameObject.Instantiate(levelPrefab).GetComponent<GameLevel>();
        curGameLevel.gameObject.SetActive(true);

        // Re-enables the unit that ReleaseCurLevel disabled and places it at the level's start
        // point, which is Vector3.zero if the level has no posTsf.
        curUnit.gameObject.SetActive(true);
        curUnit.transform.localScale = Vector3.one;
        curUnit.transform.position = curGameLevel.GetStartPos();
        // The animation child sits 0.8 units above the unit's origin.
        curUnitAnimation.transform.localPosition = new Vector3(0, 0.8f, 0);
        curUnitAnimation.transform.localScale = Vector3.one;
        curUnit.CanControl = true;
        // Must be set before the callback runs, because PlayPanel.Show reads CurLevelId.
        curLevelId = levelId;

        // Replays pass null here, while LevelItem passes a callback that shows the play panel.
        if (callBack != null)
        {
            callBack();

            // Only in the Windows editor, a screenshot named after the level id is saved after the
            // callback runs.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                ScreenCapture.CaptureScreenshot(string.Format("Level_{0}.png", GameCtrl.Instance.CurLevelId));
            }
        }

        // An interstitial is preloaded on every level load so ShowResultPanel can show one.
        GameCtrl.Instance.LoadInterstitial();
    }
    /// <summary>
    /// 重置
    /// </summary>
    public void ResetCurLevel()
    {
        // 显示游戏面板
         GameCtrl.Instance.playPanel.Show();

        // 重新加载当前关卡
        LoadLevel(curLevelId, null);
        // 切换状态
        gameState = EGameState.Game;
    }

    /// <summary>
    /// 释放当前关卡
    /// </summary>
    public void ReleaseCurLevel()
    {
        // The unit is disabled and detached from its parent before the level object is destroyed,
        // so it is not destroyed along with the level.
        curUnit.gameObject.SetActive(false);
        // 解除父子关系
        curUnit.transform.parent = null;

        // Null on the first load, when no level has been loaded yet.
        if (curGameLevel != null)
        {
            curGameLevel.Release();
            GameObject.Destroy(curGameLevel.gameObject);
            curGameLevel = null;
        }
    }

    public void ShowStartPanel()
    {
        startPanel.Show();
        levelPanel.Hide();
        resultPanel.Hide();
        playPanel.Hide();

        gameState = EGameState.Menu;
    }

    /// <summary>
    /// Called through Invoke from GameOver, one resultAnimationTime after the level ends.
    /// </summary>
    public void ShowResultPanel()
    {
        resultPanel.ShowResult(gameResult);
        levelPanel.Hide();
        gameState = EGameState.Menu;

        // On levels above 2 an ad shows when the counter is below 1 and the counter is reset to 3.
        // Otherwise the counter decrements, e.g. 3→2→1→0, so every fourth result shows one.
        // Results on levels 1 and 2 also decrement it.
        if (curLevelId > 2 && adShowCountDown < 1)
        {
            GameCtrl.Instance.ShowInterstitial();
            adShowCountDown = 3;
        }
        else { adShowCountDown--; }
    }

    public void ShowLevelPanel()
    {
        startPanel.Hide();
        levelPanel.Show();
        resultPanel.Hide();
        playPanel.Hide();

        gameState = EGameState.Menu;
    }

    public void ShowPlayPanel()
    {
        startPanel.Hide();
        levelPanel.Hide();
        resultPanel.Hide();
        playPanel.Show();

        gameState = EGameState.Game;
    }

    public void ShowShopPanel()
    {
        shopPanel.Show();
    }

    public void ShowInfoPanel()
    {
        infoPanel.Show();
    }

    public void ShowTipPanel(string tip)
    {
        tipPanel.Show(tip);
    }


    /// <summary>
    /// The background object is toggled, its animation state set and maTong moved to the position
    /// each panel supplies.
    /// </summary>
    public void ShowUIBG(bool show, EUIAnimationState state, Vector3 maTongPos)
    {
        uiBG.gameObject.SetActive(show);
        uiAnimation.animationState = state;
        // 马桶
        maTong.transform.position = maTongPos;
    }

    /// <summary>
    /// 重置游戏、清空记录
    /// </summary>
    public void ResetGame()
    {
        // Forces the max level back to 1 and writes 0 stars for every level in the table; the tip
        // count is not changed.
        SetMaxLevel(1, true);
        int count = levelDatas.Count;
        for (int i = 0; i < count; ++i)
        {
            PlayerPrefs.SetInt(string.Format(KEY_LEVEL_STAR, levelDatas[i].id), 0);
        }
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    /// <param name="result"></param>
    public void GameOver(bool result)
    {
        // 结束计时: 通关动画期间时间不再流逝, 评级按通关时间
        gameState = EGameState.Menu;
        // gameState was switched to Menu just above, so PlayPanel's next timer tick cancels itself
        // and no time passes during the result animation.
        gameResult = result;
        if (gameResult)
        {
            // 设置关卡通关时间
            levelDataTime.AddScore(curLevelId, playPanel.CurTime);
            // A win stores the play panel's elapsed time for this level before the success
            // animation.
            curUnit.Success();
        }
        else
        {
            curUnit.Failed();
        }
        // 等通关动画播放完毕
        Invoke("ShowResultPanel", resultAnimationTime);
        
    }

    /// <summary>
    /// The callback is stored, then the Gad SDK is tried when enabled. VideoReward invokes the
    /// callback and clears it, VideoError falls back to Unity Ads, and any other state is ignored.
    /// Without Gad, Unity Ads is used directly.
    /// </summary>
    public void ShowRewardVideo(RewardVideoCallBack callback)
    {
        rewardVideoCallBack = callback;
        if (SDKManager.Instance.Gad)
        {
            GadSDK.Instance.LoadRewardVideoAD(delegate (EGadState stateAD)
            {
                if (stateAD == EGadState.VideoReward)
                {
                    rewardVideoCallBack();
                    rewardVideoCallBack = null;
                    return;
                }
                if (stateAD == EGadState.VideoError)
                {
                    ShowUnityVideoAds();
                }
            });
        }
        else
        {
            ShowUnityVideoAds();
        }
        
    }

    /// <summary>
    /// Nothing happens unless Unity Ads is enabled and an ad is ready. A finished ad grants the
    /// reward, while a skipped or failed ad shows the same two-second message tip.
    /// </summary>
    private void ShowUnityVideoAds()
    {
        if (SDKManager.Instance.UnityAds)
        {
            // 检查广告是否加载完成
            if (UnityAdsSDK.Instance.AdsIsReady())
            {
                // UnityAd
                UnityAdsSDK.Instance.ShowUnityAds(delegate (ShowResult showResult)
                {
                    if (showResult == ShowResult.Finished)
                    {
                        rewardVideoCallBack();
                    }
                    else if (showResult == ShowResult.Skipped)
                    {
                        // 跳过
                        Singleton<UIManager>.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName).ShowTip("广告播放失败", 2f);
                    }
                    else if (showResult == ShowResult.Failed)
                    {
                        Singleton<UIManager>.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName).ShowTip("广告播放失败", 2f);
                    }
                });
            }
        }
    }

    public void ShowBanner()
    {
    }
    /// <summary>
    /// AdMob takes priority and its result is returned; the Gad path always returns false.
    /// </summary>
    public bool ShowInterstitial()
    {
        if (SDKManager.Instance.Admob)
        {
            return AdmobSDK.Instance.ShowInterstitial();
        }
        else if (SDKManager.Instance.Gad)
        {
            GadSDK.Instance.ShowInterstitialADV2();
        }
        return false;
    }

    /// <summary>
    /// Uses the same SDK priority as ShowInterstitial, so the ad loaded is the one that will be
    /// shown.
    /// </summary>
    public void LoadInterstitial()
    {
        if (SDKManager.Instance.Admob)
        {
            AdmobSDK.Instance.LoadInterstitial();
        }
        else if (SDKManager.Instance.Gad)
        {
            GadSDK.Instance.LoadInterstitialADV2();
        }
    }
}
