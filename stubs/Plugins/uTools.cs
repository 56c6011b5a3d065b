// Stand-in for the uTools tween plug-in: the uTweenPosition, uTweenScale and uTweenColor components
// and the EaseType, LoopStyle and PlayDirection enums, with the members the scripts use. While
// enabled, a tween moves its value from `from` to `to` over `duration` each frame (Time.deltaTime):
// the local position, the local scale, or the color of the object's Graphic. A Once tween stops at
// its end and invokes onFinished; Loop starts over, PingPong turns back.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace uTools
{
    public enum EaseType { linear }
    public enum LoopStyle { Once, Loop, PingPong }
    public enum PlayDirection { Reverse = -1, Forward = 1 }

    public abstract class uTweener : MonoBehaviour
    {
        public float duration = 1f;
        public EaseType easeType = EaseType.linear;
        public LoopStyle loopStyle = LoopStyle.Once;
        public UnityEvent onFinished = new UnityEvent();
        float factor;
        int direction = 1;

        public void Play(PlayDirection dir)
        {
            direction = (int)dir;
            enabled = true;
        }

        // Back to the start: factor 0, forward, value at `from`.
        public void Reset()
        {
            factor = 0f;
            direction = 1;
            Sample(0f);
        }

        void Update()
        {
            factor += direction * (duration > 0f ? Time.deltaTime / duration : 1f);
            bool ended = direction > 0 ? factor >= 0.9999f : factor <= 0.0001f; // float sums fall just short
            if (ended) factor = direction > 0 ? 1f : 0f;
            if (ended && loopStyle == LoopStyle.Loop) factor = 1f - factor;
            else if (ended && loopStyle == LoopStyle.PingPong) direction = -direction;
            Sample(factor);
            if (ended && loopStyle == LoopStyle.Once)
            {
                enabled = false;
                onFinished.Invoke();
            }
        }

        protected abstract void Sample(float t);
    }

    public class uTweenPosition : uTweener
    {
        public Vector3 from, to;
        protected override void Sample(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
    }

    public class uTweenScale : uTweener
    {
        public Vector3 from = Vector3.one, to = Vector3.one;
        protected override void Sample(float t) { transform.localScale = Vector3.Lerp(from, to, t); }
    }

    public class uTweenColor : uTweener
    {
        public Color from = Color.white, to = Color.white;
        protected override void Sample(float t)
        {
            var g = GetComponent<Graphic>();
            if (g != null) g.color = Color.Lerp(from, to, t);
        }
    }
}
