using UnityEngine;

/// <summary>
/// Base behaviour that caches its own Transform and GameObject on first use.
/// </summary>
public class TSBaseBehaviour : MonoBehaviour
{
    private Transform _cacheTrans;
    private GameObject _cacheGameObj;

    public Transform cacheTrans
    {
        get
        {
            if (null == _cacheTrans)
            {
                _cacheTrans = transform;
            }
            return _cacheTrans;
        }
    }

    public GameObject cacheGameObj
    {
        get
        {
            if (null == _cacheGameObj)
            {
                _cacheGameObj = gameObject;
            }
            return _cacheGameObj;
        }
    }
}
