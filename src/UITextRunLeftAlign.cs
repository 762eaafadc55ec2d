using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Runs a left-aligned text in letter by letter whenever its content changes (and when it is
/// shown). tweener is the running effect; killing it leaves the text as far as it got, and the next
/// change of the text runs again.
/// </summary>
[RequireComponent(typeof(Text))]
public class UITextRunLeftAlign : MonoBehaviour
{
    public float charDuration = 0.03f;

    [HideInInspector]
    public Tweener tweener;

    private Text text;
    /// <summary>
    /// The text as this effect last left it, to tell a new content from the effect's own writing.
    /// </summary>
    private string lastText = string.Empty;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    void OnEnable()
    {
        Run();
    }

    void LateUpdate()
    {
        if (null != tweener && tweener.IsPlaying())
        {
            lastText = text.text;
            return;
        }
        if (text.text != lastText)
        {
            Run();
        }
    }

    private void Run()
    {
        if (null != tweener)
        {
            tweener.Kill(false);
        }
        string fullText = text.text;
        text.text = string.Empty;
        lastText = string.Empty;
        tweener = text.DOText(fullText, fullText.Length * charDuration).SetEase(Ease.Linear).OnComplete(() =>
        {
            lastText = text.text;
        });
    }
}
