// Stand-in for the vp_Timer plug-in (a scheduler from the UFPS kit): In(delay, callback, handle),
// Callback, Handle.Cancel and Handle.Active, as the scripts call them. A real scheduler on the
// engine loop: a hidden runner object (kept across scene loads) fires each due timer once, in its
// Update, by game time (Time.time).
using System.Collections.Generic;
using UnityEngine;

public static class vp_Timer
{
    public delegate void Callback();

    // Says whether its timer is still pending; reusing it for a new In replaces that timer.
    public class Handle
    {
        internal Entry entry;
        public bool Active { get { return entry != null; } }
        public void Cancel() { if (entry != null) { entry.cancelled = true; entry = null; } }
    }

    internal class Entry { public float due; public Callback callback; public Handle handle; public bool cancelled; }

    static readonly List<Entry> entries = new List<Entry>();
    static Runner runner;

    public static void In(float delay, Callback callback, Handle handle = null)
    {
        // A new runner when there is none in the running world (Host.Reset forgets objects).
        if (!runner || Object.FindObjectOfType(typeof(Runner)) != runner)
        {
            foreach (var old in entries) if (old.handle != null && old.handle.entry == old) old.handle.entry = null;
            entries.Clear();
            var go = new GameObject("vp_Timer");
            runner = go.AddComponent<Runner>();
            Object.DontDestroyOnLoad(go);
        }
        var e = new Entry { due = Time.time + Mathf.Max(0f, delay), callback = callback, handle = handle };
        if (handle != null) { handle.Cancel(); handle.entry = e; }
        entries.Add(e);
    }

    internal class Runner : MonoBehaviour
    {
        void Update()
        {
            foreach (var e in entries.ToArray())
            {
                if (e.cancelled) { entries.Remove(e); continue; }
                if (e.due > Time.time + 1e-5f) continue;
                entries.Remove(e);
                if (e.handle != null && e.handle.entry == e) e.handle.entry = null;
                try { if (e.callback != null) e.callback(); }
                catch (System.Exception ex) { Debug.LogError(ex.ToString()); }
            }
        }
    }
}
