// Stand-in for DOTween's (DG.Tweening) DOTween and DOVirtual classes, and its tween manager: every
// live tween advances once per frame of the stand-in's player loop (EngineHost.TweenTick).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Add(s);
            return s;
        }

        /// <summary>
        /// Only tweens whose target is the given object are matched here; DOTween also kills tweens
        /// whose id equals it.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                // Tweens nested in a sequence are controlled through their sequence only.
                if (!t.active || t.isSequenced || !ReferenceEquals(t.target, targetOrId)) continue;
                Kill(t, complete);
                count++;
            }
            return count;
        }

        /// <summary>
        /// The destroy argument is ignored in this stub; in DOTween, true also destroys its manager
        /// object and resets its settings.
        /// </summary>
        public static void Clear(bool destroy = false)
        {
            foreach (Tween t in tweens)
            {
                t.DoKill();
                var s = t as Sequence;
                if (s != null) s.KillNested();
            }
            tweens.Clear();
        }

        internal static TweenerCore<T> To<T>(object target, Func<T> getter, Action<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            var t = new TweenerCore<T>(target, getter, setter, endValue, duration, lerp, add);
            Add(t);
            return t;
        }

        static void Add(Tween t)
        {
            tweens.Add(t);
            // Subscribed once (removing first keeps a single subscription); a host reset kills all.
            EngineHost.TweenTick -= Update;
            EngineHost.TweenTick += Update;
            EngineHost.Resetting -= OnReset;
            EngineHost.Resetting += OnReset;
        }

        static void OnReset()
        {
            Clear();
        }

        internal static void Kill(Tween t, bool complete)
        {
            if (!t.active || t.isSequenced) return;
            if (complete) t.DoComplete();
            t.DoKill();
            var s = t as Sequence;
            if (s != null) s.KillNested();
        }

        internal static bool TargetGone(Tween t)
        {
            var o = t.target as UnityEngine.Object;
            return !ReferenceEquals(o, null) && o == null;
        }

        // A callback that throws is reported and the tween goes on, as DOTween's safe mode does.
        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                EngineHost.Output("[DOTween] a tween callback failed: " + e);
            }
        }

        static void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || t.isSequenced || !t.isPlaying) continue;
                // A tween whose target was destroyed stops quietly.
                if (TargetGone(t))
                {
                    Kill(t, false);
                    continue;
                }
                float step = deltaTime;
                if (t.elapsedDelay < t.delay)
                {
                    t.elapsedDelay += step;
                    if (t.elapsedDelay < t.delay) continue;
                    step = t.elapsedDelay - t.delay;
                    t.elapsedDelay = t.delay;
                }
                try
                {
                    t.Goto(t.elapsed + step, true);
                }
                catch (Exception e)
                {
                    EngineHost.Output("[DOTween] a tween failed and was killed: " + e);
                    Kill(t, false);
                    continue;
                }
                if (t.isComplete && t.autoKill) Kill(t, false);
            }
            tweens.RemoveAll(t => !t.active || t.isSequenced);
        }
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            float value = from;
            return DOTween.To<float>(null, () => value, x =>
            {
                value = x;
                onVirtualUpdate(x);
            }, to, duration, TweenValues.Lerp, TweenValues.Add);
        }
    }
}
