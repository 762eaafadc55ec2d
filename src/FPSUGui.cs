using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Development overlay: shows the frame rate in a UI text.
/// </summary>
public class FPSUGui : MonoBehaviour
{
    public Text fpsText;

    void Update()
    {
        fpsText.text = string.Format("{0:0} FPS", 1f / Time.unscaledDeltaTime);
    }
}
