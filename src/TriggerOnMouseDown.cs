/*
 * Fires the trigger when the object's 2D collider is clicked, through Unity's OnMouseDown.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Collider2D))]
public class TriggerOnMouseDown : TriggerBase
{
    private void OnMouseDown()
    {
        OnTrigger();
    }
}
