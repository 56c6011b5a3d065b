/*
 * Fires when an object named targetName enters this trigger collider while its world x is less
 * than this object's, that is, from the left. An object at exactly the same x does not fire it.
 */
using UnityEngine;
using UnityEngine.Events;

public class TriggerCollisionLeft : TriggerBase
{
    public string targetName = "Unit";
    public override void InitTrigger()
    {
        base.InitTrigger();
        triggerMaxCount = int.MaxValue;
    }

    private void OnTriggerEnter2D(Collider2D collider2d)
    {
        Debug.LogError("collider2d " + collider2d.gameObject.name);
        if (collider2d.gameObject.name == targetName && collider2d.gameObject.transform.position.x < transform.position.x)
        {
            OnTrigger();
        }
    }
}
