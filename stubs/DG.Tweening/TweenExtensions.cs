// Stand-in for DOTween's (DG.Tweening) TweenExtensions (control) and TweenSettingsExtensions
// (settings, callbacks and sequence building).
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static bool IsPlaying(this Tween t)
        {
            return t.active && t.isPlaying;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t.active && !t.isSequenced) t.isPlaying = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active && !t.isSequenced && !t.isComplete) t.isPlaying = true;
            return t;
        }

        public static void Complete(this Tween t)
        {
            t.DoComplete();
            if (t.isComplete && t.autoKill) DOTween.Kill(t, false);
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            DOTween.Kill(t, complete);
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1)
        {
            if (!t.active || t.isSequenced) return;
            if (changeDelayTo >= 0) t.delay = changeDelayTo;
            t.Rewind(includeDelay);
            t.isPlaying = true;
        }

        // Yielded by a coroutine: it goes on once the tween is complete or killed.
        public static YieldInstruction WaitForCompletion(this Tween t)
        {
            return new TweenCompletionWait(t);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (!Nestable(s, t)) return s;
            s.Insert(s.duration, t);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            if (!Nestable(s, t)) return s;
            s.Insert(s.lastInsertTime, t);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s.active && callback != null) s.InsertCallback(s.duration, callback);
            return s;
        }

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            if (s.active && callback != null) s.InsertCallback(atPosition, callback);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s.active) s.AppendInterval(interval);
            return s;
        }

        static bool Nestable(Sequence s, Tween t)
        {
            // Unlike DOTween, which refuses to add anything to a sequence once it has started,
            // this check lets a tween be appended or joined to a sequence that is already playing.
            return s.active && t != null && t.active && !t.isSequenced && t != s;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStepComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T SetAutoKill<T>(this T t) where T : Tween
        {
            t.autoKill = true;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            t.easeCurve = null;
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.easeCurve = animCurve;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (!t.isSequenced) t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (!t.isSequenced) t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            return t.SetRelative(true);
        }

        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
        {
            if (!t.startupDone) t.isRelative = isRelative;
            return t;
        }

        public static Tweener From(this Tweener t, bool isRelative = false)
        {
            if (t.active && !t.startupDone) t.SetFrom(isRelative);
            return t;
        }
    }
}
