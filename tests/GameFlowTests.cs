/*
 * Each test hands StartRunner's Run a semicolon-separated script of commands such as wait, screen,
 * click, press, tap, key and send, optionally with a working directory, a system language or a
 * channel, and asserts on the text printed back. Outs(o, cmd)[i] is read as the output of the i-th
 * such command, and Count, Stars and Fill read counts, stars and the time bar from one screen
 * listing. Menu, Level1 and Win are reusable script fragments. Tests that pass the same NewDir
 * directory to two runs check what the game keeps between processes.
 */
using System.IO;
using System.Linq;
using Xunit;
using static StartRunner;

/// <summary>Game flows from the start: the built player run as a process on typed commands.</summary>
public class GameFlowTests
{
    /// <summary>
    /// The logo scene comes first. At 1.9 s Main has not loaded and the UI root is not on screen;
    /// within the next 0.2 s Main loads with the language and the other start-up lines listed. The
    /// menu then shows Start, one recommended-game item and the ad label, with the level panel
    /// closed.
    /// </summary>
    [Fact]
    public void LogoThenMain_StartsSdksLanguageAndMenuWithRecommendedGame()
    {
        string o = Run("wait 1.9;screen;wait 0.2;screen");
        Assert.StartsWith("Scene Logo", o);
        Assert.DoesNotContain("Scene Main", Outs(o, "wait 1.9")[0]);
        Assert.DoesNotContain("UIRootCanvas", Outs(o, "screen")[0]);
        string main = Outs(o, "wait 0.2")[0], s = Outs(o, "screen")[1];
        foreach (string line in new[] { "Scene Main", "language :English", "当前渠道：None", "[admob] initSDK", "[UnityAds] Initialize", "[Umeng] Start" })
            Assert.Contains(line, main);
        Assert.Contains("StartButton [button] \"Start\"", s);
        Assert.Contains("SelviLinGameItem(Clone) [button]", s);
        Assert.Contains("AdText \"AD\"", s);
        Assert.DoesNotContain("LevelPanelRoot", s);
    }

    /// <summary>
    /// On a fresh save the level panel has 29 items: only the first shows its number, the other 28
    /// are locked, and there are no stars. Clicking the second, locked item opens no play panel.
    /// The menu button returns to the start panel, and More from there opens the cross-promotion
    /// panel with its free-play button.
    /// </summary>
    [Fact]
    public void LevelSelect_OpensFirstLevelLocksTheRest_MenuAndMoreGames()
    {
        string o = Run(Menu + "click StartButton;screen;click LevelItem(Clone):2;screen;click LevelMenuButton;screen;click StartButton;click MoreButton;screen");
        string[] s = Outs(o, "screen");
        Assert.Equal(29, Count(s[0], @"LevelItem\(Clone\) \[button\]$"));
        Assert.Contains("LevelNumber \"1\"", s[0]);
        Assert.Equal(28, Count(s[0], "Lock \"Locked\""));
        Assert.Equal(0, Stars(s[0]));
        Assert.DoesNotContain("PlayPanelRoot", s[1]);
        Assert.Contains("StartPanelRoot", s[2]);
        Assert.DoesNotContain("LevelPanelRoot", s[2]);
        Assert.Contains("AdsPanel(Clone)", s[3]);
        Assert.Contains("FreePlayButton [button]", s[3]);
    }

    /// <summary>
    /// With no tips, the tip button opens the shop, and the time bar stays full through 3 s there,
    /// so the clock is paused. After the shop closes, about 3 s of play leave the bar between 0.6
    /// and 0.8. Walking right and jumping does not pass the level; the pass line appears only in
    /// the 3 s after the unit walks left.
    /// </summary>
    [Fact]
    public void PlayLevel_TimeRunsDownPausedByShop_UnitJumpsOverTargetAndWalksBack()
    {
        string o = Run(Level1 + "click TipButton;wait 3;screen;click ShopClose;press RightButton;wait 1;press JumpButton;wait 2;screen;release RightButton;press LeftButton;wait 3");
        string[] s = Outs(o, "screen");
        Assert.Contains("LevelText \"Level 1\"", s[0]);
        Assert.Contains("TipCount \"0\"", s[0]);
        Assert.Contains("ShopPanelRoot", s[0]);
        Assert.True(Fill(s[0]) >= 0.99, s[0]);
        Assert.InRange(Fill(s[1]), 0.6, 0.8);
        Assert.DoesNotContain("pass time", o.Substring(0, o.IndexOf("> press LeftButton")));
        Assert.Contains("Level 1 pass time", Outs(o, "wait 3")[1]);
    }

    /// <summary>
    /// Level 1 passes in 1.3 to 1.4 s and gives 3 stars with Next, replay and menu buttons, and
    /// Next opens level 2 with the result panel closed. A second process on the same directory
    /// shows level 3 unlocked (26 locked) and 6 stars, 3 per passed level, so progress is saved.
    /// </summary>
    [Fact]
    public void Win_RecordsTimeShowsStarsOpensNextLevelKeptAfterRestart()
    {
        string dir = NewDir();
        string o = Run(Level1 + Win + "screen;click NextButton;screen;" + Win + "click ResultMenuButton;screen", dir);
        string[] s = Outs(o, "screen");
        Assert.Matches(@"Level 1 pass time 1\.[34]", o);
        Assert.Contains("ResultText \"Win\"", s[0]);
        Assert.Equal(3, Stars(s[0]));
        foreach (string b in new[] { "NextButton", "ResultReplayButton", "ResultMenuButton" }) Assert.Contains(b + " [button]", s[0]);
        Assert.Contains("LevelText \"Level 2\"", s[1]);
        Assert.DoesNotContain("ResultPanelRoot", s[1]);
        Assert.Contains("StartPanelRoot", s[2]);
        Assert.DoesNotContain("PlayPanelRoot", s[2]);

        string again = Outs(Run(Menu + "click StartButton;screen", dir), "screen")[0];
        Assert.Contains("LevelNumber \"3\"", again);
        Assert.Equal(26, Count(again, "Lock \"Locked\""));
        Assert.Equal(6, Stars(again));
    }

    /// <summary>
    /// Waiting 10.5 s runs the clock out: the unit's death particle is present, and 1 s later the
    /// result reads Lose with no stars and no Next. Two seconds after that the particle is gone,
    /// and Replay restarts level 1 with a full bar.
    /// </summary>
    [Fact]
    public void Lose_TimeRunsOutUnitDiesResultShowsLossAndReplays()
    {
        string o = Run(Level1 + "wait 10.5;tap DiedParticle(Clone);wait 1;screen;wait 2;tap DiedParticle(Clone);click ResultReplayButton;screen");
        string[] s = Outs(o, "screen"), tap = Outs(o, "tap DiedParticle(Clone)");
        Assert.DoesNotContain("not found", tap[0]);
        Assert.Contains("not found", tap[1]);
        Assert.Contains("ResultText \"Lose\"", s[0]);
        Assert.Equal(0, Stars(s[0]));
        Assert.DoesNotContain("NextButton", s[0]);
        Assert.Contains("ResultReplayButton [button]", s[0]);
        Assert.DoesNotContain("ResultPanelRoot", s[1]);
        Assert.Contains("LevelText \"Level 1\"", s[1]);
        Assert.Equal(1, Fill(s[1]));
    }

    /// <summary>
    /// Replay during play refills the bar, and the menu button returns to the start panel. Then
    /// come seven Win results: levels 1 and 2, then level 3 five times with replays between. Of the
    /// seven wait 2.6 outputs, one per Win, only the third and seventh show an interstitial.
    /// </summary>
    [Fact]
    public void ReplayAndMenuFromPlay_InterstitialAfterLevel2ThenThreeResultsPass()
    {
        string o = Run(Level1 + "wait 3;click ReplayButton;screen;click PlayMenuButton;screen;click StartButton;click LevelItem(Clone):1;"
            + Win + "click NextButton;" + Win + "click NextButton;" + string.Join("click ResultReplayButton;", Enumerable.Repeat(Win, 5)));
        string[] s = Outs(o, "screen");
        Assert.Equal(1, Fill(s[0]));
        Assert.Contains("LevelText \"Level 1\"", s[0]);
        Assert.Contains("StartPanelRoot", s[1]);
        Assert.DoesNotContain("PlayPanelRoot", s[1]);
        bool[] shown = Outs(o, "wait 2.6").Select(b => b.Contains("[admob] showInterstitial")).ToArray();
        Assert.Equal(new[] { false, false, true, false, false, false, true }, shown);
    }

    /// <summary>
    /// Turning sound off during play shows the SoundOff state. The unit's audio object is still
    /// active right after, but not 2.5 s later. A second process on the same directory starts with
    /// sound off, and turning it on reactivates the unit's audio within 2.5 s.
    /// </summary>
    [Fact]
    public void SoundOffFromPlayPanel_KeptAfterRestart_UnitSoundsFollowWithinInterval()
    {
        string dir = NewDir();
        string o = Run(Level1 + "click AudioButton;screen;tap UnitAudio;wait 2.5;tap UnitAudio", dir);
        Assert.Contains("AudioButton [button] <SoundOff>", Outs(o, "screen")[0]);
        string[] tap = Outs(o, "tap UnitAudio");
        Assert.DoesNotContain("not active", tap[0]);
        Assert.Contains("not active: UnitAudio", tap[1]);

        o = Run(Level1 + "screen;wait 2.5;click AudioButton;wait 2.5;tap UnitAudio;screen", dir);
        Assert.Contains("AudioButton [button] <SoundOff>", Outs(o, "screen")[0]);
        Assert.Contains("AudioButton [button] <SoundOn>", Outs(o, "screen")[1]);
        Assert.DoesNotContain("not active", Outs(o, "tap UnitAudio")[0]);
    }

    /// <summary>
    /// With no tips, the tip button opens only the shop. Buying one and pressing the button shows
    /// the level 1 tip and spends it, leaving 0. Pressing again in the same play reopens the tip
    /// without the shop; after Replay, with none left, the shop opens again.
    /// </summary>
    [Fact]
    public void Tips_TakesOneTipOncePerLevel_CountFollows_ShopWhenNoneLeft()
    {
        string o = Run(Level1 + "click TipButton;screen;click BuyButton;click TipButton;screen;click TipClose;click TipButton;screen;click TipClose;click ReplayButton;click TipButton;screen");
        string[] s = Outs(o, "screen");
        Assert.Contains("ShopPanelRoot", s[0]);
        Assert.DoesNotContain("TipPanelRoot", s[0]);
        Assert.Contains("TipText \"Hold right to reach the goal.\"", s[1]);
        Assert.Contains("TipCount \"0\"", s[1]);
        Assert.Contains("TipPanelRoot", s[2]);
        Assert.DoesNotContain("ShopPanelRoot", s[2]);
        Assert.Contains("ShopPanelRoot", s[3]);
        Assert.DoesNotContain("TipPanelRoot", s[3]);
    }

    /// <summary>
    /// The shop offers one tip, and a finished rewarded video from the buy button raises the tip
    /// count to 1 and closes the shop.
    /// </summary>
    [Fact]
    public void Shop_UnityAdsRewardVideoAddsTipAndClosesShop()
    {
        string o = Run(Level1 + "click TipButton;screen;click BuyButton;screen");
        string[] s = Outs(o, "screen");
        Assert.Contains("ShopCount \"x1\"", s[0]);
        Assert.Contains("[UnityAds] Show rewardedVideo: Finished", Outs(o, "click BuyButton")[0]);
        Assert.Contains("TipCount \"1\"", s[1]);
        Assert.DoesNotContain("ShopPanelRoot", s[1]);
    }

    /// <summary>
    /// After level 1 is won, the info panel shows the group button, which opens a URL, and the
    /// reset button asks for confirmation with the labels asserted. Cancelling keeps the save at 27
    /// locked and 3 stars; confirming returns it to 28 locked and no stars.
    /// </summary>
    [Fact]
    public void Info_DeletesSaveAfterConfirmation_QQButtonOpensGroup()
    {
        string o = Run(Level1 + Win + "click ResultMenuButton;click InfoButton;screen;click QQButton;click ResetButton;screen;click CancelButton;click InfoClose;click StartButton;screen;"
            + "click LevelMenuButton;click InfoButton;click ResetButton;click OKButton;click InfoClose;click StartButton;screen");
        string[] s = Outs(o, "screen");
        Assert.Contains("QQButton [button]", s[0]);
        Assert.Contains("OpenURL https://chat.example/join/1", Outs(o, "click QQButton")[0]);
        Assert.Contains("Content \"是否删除游戏存档\"", s[1]);
        Assert.Contains("OKButton [button] \"删除\"", s[1]);
        Assert.Contains("CancelButton [button] \"取消\"", s[1]);
        Assert.Equal(27, Count(s[2], "Lock \"Locked\""));
        Assert.Equal(3, Stars(s[2]));
        Assert.Equal(28, Count(s[3], "Lock \"Locked\""));
        Assert.Equal(0, Stars(s[3]));
    }

    /// <summary>
    /// The join-us panel's button opens a URL, and its close button removes the panel.
    /// </summary>
    [Fact]
    public void JoinUsPanel_QQButtonOpensGroupPage()
    {
        string o = Run(Menu + "click JoinUsButton;screen;click JoinQQButton;click JoinUsClose;screen");
        string[] s = Outs(o, "screen");
        Assert.Contains("JoinQQButton [button]", s[0]);
        Assert.Contains("OpenURL https://chat.example/join/2", Outs(o, "click JoinQQButton")[0]);
        Assert.DoesNotContain("JoinUsPanelRoot", s[1]);
    }

    /// <summary>
    /// Key A opens the cross-promotion panel, whose free-play label is one of the two strings
    /// tested. Next switches to the other and Previous brings the first back. The free-play button
    /// opens the page matching the label shown and closes the panel; the recommended-game item
    /// opens a store page.
    /// </summary>
    [Fact]
    public void CrossPromotion_AdsPanelPagesAndFreePlay_RecommendedGameOpensStorePage()
    {
        string o = Run(Menu + "key A;screen;click AdsNext;screen;click AdsPrevious;screen;click FreePlayButton;screen;click SelviLinGameItem(Clone)");
        string[] s = Outs(o, "screen");
        string Free(string screen) => screen.Contains("FreePlayText \"加群\"") ? "加群" : screen.Contains("FreePlayText \"免费玩\"") ? "免费玩" : null;
        Assert.NotNull(Free(s[0]));
        Assert.NotEqual(Free(s[0]), Free(s[1]));
        Assert.Equal(Free(s[0]), Free(s[2]));
        Assert.Contains(Free(s[2]) == "加群" ? "OpenURL https://jq.qq.com/" : "OpenURL https://www.taptap.com/app/63799", Outs(o, "click FreePlayButton")[0]);
        Assert.DoesNotContain("AdsPanel(Clone)", s[3]);
        Assert.Contains("OpenURL https://www.taptap.com/app/", Outs(o, "click SelviLinGameItem(Clone)")[0]);
    }

    /// <summary>
    /// Key O opens a one-button dialog whose OK callback logs a line. Key T opens a two-button
    /// dialog whose Cancel callback logs and closes it. Key B shows a toast with one of two
    /// contents, gone 1.1 s later.
    /// </summary>
    [Fact]
    public void TestKeys_OneAndTwoButtonDialogsWithCallbacks_ToastHides()
    {
        string o = Run(Menu + "key O;screen;click OKButton;key O;key T;screen;click CancelButton;screen;key B;screen;wait 1.1;screen");
        string[] s = Outs(o, "screen");
        Assert.Contains("Content \"内容\"", s[0]);
        Assert.Contains("OKButton [button] \"好的\"", s[0]);
        Assert.DoesNotContain("CancelButton", s[0]);
        Assert.Contains("点击好的", Outs(o, "click OKButton")[0]);
        Assert.Contains("OKButton [button] \"确定\"", s[1]);
        Assert.Contains("CancelButton [button] \"取消\"", s[1]);
        Assert.Contains("点击取消按钮", Outs(o, "click CancelButton")[0]);
        Assert.DoesNotContain("MessageBoxUI", s[2]);
        Assert.Matches("TipContent \"(123|好好学习天天向上，金币 \\+ [1-9][0-9]*)\"", s[3]);
        Assert.DoesNotContain("MessageTipUI", s[4]);
    }

    /// <summary>
    /// A Simplified Chinese system locale selects the Chinese table for the menu's ad label and for
    /// the tip text.
    /// </summary>
    [Fact]
    public void ChineseSystemLanguage_GivesChineseTableAndNames()
    {
        string o = Run(Menu + "screen;click StartButton;click LevelItem(Clone):1;click TipButton;click BuyButton;click TipButton;screen", lang: "zh_CN.UTF-8");
        string[] s = Outs(o, "screen");
        Assert.Contains("language :ChineseSimplified", o);
        Assert.Contains("AdText \"广告\"", s[0]);
        Assert.Contains("TipText \"按住向右按钮走到终点。\"", s[1]);
    }

    /// <summary>
    /// On this channel the game starts in the Launch scene, its install check reports OtherError,
    /// and by 5 s Main has loaded under the judge panel. The send command does not exist, and the
    /// panel blocks clicks on Start. OK calls the Android open method and quits, so the final
    /// screen command prints nothing.
    /// </summary>
    [Fact]
    public void HykbGate_JudgePanelStaysBlocksGame_OkOpensStoreAppAndQuits()
    {
        string o = Run("wait 5;screen;send HYKBManager HideUIRoot;click StartButton;click KBJudgeOK;screen", channel: "HYKB");
        Assert.StartsWith("Scene Launch", o);
        Assert.Contains("[AppCheck] checkIsInstall : OtherError", o);
        string s = Outs(o, "screen")[0];
        Assert.Contains("Scene Main", Outs(o, "wait 5")[0]);
        Assert.Contains("KBJudgeOK [button]", s);
        Assert.Contains("KBJudgeTip \"该游戏仅授权好游快爆APP独家发布", s);
        Assert.Contains("unknown command: send", Outs(o, "send HYKBManager HideUIRoot")[0]);
        Assert.Contains("blocked by KBCanvas: StartButton", Outs(o, "click StartButton")[0]);
        string ok = Outs(o, "click KBJudgeOK")[0];
        Assert.Contains("Android com.selvilin.toilet.success.App.OpenOnHYKB(", ok);
        Assert.Contains("Application.Quit", ok);
        Assert.Single(Outs(o, "screen"));
    }

    /// <summary>
    /// Each S press writes a PNG into the working directory, named from the channel and the 1334 ×
    /// 750 size and numbered from 0.
    /// </summary>
    [Fact]
    public void KeyS_WritesNumberedScreenshotsInWorkingDir()
    {
        string dir = NewDir();
        Run(Menu + "key S;key S", dir);
        Assert.True(File.Exists(Path.Combine(dir, "shot_None1334X750_0.png")));
        Assert.True(File.Exists(Path.Combine(dir, "shot_None1334X750_1.png")));
    }

    /// <summary>
    /// Stars fall with time used: 3 for a quick win, 2 after 3 extra seconds, 1 after 6. The level
    /// panel afterwards still shows 3, so a worse replay did not lower the saved count.
    /// </summary>
    [Fact]
    public void Stars_FollowTimeUsed_SavedStarsOnlyRise()
    {
        string o = Run(Level1 + Win + "screen;click ResultReplayButton;wait 3;" + Win + "screen;click ResultReplayButton;wait 6;" + Win
            + "screen;click ResultMenuButton;click StartButton;screen");
        Assert.Equal(new[] { 3, 2, 1, 3 }, Outs(o, "screen").Select(Stars).ToArray());
    }

    /// <summary>
    /// Starting right at 8.3 s, the unit reaches the goal before time runs out. The result is Win
    /// with 1 star, and the bar still reads 0.01 to 0.1 after 3 s, so the clock stopped at the win.
    /// </summary>
    [Fact]
    public void Win_InLastSecond_StaysWinAndStopsTheClock()
    {
        string o = Run(Level1 + "wait 8.3;press RightButton;wait 3;screen");
        string s = Outs(o, "screen")[0];
        Assert.Contains("ResultText \"Win\"", s);
        Assert.Equal(1, Stars(s));
        Assert.InRange(Fill(s), 0.01, 0.1);
    }

    /// <summary>
    /// On this channel the info panel keeps the reset button but has no group button.
    /// </summary>
    [Fact]
    public void InfoPanel_QQButtonHiddenOnGooglePlay()
    {
        string s = Outs(Run(Menu + "click InfoButton;screen", channel: "GooglePlay"), "screen")[0];
        Assert.Contains("ResetButton [button]", s);
        Assert.DoesNotContain("QQButton", s);
    }

    /// <summary>
    /// Each channel sends its more-games or recommended-game click to its own store page.
    /// </summary>
    [Theory]
    [InlineData("TapTap", "click StartButton;click MoreButton", "OpenURL https://store.example/developer/apps")]
    [InlineData("GooglePlay", "click SelviLinGameItem(Clone)", "OpenURL https://play.google.com/store/apps/details?id=com.selvilin.")]
    [InlineData("CoolApk", "click SelviLinGameItem(Clone)", "OpenURL https://www.coolapk.com/")]
    public void Channels_MoreGamesAndRecommendedGameOpenTheChannelsPages(string channel, string commands, string url)
    {
        Assert.Contains(url, Run(Menu + commands, channel: channel));
    }
}
