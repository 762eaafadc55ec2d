using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Entry of the star report: fades the report in and plays its planet picture. A review (from the
/// room) shows the picture at rest; a new star plays its picture's entry before calling back; Earth
/// plays the entry without the data panel.
/// </summary>
public class UIStarReportEntry : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    /// <summary>
    /// The bars and texts of the report, hidden for Earth.
    /// </summary>
    public GameObject dataPanel;
    public float fadeDuration = 0.5f;
    public float colleEntryTime = 1f;
    public AnimationCurve colleEntryCurve;

    private StarReportController reportCtrl;
    private Sequence entrySeq;

    void Awake()
    {
        reportCtrl = GetComponentInParent<StarReportController>();
    }

    public void EntryReview()
    {
        StartEntry(true);
        reportCtrl.PlayColleEntryReview(colleEntryTime);
    }

    public void EntryNew(Action callback)
    {
        StartEntry(true);
        reportCtrl.PlayColleEntryNew(colleEntryTime, colleEntryCurve);
        EndEntry(callback);
    }

    public void EntryEnd(Action callback)
    {
        StartEntry(false);
        reportCtrl.PlayColleEntryNew(colleEntryTime, colleEntryCurve);
        EndEntry(callback);
    }

    private void StartEntry(bool showData)
    {
        if (null != entrySeq)
        {
            entrySeq.Kill();
        }
        dataPanel.SetActive(showData);
        reportCtrl.EnableColleBaseParticles(true);
        canvasGroup.alpha = 0;
        entrySeq = DOTween.Sequence();
        entrySeq.Append(canvasGroup.DOFade(1, fadeDuration));
    }

    /// <summary>
    /// The callback runs once the fade and the picture's entry are both over.
    /// </summary>
    private void EndEntry(Action callback)
    {
        float rest = colleEntryTime - fadeDuration;
        if (rest > 0)
        {
            entrySeq.AppendInterval(rest);
        }
        entrySeq.AppendCallback(() =>
        {
            if (null != callback)
            {
                callback();
            }
        });
    }
}
