using UnityEngine;

/// <summary>
/// Fade settings of a slide (movie or cutscene prefab), read by CinemaCutsceneController. The
/// defaults are the ones CinemaCutsceneController uses for a slide without this component.
/// </summary>
public class CutsceneTransition : MonoBehaviour
{
    // The game fades to this colour before the slide.
    [Header("Game to slide")]
    public Color gameFadeInColor = Color.black;
    public float gameFadeInTime = 0.3f;

    // The colour fades out to show the movie; startMovieFadeInPoint seconds into it the screen
    // fades in to colour again (0: no fade before the end).
    [Header("Movie")]
    public Color movieFadeOutColor = Color.black;
    public float movieFadeOutTime = 0.3f;
    public float startMovieFadeInPoint = 0f;
    public Color movieFadeInColor = Color.black;
    public float movieFadeInTime = 0.3f;

    // The colour fades out to show the game again after the slide.
    [Header("Slide to game")]
    public Color gameFadeOutColor = Color.black;
    public float gameFadeOutTime = 0.3f;
}
