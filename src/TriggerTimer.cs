/*
 * Fires the trigger delayTime after Start by scheduling it through vp_Timer from InitTrigger. The
 * timer handle is cancelled when the trigger fires.
 */
using UnityEngine;
using UnityEngine.Events;

public class TriggerTimer : TriggerBase
{
    public float delayTime;
    private vp_Timer.Handle timer = new vp_Timer.Handle();

    public override void InitTrigger()
    {
        base.InitTrigger();
        vp_Timer.In(delayTime, delegate ()
         {
             timer.Cancel();
             OnTrigger();
         }, timer);
    }

}
