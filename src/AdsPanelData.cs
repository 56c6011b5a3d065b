/*
 * Serializable record for one promotional entry: how a click on it is handled (tipType), the
 * linked game, the store id, the url and the Resources path of its image.
 */
using UnityEngine;
[System.Serializable]
public class AdsPanelData
{
    public ETipType tipType;
    public EGameType gameType;
    public string appID;
    public string url;
    public string imagePath;

    public AdsPanelData(ETipType _tipType, EGameType _gameType, string _appID, string _url, string _imagePath)
    {
        tipType = _tipType;
        gameType = _gameType;
        appID = _appID;
        url = _url;
        // The given name is prefixed with UConst.TipDataImagePath so that imagePath can be passed
        // straight to Resources.Load.
        imagePath = UConst.TipDataImagePath + _imagePath;
    }
}
