/*
 * Plays children one after another. m_curIndex points at the running child; each finish callback
 * advances it and starts the next one, and Finish runs once the index passes the end of the list.
 */
using UnityEngine;

/// <summary>
/// 串行节点
/// </summary>
public class ActSerial : ActList
{
    #region override 覆盖父类方法

    private int m_curIndex = 0;

    //开始Play
    public override void Play()
    {
        if (m_playing)
        {
            return;
        }

        // Resetting to 0 makes every replay start from the first child.
        m_curIndex = 0;

        base.Play();
        m_playing = true;

        //播放下一个Act
        PlayNextAct();
    }
    ///立即停止执行
    /// <summary>
    /// 执行停止方法
    /// </summary>
    public override void Stop()
    {
        //执行父类stop方法
        base.Stop();

        // Stops the running child and all later ones; with three children and m_curIndex 1,
        // children 1 and 2 are stopped.
        for (int i = 0; i < m_childAct.Count; i++)
        {
            if (i >= m_curIndex && m_childAct[i] != null)
            {
                m_childAct[i].Stop();
            }
        }

        // Moving the index to the end makes IsAllFinish true, so no further child is started.
        m_curIndex = m_childAct.Count;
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
        m_playing = false;
        for (int i = 0; i < m_childAct.Count; i++)
        {
            if (m_childAct[i] != null)
            {
                m_childAct[i].Release();
            }
        }
        m_childAct.Clear();
    }

    #endregion

    /// <summary>
    /// 子节点执行完成回调
    /// </summary>
    public override void OnChildActFinishCallBack(Act act)
    {
        base.OnChildActFinishCallBack(act);
        // The index advances on any child's report without checking which act sent it, so only the
        // running child should call back.
        m_curIndex++;
        PlayNextAct();
    }


    #region private
    //播放下一个Act
    private void PlayNextAct()
    {
        if (m_curIndex < m_childAct.Count && m_childAct[m_curIndex] != null)
        {
            m_childAct[m_curIndex].BeginPlay();
        }

        // An empty list gives 0 >= 0 here, so Play finishes at once.
        if (IsAllFinish())
        {
            Finish();
        }
    }
    private bool IsAllFinish()
    {
        return m_curIndex >= m_childAct.Count;
    }
    #endregion
}
