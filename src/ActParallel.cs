/*
 * Starts every child at once and finishes when each child has reported completion. Completed
 * children are collected in m_finishChildAct, and Finish runs once its count reaches the child
 * count. Stop halts the children still running and counts them as done, and Release releases all
 * children and empties both lists.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 并行行为节点
/// </summary>
public class ActParallel : ActList
{
    #region override
    //设置开始回调
    public override void Play()
    {
        if (m_playing)
        {
            Debug.LogError("行为正在播放中");
            return;
        }

        // An empty list only logs here; play continues, and the IsAllFinish check below (0 >= 0)
        // ends it right away.
        if(m_childAct.Count < 1)
        {
            Debug.LogError("该行为没有子行为节点");
        }

        //父类播放完成才启动
        base.Play();
        //重新播放时重新记录完成的子节点
        m_finishChildAct.Clear();
        // The finished list is cleared and the flag set before any child starts, so a child that
        // finishes inside BeginPlay is recorded rather than wiped.
        m_playing = true;

        //启动所有节点
        for (int i = 0; i < m_childAct.Count; i++)
        {
            if (m_childAct[i] != null)
            {
                m_childAct[i].BeginPlay();
            }
        }

        //没有子节点时立即结束
        if (IsAllFinish())
        {
            Finish();
        }
    }

    //执行停止方法
    public override void Stop()
    {
        base.Stop();

        for (int i = 0; i < m_childAct.Count; i++)
        {
            // Only children not yet finished are stopped; adding them to m_finishChildAct makes
            // any later callback from them a no-op at the Contains check.
            if (m_childAct[i] != null && m_finishChildAct.Contains(m_childAct[i]) == false)
            {
                m_childAct[i].Stop();
                m_finishChildAct.Add(m_childAct[i]);
            }
        }
        m_playing = false;
    }


    public override void Finish()
    {
        base.Finish();
        m_playing = false;
    }
    public override void Release()
    {
        base.Release();
        for (int i = 0; i < m_childAct.Count; i++)
        {
            if (m_childAct[i] != null)
            {
                m_childAct[i].Release();
            }
        }
        m_childAct.Clear();
        m_finishChildAct.Clear();
        m_playing = false;
    }
    #endregion

    ///子节点执行完成回调
    /// <summary>
    /// 重写父类的回调
    /// </summary>
    public override void OnChildActFinishCallBack(Act act)
    {
        base.OnChildActFinishCallBack(act);

        if (act == null)
        {
            return;
        }

        // Repeated reports from the same child are ignored, so each child counts once. Example:
        // with three children, the third distinct report makes the count 3 >= 3 and calls Finish.
        if (m_finishChildAct.Contains(act) == false)
        {
            m_finishChildAct.Add(act);

            //当所有行为结束时执行结束.
            if (IsAllFinish())
            {
                Finish();
            }
        }
    }

    //私有方法
    #region private
    private bool IsAllFinish()
    {
        return m_finishChildAct.Count >= m_childAct.Count;
    }

    private List<Act> m_finishChildAct = new List<Act>();

    #endregion
}
