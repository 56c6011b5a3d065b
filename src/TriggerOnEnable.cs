using UnityEngine;
using UnityEngine.Events;

public class TriggerOnEnable : TriggerBase
{
    public float delayTime;
    private vp_Timer.Handle timer = new vp_Timer.Handle();

    /// <summary>
    /// Each time the component is enabled, passes delayTime and a callback that fires the trigger
    /// to vp_Timer, reusing one timer handle.
    /// </summary>
    void OnEnable()
    {
        vp_Timer.In(delayTime, delegate ()
        {
            timer.Cancel();
            OnTrigger();
        }, timer);
    }

}
