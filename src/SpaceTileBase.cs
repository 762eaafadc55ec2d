/*
 * Holds one tile of the scrolling star field. Each tile keeps groups of serialized star placements
 * and turns them into pooled StarBase objects only while a group lies near the world origin.
 * SpaceLayerBase calls Init once, then calls UpdateBases whenever visibility changes. When the
 * layer wraps a tile from one edge of its grid to the other, it moves the tile with SetLocalPosX
 * and SetLocalPosY. StarBaseData.starBase is the shared state: a non-null value means a live
 * StarBase is showing that entry, and UpdateBases, FreeAllStarPool and StarBase.End all read or
 * clear it.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SpaceTileBaseGroup {//先橫向，再縱向
    public SpaceTileBase[] verticals;
}
public class SpaceTileBase : TSBaseBehaviour {
    [HideInInspector]
    public Vector3 defaultLocPos;
    /// <summary>
    /// Offset of the tile from where it sat when Awake ran; after the layer wraps a tile, this
    /// changes by whole tile widths or heights.
    /// </summary>
    public Vector3 deltaDefLocPos {
        get {
            return cacheTrans.localPosition - defaultLocPos;
        }
    }
    public StarBaseDataGroup[] starBaseDataGroups;
    private SpaceLayerBase layerBase;
    private void Awake() {
        defaultLocPos = cacheTrans.localPosition;
    }
    /// <summary>
    /// Must run before UpdateBases, which reads the layer's sortingLayerID when spawning stars.
    /// </summary>
    public void Init(SpaceLayerBase layer) {
        layerBase = layer;
    }
    public void UpdateBases(bool canShow) {
        var nowGameData = GameDataController.Instance;
        for (int i = 0; i < starBaseDataGroups.Length; i++) {
            Vector2 realCenter = new Vector2(cacheTrans.position.x + starBaseDataGroups[i].center.x, cacheTrans.position.y + starBaseDataGroups[i].center.y);
            // A group whose center falls outside the groupDisX by groupDisY box around the world
            // origin has its live stars ended. For example, with groupDisX 10, a tile at x 8 and a
            // center.x of 3 give 11, so that group is hidden.
            if (Math.Abs(realCenter.x) > nowGameData.groupDisX || Math.Abs(realCenter.y) > nowGameData.groupDisY) {
                //關掉重置
                StarBaseData[] resetBaseDatas = starBaseDataGroups[i].starBaseDatas;
                for (int k = 0; k < resetBaseDatas.Length; k++) {
                    if (null != resetBaseDatas[k].starBase) {
                        resetBaseDatas[k].starBase.End();
                    }
                }
                continue;
            }
            bool isFreePostMode = SaveInfoManager.Instance.playerInfo.postMode == EnumPostMode.FREE;
            StarBaseData[] baseDatas = starBaseDataGroups[i].starBaseDatas;
            for (int k = 0; k < baseDatas.Length; k++) {
                if (canShow) {
                    Vector3 starWorldPos = cacheTrans.position + baseDatas[k].localPos;
                    // Squared distance of the star from the world origin in the XY plane; a star
                    // at (3, 4) gives 25. The name and lock controllers compare this value against
                    // squared thresholds.
                    float nowSqrDis = Vector2.SqrMagnitude(new Vector2(starWorldPos.x, starWorldPos.y));
                    // A star that is already spawned is only refreshed, so repeated calls never
                    // spawn a second object for the same entry.
                    if (null != baseDatas[k].starBase) {//基本參考
                        baseDatas[k].starBase.UpdateBase(nowSqrDis);
                        continue;
                    }
                    var nowData = GoogleDataManager.Instance.starGoogleDataView.GetData(baseDatas[k].starId);
                    if (nowData == null) {
                        Debug.LogError("SpaceTimeBase UpdateBases googleData null: " + baseDatas[k].starId);
                        continue;
                    }
                    // In free post mode the Earth entry is not spawned at all.
                    if (isFreePostMode && nowData.starId.Equals(ConstValue.EARTH_STARID)) {
                        continue;
                    }
                    // Stars with no mission data are spawned without a check; the others are
                    // spawned only once their mission group passes the save check.
                    if (nowData.missionData == null || SaveInfoManager.Instance.CheckMissionGroup(nowData.missionData.missionGroup)) {//顯示
                        GameObject getObj = nowGameData.starPool.GetPoolObject();
                        StarBase getBase = getObj.GetComponent<StarBase>();
                        if (null != getBase) {
                            // Init links baseDatas[k].starBase to this object, and the next line
                            // reads that link.
                            getBase.Init(cacheTrans, baseDatas[k], layerBase.sortingLayerID, 0, nowData);
                            baseDatas[k].starBase.UpdateBase(nowSqrDis);
                        }
                    }
                } else {
                    // When the layer is hidden, each live star in a group inside the box is ended.
                    if (null != baseDatas[k].starBase) {
                        baseDatas[k].starBase.End();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Moves only one axis, so the layer can wrap a tile horizontally without changing its row
    /// height, and the other way round.
    /// </summary>
    public void SetLocalPosX(float setX) {
        Vector3 pos = cacheTrans.localPosition;
        pos.x = setX;
        cacheTrans.localPosition = pos;
    }
    public void SetLocalPosY(float setY) {
        Vector3 pos = cacheTrans.localPosition;
        pos.y = setY;
        cacheTrans.localPosition = pos;
    }
    /// <summary>
    /// Linear search that returns the first entry with the key. SpaceLayerBase asks each tile in
    /// turn until one returns non-null.
    /// </summary>
    public StarBaseData GetStarBaseData(int starKey) {
        for (int i = 0; i < starBaseDataGroups.Length; i++) {
            var nowDatas = starBaseDataGroups[i].starBaseDatas;
            for (int k = 0; k < nowDatas.Length; k++) {
                if (nowDatas[k].starKey == starKey) {
                    return nowDatas[k];
                }
            }
        }
        return null;
    }
    public StarBaseData GetStarBaseData(string starId) {
        for (int i = 0; i < starBaseDataGroups.Length; i++) {
            var nowDatas = starBaseDataGroups[i].starBaseDatas;
            for (int k = 0; k < nowDatas.Length; k++) {
                if (nowDatas[k].starId.Equals(starId)) {
                    return nowDatas[k];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Ends every live star on this tile and clears each link, so a later UpdateBases spawns fresh
    /// objects.
    /// </summary>
    public void FreeAllStarPool() {
        for (int i = 0; i < starBaseDataGroups.Length; i++) {
            var nowDatas = starBaseDataGroups[i].starBaseDatas;
            for (int k = 0; k < nowDatas.Length; k++) {
                if (null != nowDatas[k].starBase) {
                    nowDatas[k].starBase.End();
                    nowDatas[k].starBase = null;
                }
            }
        }
    }
    /// <summary>
    /// Uses the tile's current world position, so the result follows the layer as it scrolls.
    /// </summary>
    public Vector3 GetStarBaseDataNowWorldPos(StarBaseData starBaseData) {
        return starBaseData.localPos + cacheTrans.position;
    }
    public bool CheckIncludeStarBaseData(StarBaseData starBaseData) {
        for (int i = 0; i < starBaseDataGroups.Length; i++) {
            var nowDatas = starBaseDataGroups[i].starBaseDatas;
            for (int k = 0; k < nowDatas.Length; k++) {
                if (nowDatas[k].Equals(starBaseData)) {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Adds nearby stars to getList at random until the list reaches confusedStarMaxCnt. The break
    /// leaves only the inner loop, but the count check at each step stops additions from later
    /// groups too.
    /// </summary>
    public void GetClosedStars(StarBaseData target, List<StarBaseData> getList) {
        for (int i = 0; i < starBaseDataGroups.Length; i++) {
            StarBaseData[] nowDatas = starBaseDataGroups[i].starBaseDatas;
            for (int k = 0; k < nowDatas.Length; k++) {
                if (ReferenceEquals(target, nowDatas[k])) {
                    continue;
                }
                if (getList.Count >= GameDataController.Instance.confusedStarMaxCnt) {
                    break;
                }
                // Range(0, 100) returns 0 to 99, so a confusedCreatePercent of 30 passes for 31 of
                // the 100 values.
                if (UnityEngine.Random.Range(0, 100) <= GameDataController.Instance.confusedCreatePercent) {
                    Vector3 pos = target.worldPos - nowDatas[k].worldPos;
                    // Compares stored worldPos values rather than the tile's transform. A
                    // candidate counts when both axis gaps are within confusedStarDisX and
                    // confusedStarDisY.
                    if (GameDataController.Instance.confusedStarDisX >= Math.Abs(pos.x) && GameDataController.Instance.confusedStarDisY >= Math.Abs(pos.y)) {
                        getList.Add(nowDatas[k]);
                    }
                }
            }
        }
    }
}
