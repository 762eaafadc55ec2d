/*
 * Describes one star: StarBaseData is its serialized placement in a tile, and StarBase is the
 * pooled scene object that displays it. SpaceTileBase fetches a pooled object and calls Init. Init
 * copies the sprite from a prefab looked up by starId, applies the entry's color and scale, links
 * data and object to each other, and sets up ownership and the name label. While the object is
 * active, FixedUpdate periodically passes the squared distance to the world origin through
 * UpdateBase to StarNameController and StarLockController. End breaks the link and deactivates the
 * object so the pool can reuse it.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using TypeSafe;
using UnityEngine;
[Serializable]
public class StarBaseData {
    public string starId;
    public int starKey = -1;//在遊戲中的編號
    /// <summary>
    /// 單一星球父物件下的LocalPosition
    /// </summary>
    public Vector3 localPos;
    /// <summary>
    /// 當下這個時間段的世界座標，並非序列化資料，而是參考某一基底算出來的值
    /// </summary>
    public Vector3 worldPos;
    public Color starColor = Color.white;
    public Vector3 picScale;//自定義單一星球大小
    /// <summary>
    /// 顯示為地球/星雲(pc版)用
    /// </summary>
    public bool forPc;
    /// <summary>
    /// Runtime back-link to the live object. Init sets it and End clears it, and SpaceTileBase
    /// treats null as not spawned.
    /// </summary>
    [HideInInspector]
    public StarBase starBase;
}
[Serializable]
public class StarBaseDataGroup {
    public StarBaseData[] starBaseDatas;
    //該組物件組的中心點(相對位置)
    public Vector2 center;
}
public class TempStarBaseDataGroup {
    public List<StarBaseData> starBaseDatas = new List<StarBaseData>();
    public Vector2 center;
}
public class StarBase : TSBaseBehaviour {
    public StarBaseData starBaseData;
    public SpriteRenderer starPic;
    [HideInInspector]
    public float nowSqrDis;
    [HideInInspector]
    public bool isOwn;
    [HideInInspector]
    public StarLockController starLockCtrl;
    private StarNameController starNameCtrl;
    [NonSerialized]
    private StarGoogleData _StarGoogleData;
    /// <summary>
    /// Looked up lazily by the object's name. Init renames the object to starId and also caches the
    /// passed data directly; End clears that cache for the next reuse.
    /// </summary>
    public StarGoogleData starGoogleData {
        get {
            if (_StarGoogleData == null) {
                _StarGoogleData = GoogleDataManager.Instance.starGoogleDataView.GetData(name);
            }
            return _StarGoogleData;
        }
    }
    private PathMove pathMove;
    private const float updateTimeMax = 0.1f;
    /// <summary>
    /// Counts down in FixedUpdate. With a 0.02 s fixed step, UpdateBase runs on about every fifth
    /// step.
    /// </summary>
    private float updateTime = updateTimeMax;
    private void Awake() {
        starPic = GetComponentInChildren<SpriteRenderer>();
        pathMove = GetComponentInChildren<PathMove>();
        if (null != pathMove) {
            pathMove.PlayPath();
        }
        starNameCtrl = GetComponent<StarNameController>();
        starLockCtrl = GetComponent<StarLockController>();
    }
    private void FixedUpdate() {
        updateTime -= Time.fixedDeltaTime;
        if (updateTime <= 0) {
            updateTime = updateTimeMax;
            // Distance is measured in world XY only, which matches the value SpaceTileBase
            // computes when it spawns the star.
            float sqrDis = Vector2.SqrMagnitude(new Vector2(cacheTrans.position.x, cacheTrans.position.y));
            UpdateBase(sqrDis);
        }
    }
    public void Init(Transform parentTrans, StarBaseData baseData, int sortingGroupId, int sortingOrder, StarGoogleData googleData) {
        // The prefab serves only as a template for the sprite. An early return here leaves the
        // pooled object without a link to the data.
        GameObject orgObject = ResourceManager.Instance.GetSpaceStar(baseData.starId);
        if (null == orgObject) {
            Debug.LogError("StarBase Init Error:" + baseData.starId);
            return;
        }
        StarBase orgBase = orgObject.GetComponent<StarBase>();
        if (null == orgBase) {
            Debug.LogError("StarBase Init locStarData null:" + baseData.starId);
            return;
        }
        if (null == orgBase.starPic) {
            Debug.LogError("StarBase Init locStarData.starPic null:" + baseData.starId);
            return;
        }
        starBaseData = baseData;
        starBaseData.starBase = this;
        //Transform转
        cacheTrans.parent = parentTrans;
        cacheTrans.localPosition = starBaseData.localPos;
        cacheTrans.localRotation = Quaternion.identity;
        name = starBaseData.starId;
        //SpriteRender转
        starPic.sprite = orgBase.starPic.sprite;
        starPic.sortingLayerID = sortingGroupId;
        starPic.sortingOrder = sortingOrder;
        starPic.color = starBaseData.starColor;
        starPic.transform.localScale = starBaseData.picScale;
        _StarGoogleData = googleData;//這邊是保險用，因為可能不做此動作，會參考成其他的
        // Both calls need starBaseData and the cached sheet data set above, so they must stay
        // after those assignments.
        ResetOwn();
        ResetStarName();
        cacheGameObj.SetActive(true);
    }
    /// <summary>
    /// The link is cleared through starBaseData before that field is nulled. After End,
    /// starGoogleData looks the data up again by name on its next access.
    /// </summary>
    public void End() {
        _StarGoogleData = null;
        starBaseData.starBase = null;
        starBaseData = null;
        cacheGameObj.SetActive(false);
        starLockCtrl.UnLock();
        starNameCtrl.FreeStarName();
    }
    public void ResetOwn() {
        isOwn = SaveInfoManager.Instance.CheckOwnStarInfo(this);
    }
    public void UpdateBase(float sqrDis) {
        // Resetting the timer means a call from SpaceTileBase postpones the next FixedUpdate
        // refresh by a full interval.
        updateTime = updateTimeMax;
        nowSqrDis = sqrDis;
        starNameCtrl.ShowStarName(sqrDis);
        starLockCtrl.CheckLock(sqrDis);
    }
    public void ResetStarName() {
        bool isStarShowName = false;
        string starName = string.Empty;
        if (GameController.Instance.isTutorial) {
            // The label number is the star's index in the tutorial key list plus
            // TUTORIAL_EARTHLIKE_CNT. At index 2, the label shows SYSTEM_STAR_NAME followed by
            // that count plus 2.
            int keyIndex = SaveInfoManager.Instance.playerInfo.tutorialStarKeys.FindIndex(t => t == starBaseData.starKey);
            if (keyIndex != -1) {
                isStarShowName = true;
                starName = string.Format("{0}-{1}", ConstValue.SYSTEM_STAR_NAME, ConstValue.TUTORIAL_EARTHLIKE_CNT + keyIndex);//強迫顯示地球係教學關卡
            }
        } else if (SaveInfoManager.Instance.CheckOwnStarInfo(this)) {
            isStarShowName = true;
            // An owned star of a type not listed here gets an empty label that is still marked as
            // shown. Each as-cast yields null when the saved info is of another type, which also
            // leaves the label empty.
            switch (starGoogleData.starType) {
                case EnumStarType.Exoplanet:
                case EnumStarType.Unknown:
                    CollectionInfo getInfo = SaveInfoManager.Instance.GetStarInfo(starGoogleData, starBaseData) as CollectionInfo;
                    if (getInfo != null) {
                        starName = string.Format("{0}\n{1}", getInfo.planetName, getInfo.systemName);
                    }
                    break;
                case EnumStarType.Dead:
                case EnumStarType.DeadWithPlanet:
                    StarInfo getStarInfo = SaveInfoManager.Instance.GetStarInfo(starGoogleData, starBaseData) as StarInfo;
                    if (getStarInfo != null) {
                        starName = string.Format("{0}", getStarInfo.systemName);
                    }
                    break;
                case EnumStarType.FoundSolar:
                case EnumStarType.FoundLisa:
                    SolarInfo getSolarInfo = SaveInfoManager.Instance.GetStarInfo(starGoogleData, starBaseData) as SolarInfo;
                    if (getSolarInfo != null) {
                        starName = string.Format("{0}\n{1}", getSolarInfo.planetName, getSolarInfo.systemName);
                    }
                    break;
            }
        }
        starNameCtrl.Init(isStarShowName, starName);
    }
    /// <summary>
    /// True exactly when the name label is marked to show, which ResetStarName sets for owned or
    /// tutorial stars.
    /// </summary>
    public bool CheckScanned() {
        return starNameCtrl.isShow;
    }
    /// <summary>
    /// Divides the star's position within the layer by layerSpeed, undoing the multiply in
    /// SpaceLayerBase.MoveToPos. A star at (1,0) on a tile at (4,0) with speed 2 gives (2.5,0),
    /// which MoveToPos turns into a layer target of (-5,0). A zero speed falls back to 1.
    /// </summary>
    public Vector3 GetPosForFocusStar() {
        SpaceLayerBase getBase = GetComponentInParent<SpaceLayerBase>();
        SpaceTileBase getTile = GetComponentInParent<SpaceTileBase>();
        float layerSpeed = getBase.layerSpeed != 0f ? getBase.layerSpeed : 1;
        return (cacheTrans.localPosition + getTile.cacheTrans.localPosition) / layerSpeed;
    }
}
