/*
 * Each time the component is disabled, passes delayTime and a callback that fires the trigger to
 * vp_Timer, reusing one timer handle.
 */
using UnityEngine;
using UnityEngine.Events;

public class TriggerOnDisable : TriggerBase
{
    public float delayTime;
    private vp_Timer.Handle timer = new vp_Timer.Handle();

    void OnDisable()
    {
        vp_Timer.In(delayTime, delegate ()
        {
            timer.Cancel();
            OnTrigger();
        }, timer);
    }

}
