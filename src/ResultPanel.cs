/*
 * Ends a level for the player. ShowResult, called with the outcome, saves the stars and unlocks
 * the next level only on a win. Its three buttons then load the next level, replay the current one
 * or go back to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultPanel : BasePanelUI
{
    public Button buttonNext;
    public Button buttonReplay;
    public Button buttonMain;
    public Text resultText;
    // 评级星星
    public GameObject[] stars;

    #region Override
    public override void Init()
    {
        base.Init();

        rootRect.gameObject.SetActive(false);
    }
    #endregion

    #region 事件响应
    public override void BtnEvent()
    {
        base.BtnEvent();

        buttonNext.onClick.AddListener(delegate
        {
            Singleton<SoundManager>.Instance.PlayAudio("button", false, 1f);
            // Loads the id after the current one, and shows the play panel only once loading calls
            // back.
            GameCtrl.Instance.LoadLevel(GameCtrl.Instance.CurLevelId + 1, delegate
            {
                GameCtrl.Instance.ShowPlayPanel();
            });
        });
        buttonReplay.onClick.AddListener(delegate
        {
            Singleton<SoundManager>.Instance.PlayAudio("button", false, 1f);
            Hide();
            GameCtrl.Instance.ResetCurLevel();
        });
        buttonMain.onClick.AddListener(delegate
        {
            Singleton<SoundManager>.Instance.PlayAudio("button", false, 1f);
            GameCtrl.Instance.ShowStartPanel();

            GameCtrl.Instance.curGameLevel.gameObject.SetActive(false);
            GameCtrl.Instance.curUnit.gameObject.SetActive(false);
        });
    }
    #endregion

    /// <summary>
    /// 显示结果: 胜利时保存评级并开启下一关
    /// </summary>
    public void ShowResult(bool win)
    {
        int levelId = GameCtrl.Instance.CurLevelId;
        // With 29 entries in LevelDatas, levelId 28 has a next level and unlocks 29, while levelId
        // 29 has none, so it gets no Next button and unlocks nothing.
        bool hasNext = levelId < GameCtrl.Instance.LevelDatas.Count;
        int star = 0;
        if (win)
        {
            star = GameCtrl.Instance.playPanel.GetStar();
            GameCtrl.Instance.SetLevelStar(levelId, star);
            if (hasNext)
            {
                GameCtrl.Instance.SetMaxLevel(levelId + 1);
            }
        }

        for (int i = 0; i < stars.Length; ++i)
        {
            // A 2-star win turns on Star1 and Star2; a loss leaves star at 0, so every star is
            // off.
            stars[i].SetActive(i < star);
        }
        buttonNext.gameObject.SetActive(win && hasNext);
        resultText.text = win ? "Win" : "Lose";

        Show();
    }
}
