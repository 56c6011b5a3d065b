/*
 * Lazily provides one shared component per type T. The first Instance read looks for an existing T
 * in the loaded scenes. Failing that, it creates a GameObject named after T with T attached and
 * caches it in a static field, which the setter can replace.
 */
using UnityEngine;
public class Singleton<T> : MonoBehaviour where T : class, new()
{
    private static T mInstance;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(T)) as T;
                if (mInstance == null)
                {
                    mInstance = new GameObject("Singleton of " + typeof(T).ToString(), typeof(T)).GetComponent<T>();
                }
            }
            return mInstance;
        }
        set
        {
            mInstance = value;
        }
    }
}
