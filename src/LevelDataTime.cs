/*
 * Collects every reported pass time per level id in an asset-backed list. AddScore finds the
 * level's entry by linear search, creates it on the first report, and appends each time without
 * dropping or averaging any.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 记录每关的通关时间, 用来调整关卡时长
/// </summary>
public class LevelDataTime : ScriptableObject
{
    [Serializable]
    public class LevelTime
    {
        public int levelId;
        public List<float> times = new List<float>();
    }

    public List<LevelTime> levelTimes = new List<LevelTime>();

    public void AddScore(int levelId, float time)
    {
        LevelTime levelTime = levelTimes.Find(t => t.levelId == levelId);
        if (null == levelTime)
        {
            levelTime = new LevelTime();
            levelTime.levelId = levelId;
            levelTimes.Add(levelTime);
        }
        levelTime.times.Add(time);
        Debug.Log(string.Format("Level {0} pass time {1}", levelId, time));
    }
}
