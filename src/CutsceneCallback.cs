using System;
using UnityEngine;
using CinemaDirector;

/// <summary>
/// Sits on a cutscene's object: when that Cutscene finishes it runs finishCallback once, then
/// destroys the object if autoDestroy is set.
/// </summary>
[RequireComponent(typeof(Cutscene))]
public class CutsceneCallback : MonoBehaviour
{
    public bool autoDestroy;
    [HideInInspector]
    public Action finishCallback;

    private Cutscene cutscene;

    void OnEnable()
    {
        cutscene = GetComponent<Cutscene>();
        cutscene.CutsceneFinished += OnCutsceneFinished;
    }

    void OnDisable()
    {
        if (null != cutscene)
        {
            cutscene.CutsceneFinished -= OnCutsceneFinished;
        }
    }

    private void OnCutsceneFinished(object sender, CutsceneEventArgs e)
    {
        // Cleared before it runs, so a callback that plays the cutscene again can set a new one.
        Action callback = finishCallback;
        finishCallback = null;
        if (null != callback)
        {
            callback();
        }
        if (autoDestroy)
        {
            Destroy(gameObject);
        }
    }
}
