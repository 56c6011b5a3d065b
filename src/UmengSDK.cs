/*
 * Forwards game analytics to the Umeng SDK: opening the session, level start, finish and fail,
 * page enter and leave, player level and custom events. It is a Singleton<UmengSDK> component, so
 * callers reach it through Instance, which finds or creates the object on first use. Start and
 * every level, page and player-level method return at once in the Windows or macOS editor, so
 * those reports go out only from player builds. The three Event overloads have no such check.
 */
using UnityEngine;
using System.Collections.Generic;
public class UmengSDK : Singleton<UmengSDK>
{
    private void Start()
    {
        // The same editor test opens each reporting method below. It compares the running
        // platform, not a build setting, so a standalone Windows or macOS player build still
        // reports.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        Umeng.Analytics.StartWithAppKeyAndChannelId(null, null);
    }

    /// <summary>
    /// GA 关卡开始
    /// </summary>
    /// <param name="levelId">Level identifier. 请开发者使用该接发传下来的levelid来统计， 该值将显示在报表后台GA关卡等报表中</param>
    public void StartLevel(string levelId)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        // FinishLevel and FailLevel take the same kind of levelId, so one attempt should use one
        // identical string across its start and end calls.
        Umeng.GA.StartLevel(levelId);
    }

    /// <summary>
    /// GA 关卡完成
    /// </summary>
    /// <param name="levelId">Level identifier. 请开发者使用该接口传下来的levelid来统计， 该值将显示在报表后台GA关卡等报表中 </param>
    public void FinishLevel(string levelId)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        Umeng.GA.FinishLevel(levelId);
    }

    /// <summary>
    /// GA 关卡失败
    /// </summary>
    /// <param name="levelId">Level identifier. 请开发者使用该接口传下来的levelid来统计， 该值将显示在报表后台GA关卡等报表中 </param>
    public void FailLevel(string levelId)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        Umeng.GA.FailLevel(levelId);
    }


    /// <summary>
    /// 进入页面
    /// </summary>
    /// <param name="page">Page.页面名称，可自定义</param>
    public void PageBegin(string page)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        Umeng.Analytics.PageBegin(page);
    }

    /// <summary>
    /// 离开页面
    /// </summary>
    /// <param name="page">Page.页面名称，可自定义</param>
    public void PageEnd(string page)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        Umeng.Analytics.PageEnd(page);
    }


    /// <summary>
    /// 设置玩家的级别为整型
    /// 一般游戏中的玩家都会有级别，该接口用于统计玩家分布、游戏难度是否合理、等级和付费的关系如何。
    /// </summary>
    /// <param name="level">Level</param>
    public void PlayerLevel(int level)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        // The level goes to Umeng exactly as given; there is no range check, so zero or negative
        // values pass through unchanged.
        Umeng.GA.SetUserLevel(level);
    }

    /// <summary>
    /// 自定义事件
    /// </summary>
    /// <param name="eventId">Event identifier.</param>
    public void Event(string eventId)
    {
        // With no editor guard, this overload and the two after it call Umeng.Analytics in every
        // environment, the editor included.
        Umeng.Analytics.Event(eventId);
    }

    /// <summary>
    /// 自定义事件
    /// </summary>
    /// <param name="eventId">Event identifier.</param>
    /// <param name="label">Label.</param>
    public void Event(string eventId, string label)
    {
        Umeng.Analytics.Event(eventId, label);
    }

    /// <summary>
    /// 自定义事件
    /// </summary>
    /// <param name="eventId">Event identifier.</param>
    /// <param name="attributes">Attributes.</param>
    public void Event(string eventId, Dictionary<string, string> attributes)
    {
        Umeng.Analytics.Event(eventId, attributes);
    }
}
