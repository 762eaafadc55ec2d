using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The space HUD's entry: its parts fade in one after another, the detector and filter parts only
/// once they are unlocked, and the callback runs when the last part is in.
/// </summary>
public class UISpaceHUDEntry : MonoBehaviour
{
    public List<CanvasGroup> entryParts = new List<CanvasGroup>();
    public GameObject detectorPart;
    public GameObject filterPart;
    public float partDuration = 0.2f;

    private Sequence entrySeq;

    /// <summary>
    /// A new call drops the running entry and its callback.
    /// </summary>
    public void HUDEntry(bool enableDetector, bool enableFilter, Action callback)
    {
        if (null != entrySeq)
        {
            entrySeq.Kill();
        }
        detectorPart.SetActive(enableDetector);
        filterPart.SetActive(enableFilter);

        entrySeq = DOTween.Sequence();
        for (int i = 0; i < entryParts.Count; i++)
        {
            entryParts[i].alpha = 0;
            entrySeq.Append(entryParts[i].DOFade(1, partDuration));
        }
        entrySeq.AppendCallback(() =>
        {
            entrySeq = null;
            if (null != callback)
            {
                callback();
            }
        });
    }
}
