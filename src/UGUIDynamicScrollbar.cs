using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the scrollbar of the ScrollRect it sits on only while the content is taller than the view.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class UGUIDynamicScrollbar : MonoBehaviour
{
    public Scrollbar scrollbar;

    private ScrollRect _ScrollRect;
    /// <summary>
    /// Looked up on first use, so the methods also work before this object was first active.
    /// </summary>
    private ScrollRect scrollRect
    {
        get
        {
            if (null == _ScrollRect)
            {
                _ScrollRect = GetComponent<ScrollRect>();
            }
            return _ScrollRect;
        }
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

    private bool CanScroll()
    {
        // Like the ScrollRect itself: with no content nothing scrolls, and with no viewport its own
        // rect is the view.
        RectTransform content = scrollRect.content;
        if (null == content)
        {
            return false;
        }
        RectTransform viewport = scrollRect.viewport;
        if (null == viewport)
        {
            viewport = scrollRect.transform as RectTransform;
        }
        return content.rect.height > viewport.rect.height;
    }
}
