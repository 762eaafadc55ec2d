using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpaceLayerBase : TSBaseBehaviour {
    [HideInInspector]
    public int sortingLayerID;
    public SpaceTileBaseGroup[] tiles;
    public float widthOfTile;
    public float heightOfTile;
    public float layerSpeed = 1f;
    public EnumSpaceLayerFilter filterType;
    public EnumSpaceLayerMissionState missionState;
    public EnumSpaceLayerStarsType layerStarsType;
    private bool isShowTiles = true;
    private float nowLeftBorder;
    private int nowLeftIdx;
    private float nowRightBorder;
    private int nowRightIdx;
    private float nowBottomBorder;
    private int nowBottomIdx;
    private float nowTopBorder;
    private int nowTopIdx;
    private Rigidbody layerRigidbody;
    private void Awake() {
        layerRigidbody = cacheGameObj.GetComponent<Rigidbody>();
        if (null == layerRigidbody) {
            layerRigidbody = cacheGameObj.AddComponent<Rigidbody>();
        }
        layerRigidbody.useGravity = false;
        ResetLayer();
    }
    private void Update() {
        if (tiles.Length <= 1) {
            return;
        }
        if (-cacheTrans.localPosition.x < nowLeftBorder) {//向左前進
            nowLeftBorder -= widthOfTile;
            nowRightBorder -= widthOfTile;
            for (int i = 0; i < tiles[nowRightIdx].verticals.Length; i++) {
                tiles[nowRightIdx].verticals[i].SetLocalPosX(nowLeftBorder);
            }
            nowLeftIdx = nowRightIdx;
            nowRightIdx -= 1;
            if (nowRightIdx < 0) {
                nowRightIdx = tiles.Length - 1;
            }
#if DEF_DISABLE_DEBUGLOG
#else
            Debug.Log("動態前進：左");
#endif
        }
        if (-cacheTrans.localPosition.x > nowRightBorder) {//向右前進
            nowLeftBorder += widthOfTile;
            nowRightBorder += widthOfTile;
            for (int i = 0; i < tiles[nowLeftIdx].verticals.Length; i++) {
                tiles[nowLeftIdx].verticals[i].SetLocalPosX(nowRightBorder);
            }
            nowRightIdx = nowLeftIdx;
            nowLeftIdx += 1;
            if (nowLeftIdx >= tiles.Length) {
                nowLeftIdx = 0;
            }
#if DEF_DISABLE_DEBUGLOG
#else
            Debug.Log("動態前進：右");
#endif
        }
        if (-cacheTrans.localPosition.y < nowBottomBorder) {//向下
            nowBottomBorder -= heightOfTile;
            nowTopBorder -= heightOfTile;
            for (int i = 0; i < tiles.Length; i++) {
                tiles[i].verticals[nowTopIdx].SetLocalPosY(nowBottomBorder);
            }
            nowBottomIdx = nowTopIdx;
            nowTopIdx -= 1;
            if (nowTopIdx < 0) {
                nowTopIdx = tiles[0].verticals.Length - 1;
            }
#if DEF_DISABLE_DEBUGLOG
#else
            Debug.Log("動態前進：下");
#endif
        }
        if (-cacheTrans.localPosition.y > nowTopBorder) {//向上
            nowBottomBorder += heightOfTile;
            nowTopBorder += heightOfTile;
            for (int i = 0; i < tiles.Length; i++) {
                tiles[i].verticals[nowBottomIdx].SetLocalPosY(nowTopBorder);
            }
            nowTopIdx = nowBottomIdx;
            nowBottomIdx += 1;
            if (nowBottomIdx >= tiles[0].verticals.Length) {
                nowBottomIdx = 0;
            }
#if DEF_DISABLE_DEBUGLOG
#else
            Debug.Log("動態前進：上");
#endif
        }
    }
    public void Init() {
        cacheGameObj.SetActive(true);
        for (int i = 0; i < tiles.Length; i++) {
            for (int k = 0; k < tiles[i].verticals.Length; k++) {
                tiles[i].verticals[k].Init(this);
            }
        }
    }
    public void ResetMissionState(bool isFinalMission, bool isTutorial, bool isFirstStar) {
        isShowTiles = false;
        switch (missionState) {
            case EnumSpaceLayerMissionState.ALWAYS:
                isShowTiles = true;
                break;
            case EnumSpaceLayerMissionState.FINAL_ON:
                if (isFinalMission) {
                    isShowTiles = true;
                }
                break;
            case EnumSpaceLayerMissionState.FINAL_OFF:
                if (isFinalMission == false) {
                    isShowTiles = true;
                }
                break;
            case EnumSpaceLayerMissionState.TUTORIAL:
                if (isTutorial) {
                    isShowTiles = true;
                }
                break;
            case EnumSpaceLayerMissionState.FIRST_STAR_TUTORIAL:
                if (isFirstStar) {
                    isShowTiles = true;
                }
                break;
        }
    }
    public void UpdateTiles() {
        bool isShow = false;
        if (isShowTiles) {
            switch (filterType) {
                case EnumSpaceLayerFilter.ALWAYS:
                    isShow = true;
                    break;
                case EnumSpaceLayerFilter.FILTER_ON:
                    if (GameController.Instance.enableFilter) {
                        isShow = true;
                    }
                    break;
                case EnumSpaceLayerFilter.FILTER_OFF:
                    if (GameController.Instance.enableFilter == false) {
                        isShow = true;
                    }
                    break;
            }
        }
        for (int i = 0; i < tiles.Length; i++) {
            for (int k = 0; k < tiles[i].verticals.Length; k++) {
                tiles[i].verticals[k].cacheGameObj.SetActive(isShow);
                tiles[i].verticals[k].UpdateBases(isShow);
            }
        }
    }
    public void ResetLayer() {
        nowLeftBorder = 0f;
        nowRightBorder = (tiles.Length - 1) * widthOfTile;
        nowBottomBorder = 0f;
        nowTopBorder = (tiles[0].verticals.Length - 1) * heightOfTile;
        nowLeftIdx = 0;
        nowRightIdx = tiles.Length - 1;
        nowBottomIdx = 0;
        nowTopIdx = tiles[0].verticals.Length - 1;
        cacheTrans.localPosition = Vector3.zero;
        for (int i = 0; i < tiles.Length; i++) {
            for (int k = 0; k < tiles[i].verticals.Length; k++) {
                tiles[i].verticals[k].cacheTrans.localPosition = new Vector3(i * widthOfTile, k * heightOfTile, 0f);
            }
        }
    }
    public void MoveToPos(Vector3 pos, Action callback) {
        Vector3 movePos = -pos * layerSpeed;
        cacheTrans.DOMove(movePos, 0.5f).SetEase(Ease.OutQuad).OnComplete(() => {
            if (callback != null) {
                callback();
            }
        });
    }
    public void AddForce(Vector3 move, float drag) {
        layerRigidbody.drag = drag;
        layerRigidbody.AddForce(move * layerSpeed, ForceMode.Acceleration);
    }
    public StarBaseData GetStarBaseData(int starKey) {
        StarBaseData getData = null;
        for (int i = 0; i < tiles.Length; i++) {
            for (int k = 0; k < tiles[i].verticals.Length; k++) {
                getData = tiles[i].verticals[k].GetStarBaseData(starKey);
                if (getData != null) {
                    return getData;
                }
            }
        }
        return null;
    }
    public StarBaseData GetStarBaseData(string starId) {
        StarBaseData getData = null;
        for (int i = 0; i < tiles.Length; i++) {
            for (int k = 0; k < tiles[i].verticals.Length; k++) {
                getData = tiles[i].verticals[k].GetStarBaseData(starId);
                if (getData != null) {
                    return getData;
                }
            }
        }
        return null;
    }
    public SpaceTileBase GetTileBaseData(StarBaseData starBaseData) {
        for (int i = 0; i < tiles.Length; i++) {
            for (int k = 0; k < tiles[i].verticals.Length; k++) {
                if (tiles[i].verticals[k].CheckIncludeStarBaseData(starBaseData)) {
                    return tiles[i].verticals[k];
                }
            }
        }
        return null;
    }
    public void FreeAllStarPool() {
        for (int i = 0; i < tiles.Length; i++) {
            for (int k = 0; k < tiles[i].verticals.Length; k++) {
                tiles[i].verticals[k].FreeAllStarPool();
            }
        }
    }
    public void GetClosedStars(StarBaseData target, List<StarBaseData> getList) {
        if (layerStarsType != EnumSpaceLayerStarsType.STARS) {
            return;
        }
        for (int i = 0; i < tiles.Length; i++) {
            for (int k = 0; k < tiles[i].verticals.Length; k++) {
                if (getList.Count >= GameDataController.Instance.confusedStarMaxCnt) {
                    break;
                }
                tiles[i].verticals[k].GetClosedStars(target, getList);
            }
        }
    }
}
