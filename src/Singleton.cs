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
            if (Singleton<T>.mInstance == null)
            {
                Singleton<T>.mInstance = (global::UnityEngine.Object.FindObjectOfType(typeof(T)) as T); ;
                if (Singleton<T>.mInstance == null)
                {
                    Singleton<T>.mInstance = new GameObject("Singleton of " + typeof(T).ToString(), new System.Type[]
                    {
                        typeof(T)
                    }).GetComponent<T>();
                }
            }
            return Singleton<T>.mInstance;
        }
        set
        {
            Singleton<T>.mInstance = value;
        }
    }
}
