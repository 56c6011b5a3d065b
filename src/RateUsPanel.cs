/*
 * Rating prompt whose button opens the current game's page. On the WIN and GooglePlay channels it
 * goes through Main.OpenCurGameOnMarket, and on every other channel through HYKBManager using the
 * game's id there. Show sets the content text before it activates the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsPanel : BasePanelUI
{
    public Button rateButton;
    public Text contentText;

    public override void BtnEvent()
    {
        base.BtnEvent();
        rateButton.onClick.AddListener(delegate {

        if ((Singleton<Main>.Instance.channelType != EChannelType.WIN && Singleton<Main>.Instance.channelType != EChannelType.GooglePlay))

        {

            Singleton<HYKBManager>.Instance.OpenOnHYKBApp(Singleton<HYKBManager>.Instance.GetHYKBGameId(Singleton<Main>.Instance.gameType));

        }
        else
        {
            Singleton<Main>.Instance.OpenCurGameOnMarket(false);

        }
        });
    }

    public override void Show()
    {
        contentText.text = "留下你的宝贵意见";
        base.Show();
    }
}
