using System;
using System.Collections.Generic;
using UnityEngine;
using CinemaDirector;

/// <summary>
/// Holds a list of Cutscenes (children of this object) and plays one by index, calling back when it
/// finishes.
/// </summary>
public class CutsceneController : MonoBehaviour
{
    public List<Cutscene> cutscenes = new List<Cutscene>();

    /// <summary>
    /// The cutscene's object is switched on and stays on after it ends, ready to play again.
    /// </summary>
    public void PlayCutscene(int index, Action callback)
    {
        Cutscene cut = cutscenes[index];
        cut.gameObject.SetActive(true);
        CutsceneCallback cutsceneCB = cut.GetComponent<CutsceneCallback>();
        if (null == cutsceneCB)
        {
            cutsceneCB = cut.gameObject.AddComponent<CutsceneCallback>();
        }
        cutsceneCB.finishCallback = callback;
        cut.Play();
    }
}
