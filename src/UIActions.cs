/*
 * Three UIAct subclasses that animate a RectTransform's color, position or uniform scale by adding
 * a uTools tween component when Play runs. Each one stores its target and values in the
 * constructor. Play copies the inherited easeType and loopStyle into the new tween and routes the
 * tween's onFinished to Finish. Stop disables the tween, leaving the target wherever it had
 * reached. Release destroys the component and drops the RectTransform reference.
 */
using UnityEngine;
using uTools;

/// <summary>
/// Tweens the color from m_startColor to m_endColor over m_duration seconds.
/// </summary>
internal class UIActColor : UIAct
{
    RectTransform m_rectTransform;
    Color m_startColor;
    Color m_endColor;
    float m_duration;


    uTweenColor m_tweenColor;


    public UIActColor(RectTransform _rectTransform, Color _startColor, Color _endColor, float _duration)
    {
        m_rectTransform = _rectTransform;
        m_startColor = _startColor;
        m_endColor = _endColor;
        m_duration = _duration;
    }


    public override void Play()
    {
        base.Play();

        // The tween is added to the target's GameObject only here, so constructing the act changes
        // nothing until Play, and destroying the target also removes the tween.
        m_tweenColor = m_rectTransform.gameObject.AddComponent<uTweenColor>();
        m_tweenColor.easeType = easeType;

        m_tweenColor.loopStyle = loopStyle;
        m_tweenColor.from = m_startColor;
        m_tweenColor.to = m_endColor;
        m_tweenColor.duration = m_duration;
        // Completion is reported through this act's Finish override, which simply defers to
        // UIAct.Finish.
        m_tweenColor.onFinished.AddListener(() =>
        {
            Finish();
        });

        m_tweenColor.Play(PlayDirection.Forward);
    }

    public override void Stop()
    {
        if (null != m_tweenColor)
        {
            // A disabled component no longer gets Update calls, so the color stays at whatever
            // value the tween had reached.
            m_tweenColor.enabled = false;
        }
        base.Stop();
    }

    public override void Finish()
    {
        base.Finish();
    }

    public override void Release()
    {
        // After Release, m_rectTransform is null, so calling Play again on the same act would
        // throw.
        base.Release();
        if (null != m_tweenColor)
        {
            UnityEngine.GameObject.Destroy(m_tweenColor);
        }
        m_rectTransform = null;

    }

}

/// <summary>
/// Moves the target from m_startPosition to m_endPosition over m_duration seconds, with the same
/// Play, Stop and Release lifecycle as UIActColor.
/// </summary>
internal class UIActPosition : UIAct
{
    RectTransform m_rectTransform;
    Vector3 m_startPosition;
    Vector3 m_endPosition;
    float m_duration;


    uTweenPosition m_tweenPosition;



    public UIActPosition(RectTransform _rectTransform, Vector3 _startPosition, Vector3 _endPosition, float _duration)
    {
        m_rectTransform = _rectTransform;
        m_startPosition = _startPosition;
        m_endPosition = _endPosition;
        m_duration = _duration;
    }


    public override void Play()
    {
        base.Play();

        // Each Play adds a new uTweenPosition to the target; the field keeps the newest one, and
        // that is the one Stop and Release act on.
        m_tweenPosition = m_rectTransform.gameObject.AddComponent<uTweenPosition>();
        m_tweenPosition.easeType = easeType;

        m_tweenPosition.loopStyle = loopStyle;
        m_tweenPosition.from = m_startPosition;
        m_tweenPosition.to = m_endPosition;
        m_tweenPosition.duration = m_duration;
        m_tweenPosition.onFinished.AddListener(() =>
        {
            Finish();
        });

        m_tweenPosition.Play(PlayDirection.Forward);
    }

    public override void Stop()
    {
        if (null != m_tweenPosition)
        {
            m_tweenPosition.enabled = false;
        }
        base.Stop();
    }

    public override void Finish()
    {
        base.Finish();
    }

    public override void Release()
    {
        base.Release();
        if (null != m_tweenPosition)
        {
            UnityEngine.GameObject.Destroy(m_tweenPosition);
        }
        m_rectTransform = null;

    }

}

/// <summary>
/// Scales the target uniformly: a float s becomes Vector3.one * s, so going from 0.5 to 1 grows the
/// target from (0.5, 0.5, 0.5) to (1, 1, 1).
/// </summary>
internal class UIActScale : UIAct
{
    RectTransform m_rectTransform;
    float m_startScale;
    float m_endScale;
    float m_duration;


    uTweenScale m_tweenScale;



    public UIActScale(RectTransform _rectTransform, float _startScale, float _endScale, float _duration)
    {
        m_rectTransform = _rectTransform;
        m_startScale = _startScale;
        m_endScale = _endScale;
        m_duration = _duration;
    }


    public override void Play()
    {
        base.Play();

        m_tweenScale = m_rectTransform.gameObject.AddComponent<uTweenScale>();
        m_tweenScale.easeType = easeType;

        m_tweenScale.loopStyle = loopStyle;
        m_tweenScale.from = Vector3.one * m_startScale;
        m_tweenScale.to = Vector3.one * m_endScale;
        m_tweenScale.duration = m_duration;
        // onFinished is replaced with a new UnityEvent before the listener is added, so only this
        // act's Finish is attached to it, unlike in the color and position acts.
        m_tweenScale.onFinished = new UnityEngine.Events.UnityEvent();

        m_tweenScale.onFinished.AddListener(() =>
        {
            Finish();
        });

        m_tweenScale.Play(PlayDirection.Forward);
    }

    public override void Stop()
    {
        if (null != m_tweenScale)
        {
            m_tweenScale.enabled = false;
        }
        // The tween is disabled first so that it stops updating before the base Stop runs.
        base.Stop();
    }

    public override void Finish()
    {
        base.Finish();
    }

    public override void Release()
    {
        base.Release();
        if (null != m_tweenScale)
        {
            UnityEngine.GameObject.Destroy(m_tweenScale);
        }
        m_rectTransform = null;

    }

}
