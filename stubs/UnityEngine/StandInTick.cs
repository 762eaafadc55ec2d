// Not an engine type: the per-frame step of the engine-side components that are no
// MonoBehaviours (Animator, Rigidbody, Rigidbody2D). They ride on the player loop's EngineHost.TweenTick.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class StandInTick
    {
        // Each step gets the frame's delta time and answers false when it needs no more steps.
        private static readonly List<Func<float, bool>> s_Steps = new List<Func<float, bool>>();
        private static bool s_Hooked;

        public static void Add(Func<float, bool> step)
        {
            if (!s_Hooked)
            {
                EngineHost.TweenTick += Run;
                s_Hooked = true;
            }
            s_Steps.Add(step);
        }

        private static void Run(float deltaTime)
        {
            foreach (Func<float, bool> step in s_Steps.ToArray())
            {
                try
                {
                    if (!step(deltaTime)) s_Steps.Remove(step);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
