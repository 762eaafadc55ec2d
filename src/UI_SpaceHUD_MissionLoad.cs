using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Loads the target mission's title into the space HUD's target panel: setting missionString runs
/// the title into the panel's star title text.
/// </summary>
public class UI_SpaceHUD_MissionLoad : MonoBehaviour
{
    public float loadDuration = 0.5f;

    private string _MissionString = string.Empty;
    private Tweener loadTw;

    public string missionString
    {
        get
        {
            return _MissionString;
        }
        set
        {
            _MissionString = value;
            LoadTitle();
        }
    }

    private void LoadTitle()
    {
        // The title text belongs to the target panel on this object.
        Text titleText = GetComponent<UISpaceHUDTargetController>().starTitleText;
        if (null != loadTw)
        {
            loadTw.Kill();
        }
        titleText.text = string.Empty;
        loadTw = titleText.DOText(_MissionString, loadDuration);
    }
}
