using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One planet slot of the star scan: its percentage text rolls random values while the scan runs,
/// then shows percentValue (a 0-1 fraction, shown like the star report's score).
/// </summary>
public class ExoBase : MonoBehaviour
{
    public Image planetImg;
    public Text percentText;

    [HideInInspector]
    public float percentValue;

    private bool isRandomPercent;

    void Update()
    {
        if (isRandomPercent)
        {
            SetPercentText(Random.Range(0f, 1f));
        }
    }

    public void SetColor(Color color)
    {
        planetImg.color = color;
        percentText.color = color;
    }

    public void EnableRandomPercent(bool isEnable)
    {
        isRandomPercent = isEnable;
    }

    public void ShowRealPercent()
    {
        SetPercentText(percentValue);
    }

    private void SetPercentText(float value)
    {
        percentText.text = string.Format("{0:00.00}%", value * 100);
    }
}
