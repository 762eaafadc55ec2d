/*
 * Plays the entry animation of a collection image. Awake finds the image, hides it at zero scale,
 * and builds an optional background with particles and a star layer. ColleEntryNew animates the
 * image in, while ColleEntryReview jumps straight to the same end state.
 */
using UnityEngine;
using DG.Tweening;

public class StarReportColleBase : MonoBehaviour {
    [ReadOnly]
    public Transform colleImgTrans;//沿用
    [ReadOnly]
    public SpriteRenderer colleBG;
    [ReadOnly]
    public Transform colleBGStars;
    public GameObject backgroudPrefab;

    private GameObject backgroudObj;
    private ParticleSystem[] particles;
    private Sequence colleSeq;
    private float colleImgDuration = 10f;//動畫時間
    private float colleImgEndScale = 1.2f;//動畫終點比例
    private Vector3 defScale = Vector3.one;

    /// <summary>
    /// If the child is missing, the null access throws and is logged. colleImgTrans then stays
    /// null, so both entry methods do nothing.
    /// </summary>
    private void Awake() {
        try {
            colleImgTrans = transform.FindChild("ColleImage");
            defScale = colleImgTrans.localScale;
            colleImgTrans.localScale = Vector3.zero;
        } catch {
            Debug.LogError("StarReportColleBase ref ERROR: " + name);
        }
        if (null == backgroudPrefab) {
            Debug.LogWarning("StarReportColleBase no Bg? : " + name);
        }
        if (null == backgroudObj && null != backgroudPrefab) {
            backgroudObj = TSUtil.InstantiateForUGUI(backgroudPrefab, transform);
            particles = backgroudObj.GetComponentsInChildren<ParticleSystem>();
            Transform tempBg = backgroudObj.transform.FindChild("SpaceBG");
            if (null != tempBg) {
                colleBG = tempBg.GetComponent<SpriteRenderer>();
                colleBG.enabled = false;
            }
            colleBGStars = backgroudObj.transform.FindChild("SpaceStars");
            if (null != colleBGStars) {
                colleBGStars.localScale = Vector3.zero;
            }
        }
    }
    /// <summary>
    /// After a 0.5 s wait, the callbacks start the scale tween and the background star scale. The
    /// appended move to y 25 runs over eTime alongside them, because callbacks take no time.
    /// </summary>
    public void ColleEntryNew(float eTime, AnimationCurve aCurve) {
        if (null != colleImgTrans) {
            colleBG.enabled = true;
            colleSeq = DOTween.Sequence();
            colleSeq.AppendInterval(0.5f);
            colleSeq.AppendCallback(() => {
                ColleScaleEntry(eTime, aCurve);
            });
            if (null != colleBGStars) {
                colleSeq.AppendCallback(() => {
                    colleBGStars.DOScale(1, eTime);
                });
            }
            colleSeq.Append(colleImgTrans.DOLocalMoveY(25f, eTime));
            colleSeq.SetAutoKill(true);
        }
    }
    /// <summary>
    /// Sets the end positions and scales directly, with no tween.
    /// </summary>
    public void ColleEntryReview(float eTime) {
        if (null != colleImgTrans) {
            colleBG.enabled = true;
            if (null != colleBGStars) {
                colleBGStars.localScale = Vector3.one;
            }
            colleImgTrans.localScale = defScale;
            colleImgTrans.localPosition = new Vector3(0f, 25, 0f);
        }
    }
    /// <summary>
    /// Killing earlier tweens on the transform first keeps two scale tweens from fighting. When the
    /// curve-driven growth ends, ColleScaleIdle slowly enlarges the image to 1.2 times its default
    /// scale over 10 s.
    /// </summary>
    private void ColleScaleEntry(float entryTime, AnimationCurve curve) {
        if (null != colleImgTrans) {
            DOTween.Kill(colleImgTrans, false);
            colleImgTrans.DOScale(defScale, entryTime).SetEase(curve).OnComplete(ColleScaleIdle).SetAutoKill(true);
        }
    }
    private void ColleScaleIdle() {
        if (null != colleImgTrans) {
            DOTween.Kill(colleImgTrans, false);
            Vector3 colleEndScale = defScale * colleImgEndScale;
            colleImgTrans.DOScale(colleEndScale, colleImgDuration).SetAutoKill(true);
        }
    }
    public void EnableParticles(bool isShow) {
        if (particles == null) {
            return;
        }
        for (int i = 0; i < particles.Length; i++) {
            particles[i].gameObject.SetActive(isShow);
        }
    }
}
