using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The status line of the star scan. The scan animation changes it; ResetText puts back the text it
/// had when the scan screen was made, before each new scan.
/// </summary>
public class UIStarScanStatusText : MonoBehaviour
{
    public Text statusText;

    private string defaultText;

    void Awake()
    {
        defaultText = statusText.text;
    }

    public void ResetText()
    {
        statusText.text = defaultText;
    }
}
