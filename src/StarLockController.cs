/*
 * Decides whether its star shows the lock marker. StarBase.UpdateBase passes the squared distance
 * on each refresh. Within sqrLockDis, the star takes the lock only if there is no target or the
 * current target's last distance is larger, and only if GameController accepts it; a pooled marker
 * is then attached. While the star is locked, the marker color follows the cooldown and scan
 * state. Out of range, or when StarBase.End runs, the lock is released, and Background stars are
 * skipped.
 */
using UnityEngine;

public class StarLockController : MonoBehaviour {
    /// <summary>
    /// Last squared distance, which other stars read to compare against the current target.
    /// </summary>
    private float dis;
    private Transform cacheTrans;
    private UILockBase lockBase;
    private StarBase parentBase;
    void Awake() {
        cacheTrans = transform;
        parentBase = GetComponentInParent<StarBase>();
    }
    public void CheckLock(float sqrDis) {//從星球來的事件
        if (parentBase.starGoogleData.starType == EnumStarType.Background) {
            return;
        }
        dis = sqrDis;
        if (GameDataController.Instance.sqrLockDis >= sqrDis) {//鎖定顯示
            if (null == lockBase || !lockBase.cacheGameObj.activeSelf) {
                if (null == GameController.Instance.lockTarget || GameController.Instance.lockTarget.starLockCtrl.dis > dis) {//別人沒定過較近才鎖
                    if (GameController.Instance.SetNewLockTarget(parentBase)) {//判斷成功，進入設定
                        lockBase = UIRootController.Instance.uiLockPool.GetPoolObject().GetComponent<UILockBase>();
                        lockBase.EffectLock(true, cacheTrans);
                    }
                }
            } else {
                UpdateLock();
            }
        } else {//解除鎖定
            UnLock();
        }
    }
    public void UnLock() {
        if (null != lockBase) {
            lockBase.EffectLock(false, cacheTrans);
            lockBase = null;
            GameController.Instance.CheckUnLockTarget(parentBase);
        }
    }
    private void UpdateLock() {
        if (GameController.Instance.CheckLockCoolDown(parentBase) && !parentBase.CheckScanned()) {
            lockBase.SetLockColor();
        } else {
            lockBase.SetDefColor();
        }
    }
}
