/*
 * List entry for one game, created by UIManager.GetGameItem and filled by Init; clicking it opens
 * that game's page, chosen by channel and isKb. Start wires the click listener, and the listener
 * reads data at click time. So Init may run before or after Start, but it must run before the
 * first click.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelviLinGameItem : MonoBehaviour
{
    public bool isKb = false;
    private EGameType gameType;
    private SelviLinGameData data;
    public Button btn;
    public Image icon;
    public Text name;
    public Text introduce;
    public Text adText;

    void Start()
    {
        BtnEvent();
    }

    void Update()
    {

    }

    public void Init(SelviLinGameData _data)

    {
        data = _data;
        name.text = data.name;
        introduce.text = data.introduce;
        // GetGameIcon logs an error and returns null when the icon is missing, which leaves the
        // image without a sprite.
        icon.sprite = Singleton<UIManager>.Instance.GetGameIcon(data.iconName);
        // Any of the three Chinese system languages gets the Chinese label, and every other
        // language gets the English one.
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            adText.text = "广告";
        }
        else
        {
            adText.text = "AD";
        }
    }

    void BtnEvent()
    {
        btn.onClick.AddListener(() =>
        {
            // WIN and GooglePlay always go through OpenGameOnMarket with false. Other channels use
            // HYKBManager when isKb is set, and otherwise OpenGameOnMarket, where isKb is then
            // false as well.
            if (Singleton<Main>.Instance.channelType == EChannelType.WIN || Singleton<Main>.Instance.channelType == EChannelType.GooglePlay)

            {
                Singleton<Main>.Instance.OpenGameOnMarket(data, false);
            }
            else
            {
                if (isKb)
                {
                    Singleton<HYKBManager>.Instance.OpenOnHYKBApp(Singleton<HYKBManager>.Instance.GetHYKBGameId(data.gameType));
                }
                else
                {
                    Singleton<Main>.Instance.OpenGameOnMarket(data, isKb);
                }
            }
        });
    }

}
