using UnityEngine;
using DG.Tweening;

/// <summary>
/// Entry of the results screen: the bonus marks for the found cat and dog come in after the
/// results, as bonusCat and bonusDog say when the entry gets there.
/// </summary>
public class UIResultsEntry : MonoBehaviour
{
    [HideInInspector]
    public bool bonusCat;
    [HideInInspector]
    public bool bonusDog;

    public GameObject bonusCatObj;
    public GameObject bonusDogObj;
    public float bonusDelay = 1.5f;

    private Sequence entrySeq;

    void OnEnable()
    {
        bonusCatObj.SetActive(false);
        bonusDogObj.SetActive(false);
        // The flags are read when the bonuses come in, so they may be set after the screen is
        // shown.
        entrySeq = DOTween.Sequence();
        entrySeq.AppendInterval(bonusDelay);
        entrySeq.AppendCallback(() =>
        {
            bonusCatObj.SetActive(bonusCat);
            bonusDogObj.SetActive(bonusDog);
        });
    }

    void OnDisable()
    {
        if (null != entrySeq)
        {
            entrySeq.Kill();
            entrySeq = null;
        }
    }
}
