// Stand-in for Cinema Director's runtime Cutscene (namespace CinemaDirector). The cutscene's tracks
// are scene data that is missing here: Play runs for Duration seconds of the simulated clock, then
// the cutscene stops and raises CutsceneFinished.
using System;
using System.Collections;
using UnityEngine;

namespace CinemaDirector
{
    public enum CutsceneState
    {
        Inactive,
        Playing
    }

    public class Cutscene : MonoBehaviour
    {
        [SerializeField]
        private float duration = 3f;

        private CutsceneState state = CutsceneState.Inactive;
        private float runningTime;
        private IEnumerator routine;

        // Cinema Director declares this event as CutsceneHandler, which the game's own copy of
        // Helpers_Declare.cs holds (out of this assembly's sight); EventHandler<CutsceneEventArgs>
        // has the same signature, so a handler method or lambda subscribes unchanged.
        public event EventHandler<CutsceneEventArgs> CutsceneFinished;

        public float Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        public CutsceneState State
        {
            get { return state; }
        }

        public void Play()
        {
            if (state == CutsceneState.Playing) return;
            state = CutsceneState.Playing;
            runningTime = 0f;
            routine = updateCoroutine();
            StartCoroutine(routine);
        }

        public void Stop()
        {
            if (state != CutsceneState.Playing) return;
            StopCoroutine(routine);
            Finish();
        }

        private void Finish()
        {
            runningTime = 0f;
            state = CutsceneState.Inactive;
            if (CutsceneFinished != null) CutsceneFinished(this, new CutsceneEventArgs());
        }

        private IEnumerator updateCoroutine()
        {
            while (runningTime < duration)
            {
                yield return null;
                runningTime += Time.deltaTime;
            }
            Finish();
        }
    }
}
