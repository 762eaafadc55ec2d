using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of clones of one prefab. An inactive pooled object is free; the caller switches an object
/// on when it uses it and off to give it back.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    public GameObject prefab;
    public List<GameObject> objPool = new List<GameObject>();

    /// <summary>
    /// A free pooled object, or a new inactive clone of the prefab made under the pool.
    /// </summary>
    public GameObject GetPoolObject()
    {
        for (int i = 0; i < objPool.Count; i++)
        {
            if (null != objPool[i] && !objPool[i].activeSelf)
            {
                return objPool[i];
            }
        }
        GameObject clone = Instantiate(prefab, transform, false);
        clone.SetActive(false);
        objPool.Add(clone);
        return clone;
    }

    public T GetPoolObject<T>() where T : Component
    {
        return GetPoolObject().GetComponent<T>();
    }
}
