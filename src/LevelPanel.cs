/*
 * Level-select panel that builds a grid of LevelItem buttons from GameCtrl's level table. Show
 * moves the shared background, then refreshes every item before the base panel is displayed. Items
 * are created from a Resources prefab only when the grid has fewer items than levels, and existing
 * ones are reused on later shows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelPanel : BasePanelUI
{

    public Button buttonMain;
    public Button buttonMore;
    /// <summary>
    /// Passed to ShowUIBG as the maTong position while this panel is open.
    /// </summary>
    public Vector3 uibgPos = new Vector3(5.09f, -2.16f, 0);

    public Transform gridTsf;

    private GameObject levelItemPrefab;
    private List<LevelItem> levelItems = new List<LevelItem>();

    #region Override
    public override void Init()
    {
        base.Init();

        rootRect.gameObject.SetActive(false);

        // The item prefab is loaded only once and reused for later Init calls.
        if (null == levelItemPrefab)
        {
            levelItemPrefab = Resources.Load("UI/LevelItem") as GameObject;
        }
    }
    #endregion

    #region 事件响应
    public override void BtnEvent()
    {
        base.BtnEvent();

        buttonMain.onClick.AddListener(delegate
        {
            Singleton<SoundManager>.Instance.PlayAudio("button", false, 1f);
            Debug.LogError("LevelPanel buttonMain press");
            Singleton<GameCtrl>.Instance.ShowStartPanel();
        });
        buttonMore.onClick.AddListener(delegate
        {
            Singleton<SoundManager>.Instance.PlayAudio("button", false, 1f);
            Debug.LogError("LevelPanel buttonMore press");
            // The TapTap channel opens a store page link, and every other channel calls
            // Util.MoreGame.
            if (Singleton<Main>.Instance.channelType == EChannelType.TapTap)
            {
                Application.OpenURL("https://store.example/developer/apps");
            }
            else
            {
                Util.MoreGame();
            }
            
        });
    }
    #endregion

    public override void Show()
    {
        GameCtrl.Instance.ShowUIBG(true, EUIAnimationState.Down, uibgPos);
        
        // Items are refreshed before base.Show so the grid shows current unlock and star state
        // when it appears.
        UpdateLevelItems();

        base.Show();
    }

    /// <summary>
    /// 更新关卡按钮
    /// </summary>
    private void UpdateLevelItems()
    {

        int levelCount = GameCtrl.Instance.LevelDatas.Count;
        int itemCount = levelItems.Count;
        // Reuses existing items and creates one only past the current count, e.g. 29 levels create
        // 29 items on the first show and none afterwards.
        for (int i = 0; i != levelCount; ++i)
        {
            if (i >= itemCount)
            {
                levelItems.Add(CreateLevelItem());
            }

            levelItems[i].Init(GameCtrl.Instance.LevelDatas[i].id);
        }

    }

    private LevelItem CreateLevelItem()
    {
        GameObject go = Instantiate(levelItemPrefab);
        // Parented under the grid with unit scale so the grid controls its layout.
        go.transform.parent = gridTsf;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);

        return go.GetComponent<LevelItem>();
    }
}
