using UnityEngine;

/// <summary>
/// 触发条件基类, TriggerBase 按 conditionType 组合它的 conditionList
/// </summary>
public class BaseCondition : MonoBehaviour
{
    public virtual bool VerifyCondition()
    {
        return true;
    }
}
