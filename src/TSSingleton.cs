using UnityEngine;

/// <summary>
/// A manager that exists once. Instance returns the one in the scene, or makes it on its own object,
/// kept across scene loads, the first time it is asked for.
/// </summary>
public class TSSingleton<T> : MonoBehaviour where T : TSSingleton<T>
{
    private static T _instance;

    /// <summary>
    /// True once the instance is destroyed or the application quits, until Instance gives a live one
    /// again; teardown code checks it before touching the manager.
    /// </summary>
    public static bool applicationIsQuitting { get; private set; }

    public static T Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = FindObjectOfType<T>();
                if (null == _instance)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(obj);
                    _instance = obj.AddComponent<T>();
                }
                applicationIsQuitting = false;
            }
            return _instance;
        }
    }

    protected virtual void OnDestroy()
    {
        if (ReferenceEquals(this, _instance))
        {
            applicationIsQuitting = true;
        }
    }

    protected virtual void OnApplicationQuit()
    {
        applicationIsQuitting = true;
    }
}
