/*
 * Shows a carousel of promotional entries taken from UIManager's adsDataArray. The player steps
 * through the entries with the left and right buttons and acts on the current one with the
 * free-play button. BtnEvent runs once from BasePanelUI.Start through Init: it takes the array and
 * wires the buttons, and ShowAds then opens the panel on a random entry. curIndex is the only
 * navigation state and only UpdateBackground changes it, so the background, the button label and
 * the click action all refer to the same entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsPanel : BasePanelUI
{
    public Button leftButton;
    public Button rightButton;
    public Button freePlayButton;
    public Text freeButtonText;
    private int curIndex = 0;
    public BackgroundFitter background;

    public AdsPanelData[] data;

    public override void BtnEvent()
    {
        // The array reference is shared with UIManager, not copied, so later changes to its
        // entries are seen here.
        data= Singleton<UIManager>.Instance.adsDataArray;
        base.BtnEvent();

        leftButton.onClick.AddListener(() =>
        {
            MovePrevious();
        });

        rightButton.onClick.AddListener(() =>
        {
            MoveNext();
        });

        freePlayButton.onClick.AddListener(() =>
        {
            FreePlayBtnClick();
        });

    }

    public void ShowAds()
    {
        if (data == null || data.Length < 1)
        {
            return;
        }
        Show();
        // Random.Range with int arguments excludes the upper bound, so the index is 0 to Length -
        // 1; with two entries it is 0 or 1.
        UpdateBackground(Random.Range(0, data.Length));

    }

    private void UpdateBackground(int index)
    {
        if (index < data.Length && data[index] != null)
        {
            Sprite sprite = Resources.Load<Sprite>(data[index].imagePath);
            background.SetImageSize(sprite);
            curIndex = index;
            UpdateFreeButton(index);
        }
    }

    private void UpdateFreeButton(int index)
    {
        if (index < data.Length && data[index] != null)
        {
            // QUN entries get one fixed label, and every other tip type gets the other.
            if (data[index].tipType == ETipType.QUN)
            {
                freeButtonText.text = "加群";
            }
            else
            {
                freeButtonText.text = "免费玩";
            }
        }
    }

    private void MoveNext()
    {
        // Wraps around: with 3 entries and curIndex 2, 3 is not less than 3, so entry 0 is shown.
        if (curIndex + 1 < data.Length)
        {
            UpdateBackground(curIndex + 1);
        }
        else
        {
            UpdateBackground(0);
        }
    }

    private void MovePrevious()
    {
        // Mirror of MoveNext: from index 0 it jumps to the last entry, Length - 1.
        if (curIndex - 1 < 0)
        {
            UpdateBackground(data.Length - 1);
        }
        else
        {
            UpdateBackground(curIndex - 1);
        }
    }

    private void FreePlayBtnClick()
    {
        // APP_STORE opens the store page by appID, while OPEN_URL and QUN both open url. Any other
        // tip type opens nothing but still closes, and OnClose destroys the panel's GameObject.
        AdsPanelData adata = data[curIndex];
        if (adata.tipType == ETipType.APP_STORE)
        {
            Util.OpenOnMarket(adata.appID);
        }
        else if (adata.tipType == ETipType.OPEN_URL)
        {
            Application.OpenURL(adata.url);
        }
        else if (adata.tipType == ETipType.QUN)
        {
            Application.OpenURL(adata.url);
        }
        OnClose();
    }
}
