/*
 * Loads prefabs and sprites from Resources using fixed folder paths. Avatar sprites are loaded on
 * first use and kept, and star prefabs are cached by name in a dictionary. Item and IAP sprite
 * sheets are reloaded into jagged arrays on each lookup, and the other getters load directly.
 * FreeUnusedResources drops the star and sheet caches, then asks Unity to unload unreferenced
 * assets and runs a garbage collection.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class ResourceManager : Singleton<ResourceManager>
{
    const string spaceStarsPath = "SpaceStars/";
    const string cutscenePath = "CinemaCutscene/";

    UnityEngine.Sprite[] _CacheAvatars;

    Dictionary<string, GameObject> spaceStarPrefabs = new Dictionary<string, GameObject>();

    const int iapImgCount = 2;
    const int itemImgCount = 3;

    public Sprite[][] cacheIAPItemImgs = new Sprite[iapImgCount][];
    Sprite[][] cacheItemImgs = new Sprite[itemImgCount][];

    public Sprite[] cacheAvatars {
        get {
            if (_CacheAvatars == null) {
                _CacheAvatars = Resources.LoadAll<Sprite>("Avatar/Avatars");
            }
            return _CacheAvatars;
        }
    }
    
    //! 釋放不再使用的資源
    public void FreeUnusedResources() {
        // GetItemImg and GetIAPItemImg recreate these arrays when they are null; the avatar cache
        // is not cleared here.
        cacheIAPItemImgs = null;
        cacheItemImgs = null;
        spaceStarPrefabs.Clear();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public GameObject GetStarReportCollPrefab(string starId)
    {
        return Resources.Load<GameObject>("StarReports/" + starId);
    }

    public GameObject GetSpaceStar(string starName)
    {
        GameObject spaceStar = null;
        // A failed load stores null under the name, so a missing star is not tried again until
        // FreeUnusedResources clears the dictionary.
        if (!spaceStarPrefabs.TryGetValue(starName, out spaceStar))
        {
            spaceStar = Resources.Load<GameObject>(spaceStarsPath + starName);
            spaceStarPrefabs.Add(starName, spaceStar);
        }
        return spaceStar;
    }

    public Sprite GetAvatarImg(string imgName)
    {
        // Linear search by sprite name: the first match is returned, and null means no sprite has
        // that name.
        for (int i = 0; i < cacheAvatars.Length; i++)
        {
            if (cacheAvatars[i].name.Equals(imgName))
            {
                return cacheAvatars[i];
            }
        }

        return null;

    }

    public Sprite GetItemImg(string imgName)
    {
        if (cacheItemImgs == null)
            cacheItemImgs = new Sprite[itemImgCount][];

        // Sheets ItemImg_0 to ItemImg_2 are loaded and searched in order, stopping at the first
        // match. Example: a sprite in sheet 1 loads sheets 0 and 1 and never touches sheet 2.
        for (int i = 0; i < cacheItemImgs.Length; i++)
        {
            cacheItemImgs[i] = Resources.LoadAll<Sprite>("ItemImgs/ItemImg_" + i);

            if (cacheItemImgs[i] == null)
            {
                Debug.LogError("Resource GetItemImg null: " + i);
                continue;
            }

            for (int j = 0; j < cacheItemImgs[i].Length; j++)
            {
                if (cacheItemImgs[i][j].name.Equals(imgName))
                {
                    return cacheItemImgs[i][j];
                }
            }
        }

        return null;
    }

    public GameObject GetCutscene(string cutsceneName)
    {
        return Resources.Load<GameObject>(cutscenePath + cutsceneName);
    }

    public GameObject GetCutsceneMovie(string cutsceneMovie)
    {
        return Resources.Load<GameObject>("CutsceneMovies/" + cutsceneMovie);
    }

    public Sprite GetIAPItemImg(string imgName)
    {
        if (cacheIAPItemImgs == null)
            cacheIAPItemImgs = new Sprite[iapImgCount][];

        // Same search over IAPImgs_0 and IAPImgs_1.
        for (int i = 0; i < cacheIAPItemImgs.Length; i++)
        {
            cacheIAPItemImgs[i] = Resources.LoadAll<Sprite>("IAPItemImgs/IAPImgs_" + i);

            if (cacheIAPItemImgs[i] == null)
            {
                Debug.LogError("Resource GetIAPItemImg null: " + i);
                continue;
            }

            for (int j = 0; j < cacheIAPItemImgs[i].Length; j++)
            {
                if (cacheIAPItemImgs[i][j].name.Equals(imgName))
                {
                    return cacheIAPItemImgs[i][j];
                }
            }
        }

        return null;
    }
}
