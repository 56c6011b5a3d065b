/*
 * Runs a single traffic-light cycle as a coroutine started from Start, then fires the trigger
 * once. Red is lit for redTime, then yellow for yellowTime, then green for greenTime; lamps that
 * are off show at half intensity. The trigger fires when the green time ends, and the cycle does
 * not repeat.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

public class TriggerLight : TriggerBase
{
    public float redTime;
    public float yellowTime;
    public float greenTime;

    public SpriteRenderer redSprite;
    public SpriteRenderer yellowSprite;
    public SpriteRenderer greenSprite;
    /// <summary>
    /// Replaces the base InitTrigger without calling it, so triggerMaxCount keeps its inspector
    /// value.
    /// </summary>
    public override void InitTrigger()
    {
        StartCoroutine(Light());
    }

    public IEnumerator Light()
    {
        yield return null;
        redSprite.color = Color.red;
        yellowSprite.color = new Color(0.5f, 0.5f, 0);
        greenSprite.color = new Color(0, 0.5f, 0);
        yield return new WaitForSeconds(redTime);
        redSprite.color = new Color(0.5f, 0, 0);
        yellowSprite.color = Color.yellow;
        yield return new WaitForSeconds(yellowTime);
        yellowSprite.color = new Color(0.5f, 0.5f, 0);
        greenSprite.color = Color.green;
        yield return new WaitForSeconds(greenTime);
        OnTrigger();
    }
}
