using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Scrolls the vertical ScrollRect it sits on so that an item of its content comes to the middle of
/// the view, as far as the content allows.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class ScrollRectEnsureVisible : MonoBehaviour
{
    public float duration = 0.2f;

    private ScrollRect scrollRect
    {
        get { return GetComponent<ScrollRect>(); }
    }
    private Tweener scrollTw;

    public void CenterOnItem(RectTransform target)
    {
        // Like the ScrollRect itself: with no content nothing scrolls.
        RectTransform content = scrollRect.content;
        if (null == content)
        {
            return;
        }
        float viewHeight = UGUIDynamicScrollbar.ViewOf(scrollRect).rect.height;
        float scrollHeight = content.rect.height - viewHeight;
        if (scrollHeight <= 0)
        {
            return;
        }

        // The item's pivot in content space, measured down from the content's top edge; the view's
        // top edge then goes half a view above it. Normalized position 1 is the top.
        Rect contentRect = content.rect;
        Vector3 itemPos = content.InverseTransformPoint(target.position);
        float fromTop = contentRect.y + contentRect.height - itemPos.y;
        float normalized = 1f - (fromTop - viewHeight / 2f) / scrollHeight;
        if (normalized > 1f) normalized = 1f;
        else if (normalized < 0f) normalized = 0f;

        if (null != scrollTw)
        {
            scrollTw.Kill();
        }
        scrollTw = DOVirtual.Float(scrollRect.verticalNormalizedPosition, normalized, duration, value =>
        {
            scrollRect.verticalNormalizedPosition = value;
        });
    }
}
