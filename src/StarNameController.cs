/*
 * Shows the star's name label from a shared pool while isShow is set, fading it with distance. The
 * label is returned when hidden or when StarBase.End calls FreeStarName.
 */
using UnityEngine;

public class StarNameController : TSBaseBehaviour {
    public bool isShow;
    [HideInInspector]
    public GameObject starNameObj;
    private TextMesh textMesh;
    public string showName = "StarName";
    public void Init(bool setShow, string setName) {
        isShow = setShow;
        showName = setName;
    }
    public void ShowStarName(float sqrDis) {
        if (isShow) {
            if (null == starNameObj) {
                starNameObj = GameDataController.Instance.starNamePool.GetPoolObject();
                starNameObj.transform.parent = cacheTrans;
                starNameObj.transform.localPosition = new Vector3(0, 1.2f, 0);
                textMesh = starNameObj.GetComponent<TextMesh>();
                textMesh.text = showName;
            }
            starNameObj.SetActive(true);
            Color nowColor = textMesh.color;
            // Alpha falls linearly with squared distance: sqrDis 4 against sqrStarNameDis 16 gives
            // 0.75. At or past the threshold, alpha drops to zero or below.
            nowColor.a = 1 - (sqrDis / GameDataController.Instance.sqrStarNameDis);
            textMesh.color = nowColor;
            starNameObj.GetComponent<SortingGroup>().ForceResetRenderingOrder();
        } else {
            FreeStarName();
        }
    }
    public void FreeStarName() {
        if (null != starNameObj) {
            starNameObj.SetActive(false);
            starNameObj = null;
            textMesh = null;
        }
    }
}
