/*
 * Moves targetObject's local position between starPos and endPos using two reusable DOTween
 * tweeners: a forward leg to endPos and a backward leg to starPos. Each tweener is built the first
 * time it is needed and kept after it completes, so later calls restart it instead of building a
 * new one. With haveCallBack set, the end of the forward leg starts the backward leg, and the end
 * of the backward leg calls Play again when loop is on, which gives a back-and-forth cycle. Before
 * one leg starts, the other is completed if it is still running, so the two never move the
 * transform at once.
 */
using DG.Tweening;
using UnityEngine;

public class EventTweenPosition : MonoBehaviour
{
    public GameObject targetObject;
    public Ease forwardEase = Ease.Linear;
    public Ease backwardEase = Ease.Linear;
    /// <summary>
    /// Null until that leg is first played; after that the same tweener is reused.
    /// </summary>
    Tweener forwardTweener; Tweener backwardTweener;
    public Vector3 starPos; public Vector3 endPos;
    public float forwardTime; public float backwardTime;
    public bool loop; public bool playOnStart;
    public bool haveCallBack = true;

    private void Start()
    {
        if (playOnStart)
        {
            Play();
        }
    }

    public void Play()
    {
        // The first call only builds the tweener, and DOTween's default autoplay starts it; later
        // calls rewind it and play it again.
        if (forwardTweener == null)
        {
            forwardTweener = GetForwardTweener();
        }
        else
        {
            if (backwardTweener != null && backwardTweener.IsPlaying())
            {
                // Completing the backward leg snaps the object to starPos, so the forward leg does
                // not fight a tween that is still running.
                backwardTweener.Complete();
            }
            forwardTweener.Restart();
        }
    }

    public void PlayForward()
    {
        if (forwardTweener == null)
        {
            forwardTweener = GetForwardTweener();
        }
        else
        {
            if (backwardTweener != null && backwardTweener.IsPlaying())
            {
                backwardTweener.Complete();
            }
            forwardTweener.Restart();
        }
    }

    public void PlayBackward()
    {
        if (backwardTweener == null)
        {
            backwardTweener = GetBackwardTweener();
        }
        else
        {
            if (forwardTweener != null && forwardTweener.IsPlaying())
            {
                forwardTweener.Complete();
            }
            backwardTweener.Restart();
        }
    }

    Tweener GetForwardTweener()
    {
        // Auto-kill is turned off so the tweener survives completion and Restart can reuse it.
        Tweener t = targetObject.transform.DOLocalMove(endPos, forwardTime).SetAutoKill(false);
        if (haveCallBack)
        {
            t = t.OnComplete(OnForwardTweenerComplete);
        }
        return t.SetEase(forwardEase);
    }

    Tweener GetBackwardTweener()
    {
        Tweener t = targetObject.transform.DOLocalMove(starPos, backwardTime).SetAutoKill(false);
        if (haveCallBack)
        {

            t = t.OnComplete(OnBackwardTweenerComplete);
        }
        return t.SetEase(backwardEase);
    }

    /// <summary>
    /// Registered only when haveCallBack was set at build time; it chains the backward leg directly
    /// after the forward one.
    /// </summary>
    void OnForwardTweenerComplete()
    {
        if (backwardTweener == null)
        {
            backwardTweener = GetBackwardTweener();
        }
        else
        {
            backwardTweener.Restart();
        }
        Debug.Log("OnForwardTweenerComplete");
    }

    void OnBackwardTweenerComplete()
    {
        Debug.Log("OnBackwardTweenerComplete");
        // With loop on, the cycle repeats: endPos, starPos, endPos and so on until loop is
        // cleared.
        if (loop)
        {
            Play();
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Pressing P replays the forward leg from any point, the same as calling Play.
        if (Input.GetKeyDown(KeyCode.P))
        {
            Play();
        }
    }
}
