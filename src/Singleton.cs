using UnityEngine;

/// <summary>
/// A manager that exists once. Instance returns the one in the scene, or makes it on its own object,
/// kept across scene loads, the first time it is asked for.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T _instance;
    private static bool isQuitting;

    /// <summary>
    /// True while the instance is alive. False before it is made, once it is destroyed and once the
    /// application quits, so teardown code can skip a manager that Instance would otherwise make again.
    /// </summary>
    public static bool applicationIsInstance
    {
        get { return !isQuitting && null != _instance; }
    }

    public static T Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = FindObjectOfType<T>();
                if (null == _instance)
                {
                    GameObject holder = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(holder);
                    _instance = holder.AddComponent<T>();
                }
                isQuitting = false;
            }
            return _instance;
        }
    }

    protected virtual void OnApplicationQuit()
    {
        isQuitting = true;
    }
}
