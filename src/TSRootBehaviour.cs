using UnityEngine;

/// <summary>
/// Root behaviour of a scene. Instance is the scene's object of this type, looked up the first time
/// it is asked for; it is null while the scene has none, and looked up again once that one is
/// destroyed.
/// </summary>
public class TSRootBehaviour<T> : TSBaseBehaviour where T : TSRootBehaviour<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }
}
