using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls a vertical ScrollRect with the mouse wheel, easing to the new position. Code that moves
/// the scroll itself calls Reset afterwards, so the wheel goes on from where the list now is.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class UGUIScrollMouseWheel : MonoBehaviour
{
    public float wheelStep = 0.2f;
    public float smooth = 10f;

    private float targetPos;
    private bool isScrolling;
    private ScrollRect scrollRect
    {
        get { return GetComponent<ScrollRect>(); }
    }

    void Awake()
    {
        Reset();
    }

    void Update()
    {
        float wheel = Input.GetAxis("Mouse ScrollWheel");
        if (wheel != 0)
        {
            // Normalized position 1 is the top, so wheeling up (positive) moves towards 1.
            targetPos += wheel * wheelStep;
            if (targetPos > 1f) targetPos = 1f;
            else if (targetPos < 0f) targetPos = 0f;
            isScrolling = true;
        }
        if (isScrolling)
        {
            float pos = Mathf.Lerp(scrollRect.verticalNormalizedPosition, targetPos, smooth * Time.deltaTime);
            if (Mathf.Abs(pos - targetPos) < 0.001f)
            {
                pos = targetPos;
                isScrolling = false;
            }
            scrollRect.verticalNormalizedPosition = pos;
        }
    }

    /// <summary>
    /// Stops any wheel easing and takes the list's current position as the wheel's start.
    /// </summary>
    public void Reset()
    {
        targetPos = scrollRect.verticalNormalizedPosition;
        isScrolling = false;
    }
}
