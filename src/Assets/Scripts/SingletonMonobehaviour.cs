/*
 * Gives each subclass one shared instance, reached through Instance. The getter, under a lock,
 * finds an existing T in the scene or creates a new GameObject named after the type and adds T to
 * it. Awake destroys the whole GameObject of a later duplicate, and OnDestroy clears the cached
 * reference so the next access searches again.
 */
using UnityEngine;

public class SingletonMonobehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static readonly object lockInstance = new object();

    private static T instance;
    public static T Instance
    {
        get
        {
            lock (lockInstance)
            {
                if (instance == null)
                {
                    instance = (T)FindObjectOfType(typeof(T));

                    if (instance == null)
                    {
                        GameObject singleton = new GameObject();
                        instance = singleton.AddComponent<T>();
                        singleton.name = typeof(T).ToString();
                    }
                }

                return instance;
            }
        }
    }

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
    }

    // Make sure the instance isn't referenced anymore when the user quit, just in case.
    private void OnDestroy()
    {
        if (this == instance)
        {
            instance = null;
        }
    }
}
