/*
 * Fires the trigger when a 2D collision or trigger overlap begins with an object whose name
 * exactly matches targetName or targetName2. Both physics callbacks apply the same name test, so
 * the component works with solid colliders and trigger colliders alike.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Collider2D))]
public class TriggerCollision : TriggerBase
{
    public string targetName = "Unit";
    public string targetName2 = "Unit";


    public override void InitTrigger()
    {
        base.InitTrigger();
        // This runs at Start, so it replaces any limit set in the inspector and leaves firing
        // unlimited.
        triggerMaxCount = int.MaxValue;
    }

    private void OnCollisionEnter2D(Collision2D collision2d)
    {
        Debug.LogError("collision2d " + collision2d.gameObject.name);
        if (collision2d.gameObject.name == targetName || collision2d.gameObject.name == targetName2)
        {
            OnTrigger();
        }
    }

    private void OnTriggerEnter2D(Collider2D collider2d)
    {
        Debug.LogError("collider2d " + collider2d.gameObject.name);
        if (collider2d.gameObject.name == targetName || collider2d.gameObject.name == targetName2)
        {
            OnTrigger();
        }
    }

}
