/*
 * Keeps an ordered list of child Act nodes that subclasses play in their own way, one after
 * another or all at once. Adding a child hooks its finish callback to OnChildActFinishCallBack,
 * which subclasses override to track progress. The m_playing flag is set and cleared by
 * subclasses, and while it is set the list cannot be changed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 行为节点列表
/// </summary>
public class ActList : Act
{
    /// <summary>
    /// True between a subclass's Play and its Finish, Stop or Release; while it is set, every add
    /// and remove call logs an error and does nothing.
    /// </summary>
    public bool m_playing = false;
    #region Public Method
    //-----------------新增------------
    //新增单个子节点
    public void AddChildAct(Act act)
    {
        if (act == null)
        {
            Debug.LogError("行为节点为空");
            return;
        }
        if (m_playing)
        {
            Debug.LogError("行为正在播放中，不能新增子节点");
            return;
        }
        else
        {
            // A child already in the list is skipped, so adding it twice neither duplicates it nor
            // registers its callback again.
            if (m_childAct.Contains(act) == false)
            {
                //一个行为节点可以和多个Actlist关联但是他只有一次回调
                act.SetFinishCallBack(OnChildActFinishCallBack);
                m_childAct.Add(act);
                Debug.Log("新增行为节点");
            }
        }
    }
    //新增多个行为节点
    public void AddChildAct(List<Act> actList)
    {
        if (actList == null)
        {
            Debug.LogError("行为节点列表为空");
            return;
        }
        if (m_playing)
        {
            Debug.LogError("行为正在播放中，不能新增子节点列表");
            return;
        }
        for (int i = 0; i < actList.Count; i++)
        {
            // Each element goes through the single-act overload, so a null element logs an error
            // and the loop moves on to the next one.
            AddChildAct(actList[i]);
        }
    }
    //------------------------



    //------------移除---------
    public void RemoveChildAct(Act act)
    {
        if (act == null)
        {
            Debug.LogError("要移除的子节点为null");
            return;
        }
        if (m_playing)
        {
            Debug.LogError("行为正在播放，不能移除子节点");
            return;
        }
        else
        {
            // Removal leaves in place the finish callback that AddChildAct set on the act.
            if (m_childAct.Contains(act))
            {
                m_childAct.Remove(act);
            }
        }

    }
    public void RemoveChildAct(List<Act> listAct)
    {
        if (listAct == null)
        {
            Debug.LogError("行为节点列表为空");
            return;
        }
        if (m_playing)
        {
            Debug.LogError("行为正在播放中，不能移除子节点列表");
            return;
        }
        for (int i = 0; i < listAct.Count; i++)
        {
            RemoveChildAct(listAct[i]);
        }
    }
    //-----------------------------


    #endregion

    #region virtual
    public virtual void OnChildActFinishCallBack(Act act)
    {

    }
    #endregion

    #region private

    public List<Act> m_childAct = new List<Act>();
    #endregion
}
