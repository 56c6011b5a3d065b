/// <summary>
/// 条件: 指定的触发器已经触发过, 用来串联触发器
/// </summary>
public class TriggerCondition : BaseCondition
{
    public TriggerBase trigger;

    public override bool VerifyCondition()
    {
        return null != trigger && trigger.trigger;
    }
}
