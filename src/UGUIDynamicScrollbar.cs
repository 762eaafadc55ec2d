using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the scrollbar of the ScrollRect it sits on only while the content is taller than the view.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class UGUIDynamicScrollbar : MonoBehaviour
{
    public Scrollbar scrollbar;

    private ScrollRect scrollRect
    {
        get { return GetComponent<ScrollRect>(); }
    }

    /// <summary>
    /// forceHide keeps the bar hidden, for lists whose items are still to come in.
    /// </summary>
    public void UpdateScrollBar(bool forceHide)
    {
        if (forceHide)
        {
            scrollbar.gameObject.SetActive(false);
            return;
        }
        // The layout is brought up to date first, so the content has its size for the new items.
        Canvas.ForceUpdateCanvases();
        scrollbar.gameObject.SetActive(CanScroll());
    }

    /// <summary>
    /// The rect a ScrollRect shows its content in: its viewport, or with none its own rect, as the
    /// ScrollRect itself takes it.
    /// </summary>
    public static RectTransform ViewOf(ScrollRect scrollRect)
    {
        return null != scrollRect.viewport ? scrollRect.viewport : scrollRect.transform as RectTransform;
    }

    private bool CanScroll()
    {
        // With no content nothing scrolls.
        return null != scrollRect.content && scrollRect.content.rect.height > ViewOf(scrollRect).rect.height;
    }
}
