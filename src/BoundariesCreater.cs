using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The boundary lines of a section area. PlayLines blinks them a few times and leaves them hidden.
/// </summary>
public class BoundariesCreater : MonoBehaviour
{
    public List<GameObject> lines = new List<GameObject>();
    public int blinkCount = 3;
    public float blinkTime = 0.2f;

    private Sequence lineSeq;

    /// <summary>
    /// A new call restarts the blink from the beginning.
    /// </summary>
    public void PlayLines()
    {
        if (null != lineSeq)
        {
            lineSeq.Kill();
        }
        lineSeq = DOTween.Sequence();
        for (int i = 0; i < blinkCount; i++)
        {
            lineSeq.AppendCallback(() => ShowLines(true));
            lineSeq.AppendInterval(blinkTime);
            lineSeq.AppendCallback(() => ShowLines(false));
            lineSeq.AppendInterval(blinkTime);
        }
    }

    private void ShowLines(bool isShow)
    {
        for (int i = 0; i < lines.Count; i++)
        {
            lines[i].SetActive(isShow);
        }
    }
}
