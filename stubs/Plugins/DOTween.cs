// Stand-in for DOTween (DG.Tweening): Tweener, Ease, TweenCallback and the DOLocalMove shortcut,
// with the calls the scripts chain on it (SetAutoKill, OnComplete, SetEase, IsPlaying, Complete,
// Restart). A tween starts playing when made, moves its transform's local position each frame
// (run by a hidden runner object kept across scene loads), then completes and calls back. Restart
// goes back to the position captured when the tween was made; an auto-killed tween is gone once
// complete.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear }

    public class Tweener
    {
        readonly Transform target;
        readonly Vector3 start, end;
        readonly float duration;
        float elapsed;
        bool playing, killed, autoKill = true;
        TweenCallback onComplete;

        internal Tweener(Transform target, Vector3 end, float duration)
        {
            this.target = target;
            this.start = target.localPosition;
            this.end = end;
            this.duration = duration;
            Play();
        }

        public Tweener SetAutoKill(bool autoKillOnCompletion) { autoKill = autoKillOnCompletion; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tweener SetEase(Ease ease) { return this; }
        public bool IsPlaying() { return playing; }

        // Jumps to the end and calls back, if still playing.
        public void Complete()
        {
            if (!playing) return;
            elapsed = duration;
            Step(0f);
        }

        public void Restart()
        {
            if (killed) return;
            elapsed = 0f;
            if (target) target.localPosition = start;
            Play();
        }

        void Play()
        {
            playing = true;
            Runner.Add(this);
        }

        // Returns false once the tween is no longer playing.
        internal bool Step(float dt)
        {
            if (!playing) return false;
            if (!target) { playing = false; killed = true; return false; }
            elapsed += dt;
            float t = elapsed < duration - 0.0001f ? elapsed / duration : 1f; // float sums fall just short
            target.localPosition = Vector3.Lerp(start, end, t);
            if (t < 1f) return true;
            playing = false;
            killed = autoKill;
            if (onComplete != null) onComplete();
            return playing;
        }

        class Runner : MonoBehaviour
        {
            static Runner instance;
            static readonly List<Tweener> tweens = new List<Tweener>();

            internal static void Add(Tweener t)
            {
                // A new runner when there is none in the running world (Host.Reset forgets objects).
                if (!instance || FindObjectOfType(typeof(Runner)) != instance)
                {
                    tweens.Clear();
                    var go = new GameObject("DOTween");
                    instance = go.AddComponent<Runner>();
                    Object.DontDestroyOnLoad(go);
                }
                if (!tweens.Contains(t)) tweens.Add(t);
            }

            void Update()
            {
                foreach (var t in tweens.ToArray())
                {
                    try { if (!t.Step(Time.deltaTime)) tweens.Remove(t); }
                    catch (System.Exception ex) { tweens.Remove(t); Debug.LogError(ex.ToString()); }
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, endValue, duration);
        }
    }
}
