using UnityEngine;

class UIAct : Act {

    public uTools.EaseType easeType;

    public uTools.LoopStyle loopStyle;

    /// <summary>
    /// 设置缓动方式
    /// </summary>
    /// <param name="_easeType"></param>
    public void SetEaseType(uTools.EaseType _easeType)
    {
        easeType = _easeType;
    }

    /// <summary>
    /// 设置循环方式
    /// </summary>
    /// <param name="_loopStyle"></param>
    public void SetLoopStyle(uTools.LoopStyle _loopStyle)
    {
        loopStyle = _loopStyle;
    }
}
