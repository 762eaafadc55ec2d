/*
 * On Awake, instantiates the steamManager prefab under this object and gives the copy the prefab's
 * name.
 */
using UnityEngine;

public class SteamChecker : MonoBehaviour
{
    public GameObject steamManager;

    public bool useInEditor;

    void Awake()
    {
        GameObject obj = TSUtil.Instantiate(steamManager, transform, true, true);
        obj.name = steamManager.name;
    }
}
