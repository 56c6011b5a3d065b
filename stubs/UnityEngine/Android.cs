// Stand-in for the Unity engine's Android bridge, that is, for the device: each call is printed
// and kept in Calls; a call that returns a Java object returns a new stand-in, any other the
// type's default. AndroidJavaProxy.Invoke calls the C# method of that name, as the Java side does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Every call made through the bridge, as "class.method(args)".</summary>
        public static readonly List<string> Calls = new List<string>();
        public readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Record("new", args);
        }

        AndroidJavaObject(string className, bool result) { this.className = className; }

        protected string Record(string method, object[] args)
        {
            string call = className + "." + method + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject j ? j.className : a?.ToString() ?? "null")) + ")";
            Calls.Add(call);
            Console.WriteLine("Android " + call);
            return call;
        }

        static T Result<T>(string method)
        {
            return typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)) ? (T)(object)new AndroidJavaObject(method, true) : default(T);
        }

        public void Call(string methodName, params object[] args) { Record(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { Record(methodName, args); return Result<T>(methodName); }
        public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { Record(methodName, args); return Result<T>(methodName); }
        public T GetStatic<T>(string fieldName) { Record(fieldName, new object[0]); return Result<T>(fieldName); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(this, args) as AndroidJavaObject;
        }
    }
}
