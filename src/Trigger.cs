/*
 * Base class for components that fire three UnityEvents when a subclass detects its occurrence and
 * calls OnTrigger. Start calls Init, which runs the subclass's InitTrigger, and LateUpdate calls
 * UpdateTrigger every frame. OnTrigger first checks conditionList under conditionType. It fires
 * only while triggerCount is below triggerMaxCount and counts each firing; ResetTrigger clears
 * both trigger and the count.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;

public abstract class TriggerBase : MonoBehaviour
{

    [SerializeField]
    public BoolEvent m_booEvent;

    [SerializeField]
    public VoidEvent m_voidEvent;

    [SerializeField]
    public TransformEvent m_transformEvent;

    /// <summary>
    /// Firing stops once triggerCount reaches this value; the default int.MaxValue leaves it
    /// effectively unlimited.
    /// </summary>
    public int triggerMaxCount = int.MaxValue;

    [HideInInspector]
    public bool trigger;
    public int triggerCount;
    public List<BaseCondition> conditionList;
    public EContitionType conditionType;


    public void Init()
    {
        InitTrigger();
    }

    void Start()
    {
        Init();
    }

    void LateUpdate()
    {
        UpdateTrigger();
    }

    public virtual void InitTrigger()
    {

    }

    public virtual void UpdateTrigger()
    {

    }

    /// <summary>
    /// A failed condition check or a reached limit returns without changing trigger or
    /// triggerCount. For example, with triggerMaxCount 1, the first call fires and sets
    /// triggerCount to 1, and every later call returns early until ResetTrigger runs.
    /// </summary>
    public void OnTrigger()
    {
        if (!VerifyCondition())
        {
            return;
        }
        if (triggerCount < triggerMaxCount)
        {
            TriggerEvent();
        }
        else
        {
            return;
        }
        trigger = true;
        triggerCount++;
    }

    void TriggerEvent()
    {
        if (m_booEvent != null)
        {
            m_booEvent.Invoke(true);
        }

        if (m_voidEvent != null)
        {
            m_voidEvent.Invoke();
        }

        if (m_transformEvent != null)
        {
            // The Transform event receives this trigger's transform.
            m_transformEvent.Invoke(transform);
        }
    }

    public virtual void ResetTrigger()
    {
        trigger = false;
        triggerCount = 0;
    }

    bool VerifyCondition()
    {
        bool result = true;
        // An empty or missing list means the check always passes.
        if (conditionList == null || conditionList.Count < 1)
        {
            return result;
        }
        // AND needs every condition true, OR needs at least one, and NOT needs none. Every
        // condition is evaluated in each mode, with no early exit. Any other conditionType value
        // leaves the result true.
        if (conditionType == EContitionType.AND)
        {
            result = true;
            for (int i = 0; i < conditionList.Count; i++)
            {
                if (!conditionList[i].VerifyCondition())
                {
                    result = false;
                }
            }
        }
        else if (conditionType == EContitionType.OR)
        {
            result = false;
            for (int i = 0; i < conditionList.Count; i++)
            {
                if (conditionList[i].VerifyCondition())
                {
                    result = true;
                }
            }
        }
        else if (conditionType == EContitionType.NOT)
        {
            result = true;
            for (int i = 0; i < conditionList.Count; i++)
            {
                if (conditionList[i].VerifyCondition())
                {
                    result = false;
                }
            }
        }
        return result;
    }
}
