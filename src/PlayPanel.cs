/*
 * In-level HUD that shows the level number, tip count and a shrinking time bar, and runs the level
 * countdown. Show resets the timer from the current level's time limit and starts a repeating
 * UpdateTimeBar. The timer stops when gameState leaves Game, pauses while the shop or tip panel is
 * open, and calls GameOver(false) when time runs out. GetStar turns the elapsed fraction of the
 * limit into a 1 to 3 star rating, and a registered event keeps the tip count text current.
 */
using UnityEngine;
using UnityEngine.UI;
using PridaRio;

public class PlayPanel : BasePanelUI
{
    // 音效开关状态图
    public Sprite spriteAudioOpen;
    public Sprite spriteAudioClose;

    /// <summary>
    /// 按钮
    /// </summary>
    public Button buttonMain;
    public Button buttonReplay;
    public Button buttonAudio;
    public Image buttonAudioImage;

    public Button buttonTip;
    /// <summary>
    /// 文本
    /// </summary>
    public Text tipCountText;
    public Text levelText;
    public Image timeBar;

    private float totalTime;
    /// <summary>
    /// Elapsed play time in seconds, advanced only by UpdateTimeBar.
    /// </summary>
    private float curTime;
    // 每隔0.05秒刷新一次进度条
    private float updateRate = 0.05f;

    private LevelData levelData;

    public float CurTime
    {
        get { return curTime; }
        set
        {
            curTime = value;
        }
    }
    #region Override
    public override void Init()
    {
        base.Init();

        rootRect.gameObject.SetActive(false);

        // Paired with the UnRegister in OnRealse.
        Singleton<EventManager>.Instance.Register(UConst.Event_Update_Tip_Count, UpdateTipCountEvent);
    }
    #endregion

    public override void BtnEvent()
    {
        base.BtnEvent();

        buttonMain.onClick.AddListener(delegate
        {
            Singleton<SoundManager>.Instance.PlayAudio("button", false, 1f);
            GameCtrl.Instance.ShowStartPanel();

            // Returning to the menu only hides the level and unit; the next LoadLevel releases
            // them.
            GameCtrl.Instance.curGameLevel.gameObject.SetActive(false);
            GameCtrl.Instance.curUnit.gameObject.SetActive(false);
        });

        buttonReplay.onClick.AddListener(delegate
        {
            Singleton<SoundManager>.Instance.PlayAudio("button", false, 1f);
            GameCtrl.Instance.ResetCurLevel();
        });

        buttonAudio.onClick.AddListener(delegate
        {
            Singleton<SoundManager>.Instance.PlayAudio("button", false, 1f);
            AudioBtnClick();
        });

        buttonTip.onClick.AddListener(delegate
        {
            Singleton<SoundManager>.Instance.PlayAudio("button", false, 1f);
            TipBtnClick();
        });

        UpdateSoundBtnImage();
    }
    // 更新声音按钮的图片状态
    private void UpdateSoundBtnImage()
    {
        if (Singleton<SoundManager>.Instance.SoundOpen)
        {
            buttonAudioImage.sprite = spriteAudioOpen;
        }
        else
        {
            buttonAudioImage.sprite = spriteAudioClose;
        }
    }

    #region Show
    public override void Show()
    {
        // Stops any timer left running from a previous show before a new one starts.
        CancelInvoke();

        GameCtrl.Instance.ShowUIBG(false, EUIAnimationState.Move, Vector3.zero);
        curTime = 0;
        ResetTimeBar();

        // Relies on LoadLevel having set CurLevelId before the panel is shown.
        levelData = GameCtrl.Instance.GetLevelData(GameCtrl.Instance.CurLevelId);
        totalTime = levelData.time;

        SetLevelText();
        SetTipCountText();
        UpdateSoundBtnImage();

        base.Show();
        // The first tick comes 0.1 seconds after show, then one every updateRate.
        InvokeRepeating("UpdateTimeBar", 0.1f, updateRate);

        // Banner ads are requested on every channel except GooglePlay.
        if (Singleton<Main>.Instance.channelType != EChannelType.GooglePlay)
        {
            GadSDK.Instance.ShowBanner2();
        }
    }
    private void SetLevelText()
    {
        levelText.text = "Level " + GameCtrl.Instance.CurLevelId;
    }
    private void SetTipCountText()
    {
        tipCountText.text = GameCtrl.Instance.TipCount.ToString();
    }
    private void UpdateTimeBar()
    {
        // 不是游戏状态则不刷新
        if (GameCtrl.Instance.gameState != EGameState.Game)
        {
            // Cancelling here ends the repeating timer, so it only restarts on the next Show.
            CancelInvoke();
            return;
        }

        // 商店界面
        if (GameCtrl.Instance.shopPanel.IsShow())
        {
            // Returning early without advancing curTime pauses the countdown while these panels
            // are open.
            return;
        }
        if (GameCtrl.Instance.tipPanel.IsShow())
        {
            return;
        }

        curTime += updateRate;
        // Fill goes from 1 to 0, e.g. totalTime 10 and curTime 4 gives 0.6.
        timeBar.fillAmount = 1 - (curTime / totalTime);

        if (curTime >= totalTime)
        {
            // gameover
            GameCtrl.Instance.GameOver(false);

            // The timer is cancelled so GameOver is not called again on later ticks.
            CancelInvoke();
        }
    }

    private void ResetTimeBar()
    {
        timeBar.fillAmount = 1f;
    }
    // 音效按钮
    private void AudioBtnClick()
    {
        // SoundOpen decides whether both music and sound effects are stopped or resumed together.
        if (Singleton<SoundManager>.Instance.SoundOpen)
        {
            // 当前开启 关闭
            Singleton<SoundManager>.Instance.StopMusic();
            Singleton<SoundManager>.Instance.StopSound();
        }
        else
        {
            // 当前关闭 开启
            Singleton<SoundManager>.Instance.ResumeMusic();
            Singleton<SoundManager>.Instance.ResumeSound();
        }

        UpdateSoundBtnImage();
    }

    // Tip按钮点击事件
    private void TipBtnClick()
    {
       // Uses the same "level" plus id localization key as LevelData.tip.
       var tip = Singleton<Localization>.Instance.GetString("level" + levelData.id);
        GameCtrl.Instance.ShowTipPanel(tip);
    }

    /// <summary>
    /// 获取评级
    /// </summary>
    /// <returns></returns>
    public int GetStar()
    {
        // Elapsed fraction below 0.4 gives 3 stars, below 0.7 gives 2, otherwise 1; e.g. with a 10
        // second limit, 3.5s gives 3 stars and 6s gives 2.
        int star = 3;
        if ((curTime / totalTime) < 0.4f)
        {
            star = 3;
        }
        else if ((curTime / totalTime) < 0.7f)
        {
            star = 2;
        }
        else
        {
            star = 1;
        }

        return star;
    }
    #endregion

    /// <summary>
    /// 释放
    /// </summary>
    public override void OnRealse()
    {
        base.OnRealse();

        // Removes the handler registered in Init so the event no longer calls into a released
        // panel.
        EventManager.Instance.UnRegister(UConst.Event_Update_Tip_Count, UpdateTipCountEvent);
    }

    private void UpdateTipCountEvent(object sender, PridaRio.Event args)
    {
        SetTipCountText();
    }
}
