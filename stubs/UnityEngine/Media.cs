// Stand-in for the Unity engine: animator values, audio sources, sprites, the camera and the
// video player. Not the engine: nothing is drawn, played or decoded.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps the parameter values it is given.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public bool GetBool(string name) { return values.TryGetValue(name, out object v) && (bool)v; }
        public float GetFloat(string name) { return values.TryGetValue(name, out object v) ? (float)v : 0; }
    }

    /// <summary>Plays while its clip's length has not passed (or for ever, looped).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool mute;
        public float pitch = 1;
        private float started = -1;
        public void Play() { started = Time.time; }
        public void Stop() { started = -1; }
        public bool isPlaying { get { return clip != null && started >= 0 && (loop || Time.time - started < clip.length); } }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>An orthographic camera.</summary>
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = orthographicSize * 2, w = h * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * w, c.y + (p.y / Screen.height - 0.5f) * h, c.z + p.z);
        }
    }
}

namespace UnityEngine.Video
{
    /// <summary>No video is decoded: a played clip reaches its end on the next frame.</summary>
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public string url;
        public bool isPlaying { get; private set; }
        public void Play()
        {
            isPlaying = true;
            Engine.Later(() => { isPlaying = false; loopPointReached?.Invoke(this); });
        }
    }
}
