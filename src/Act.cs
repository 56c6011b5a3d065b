/// <summary>
/// Base class for a timed action. BeginPlay schedules Play once, after the delay set through SetDely.
/// Finish runs the finish callback only once, and Release clears the
/// callback, the timer and the delay only once. Subclasses override Play, Stop, Finish and Release;
/// the m_finish and m_release flags stop Finish and Release from repeating until Play clears them.
/// </summary>
public class Act
{
    public delegate void OnFinishCallBack(Act act);

    private OnFinishCallBack m_finishCallBack;

    private vp_Timer.Handle m_timer = new vp_Timer.Handle();

    private float m_delayTime;
    private bool m_finish;
    private bool m_release;

    public void BeginPlay()
    {
        // Stop and Release drop the handle; a new one keeps this play cancellable.
        if (null == m_timer)
        {
            m_timer = new vp_Timer.Handle();
        }
        vp_Timer.In(m_delayTime, new vp_Timer.Callback(Play), m_timer);
    }

    public virtual void Play()
    {
        m_finish = false;
        m_release = false;
    }

    public virtual void Stop()
    {
        // Cancels only a timer that is still pending, then drops the handle.
        if (m_timer != null && m_timer.Active)
        {
            m_timer.Cancel();
            m_timer = null;
        }
    }

    public virtual void Finish()
    {
        if (m_finish)
        {
            return;
        }

        m_finish = true;

        if (m_finishCallBack != null)
        {
            // The callback receives this act, so one handler can serve several acts.
            m_finishCallBack(this);
        }
    }

    public virtual void Release()
    {
        if (m_release)
        {
            return;
        }

        m_release = true;

        m_finishCallBack = null;
        m_timer = null;
        m_delayTime = 0;
    }

    public void SetFinishCallBack(OnFinishCallBack callBack)
    {
        m_finishCallBack = callBack;
    }

    public void SetDely(float delyTime)
    {
        m_delayTime = delyTime;
    }
}
