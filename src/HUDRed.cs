using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Turns the space HUD's graphics to the hot colour over hotDuration; they stay hot afterwards.
/// </summary>
public class HUDRed : MonoBehaviour
{
    public List<Graphic> hudGraphics = new List<Graphic>();
    public Color hotColor = Color.red;
    public float hotDuration = 1f;

    private Tweener hotTw;

    public void SetHot()
    {
        if (null != hotTw)
        {
            hotTw.Kill();
        }
        // Each graphic blends from its own colour, so differently tinted parts all end on hotColor.
        Color[] fromColors = new Color[hudGraphics.Count];
        for (int i = 0; i < hudGraphics.Count; i++)
        {
            fromColors[i] = hudGraphics[i].color;
        }
        hotTw = DOVirtual.Float(0f, 1f, hotDuration, value =>
        {
            for (int i = 0; i < hudGraphics.Count; i++)
            {
                hudGraphics[i].color = Color.Lerp(fromColors[i], hotColor, value);
            }
        });
    }
}
