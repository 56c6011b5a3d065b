// Shared reset of the one in-process world: engine, Singleton caches, platform, Android calls, working folder.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class World
{
    /// <summary>Host.Reset, every Singleton&lt;T&gt;.Instance to null, platform and network as at start, Android calls cleared, 60 fps.</summary>
    public static void Reset()
    {
        Host.Reset();
        foreach (Type t in typeof(GameCtrl).Assembly.GetTypes().Where(t => t.BaseType != null && t.BaseType.IsGenericType
            && t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>)))
            t.BaseType.GetProperty("Instance").SetValue(null, null);
        Application.platform = RuntimePlatform.LinuxPlayer;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.targetFrameRate = -1;
        AndroidJavaObject.Calls.Clear();
    }

    /// <summary>Runs in a fresh temp working directory (PlayerPrefs lives under it) until disposed.</summary>
    public static IDisposable InTempDir()
    {
        string old = Directory.GetCurrentDirectory();
        string dir = Path.Combine(Path.GetTempPath(), "w" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Directory.SetCurrentDirectory(dir);
        return new Back(() => Directory.SetCurrentDirectory(old));
    }

    sealed class Back : IDisposable
    {
        readonly Action a;
        public Back(Action a) { this.a = a; }
        public void Dispose() { a(); }
    }
}
