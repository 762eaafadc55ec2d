/*
 * Holds only public inspector fields: a SpaceController, a prefab with a count, a tile, an
 * AreaCreater and option flags. It has no logic.
 */
using UnityEngine;

public class SpaceEditor:MonoBehaviour {
    public SpaceController spaceCtrl;
    public int CreateCnt;
    public GameObject CreatePrefab;
    public SpaceTileBase tileBase;
    public AreaCreater areaCreater;
    public bool isRandomRotation;
    public bool forPc;
    public int StarBaseDataGroupbyTileCount = 10;
}
