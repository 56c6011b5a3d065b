/*
 * Fires the trigger when a solid collision or a trigger overlap ends with an object named
 * targetName or targetName2. It is the exit counterpart of TriggerCollision.
 */
using UnityEngine;
using UnityEngine.Events;

public class TriggerCollisionExit : TriggerBase
{
    public string targetName = "Unit";
    public string targetName2 = "Unit";
    public override void InitTrigger()
    {
        base.InitTrigger();
        // Replaces the inspector limit at Start, so every exit can fire.
        triggerMaxCount = int.MaxValue;
    }

    private void OnCollisionExit2D(Collision2D collision2d)
    {
        Debug.LogError("collision exit 2d " + collision2d.gameObject.name);
        // The names must match exactly, so an object with any other name, including a renamed
        // instance, is ignored.
        if (collision2d.gameObject.name == targetName || collision2d.gameObject.name == targetName2)
        {
            OnTrigger();
        }
    }

    private void OnTriggerExit2D(Collider2D collider2D)
    {
        Debug.LogError("collider2D exit 2d " + collider2D.gameObject.name);
        if (collider2D.gameObject.name == targetName || collider2D.gameObject.name == targetName2)
        {
            OnTrigger();
        }
    }
}
