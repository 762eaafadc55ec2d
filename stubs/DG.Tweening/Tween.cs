// Stand-in for DOTween (DG.Tweening): Tween, Tweener and Sequence. Tweens advance on the stand-in's
// player loop (EngineHost.TweenTick): delay, duration, ease, loops, callbacks, From and relative
// values work as in DOTween; see DOTween.cs for the manager.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;
        internal AnimationCurve easeCurve;
        internal bool autoKill = true;
        internal bool isRelative;
        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool isSequenced;
        internal bool startupDone;
        internal bool playedOnce;
        internal float elapsedDelay;
        // Time played after the delay, all loops together.
        internal float elapsed;
        internal int completedLoops;
        internal TweenCallback onStart, onUpdate, onStepComplete, onComplete;

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        // Captures the start values the first time the tween is rendered.
        internal abstract void Startup();

        // Renders the tween at a position inside one loop (0..duration).
        internal abstract void Render(float loopPosition, int loopIndex);

        // Called when a new loop begins (a sequence rewinds what it holds).
        internal virtual void BeginLoop()
        {
        }

        // Moves the tween to 'to' seconds after its delay. isUpdate is false for Complete, which,
        // as DOTween's Goto, does not fire OnStart.
        internal void Goto(float to, bool isUpdate)
        {
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            if (!playedOnce && isUpdate)
            {
                playedOnce = true;
                DOTween.Fire(onStart);
                if (!active) return;
            }
            float full = FullDuration;
            if (to > full) to = full;
            int prevLoops = completedLoops;
            int newLoops;
            if (loops >= 0 && to >= full) newLoops = loops;
            else if (duration <= 0f) newLoops = completedLoops + 1;
            else newLoops = (int)Math.Floor(to / duration);
            bool done = loops >= 0 && newLoops >= loops;
            // Through the end of every loop passed in this step.
            while (completedLoops < newLoops)
            {
                Render(duration, completedLoops);
                if (!active) return;
                completedLoops++;
                if (loops < 0 || completedLoops < loops) BeginLoop();
            }
            elapsed = to;
            if (!done) Render(duration <= 0f ? 0f : to - completedLoops * duration, completedLoops);
            if (!active) return;
            DOTween.Fire(onUpdate);
            if (completedLoops != prevLoops) DOTween.Fire(onStepComplete);
            if (done && !isComplete)
            {
                isComplete = true;
                isPlaying = false;
                DOTween.Fire(onComplete);
            }
        }

        // Goes back to the start, as DOTween's Restart.
        internal void Rewind(bool includeDelay)
        {
            elapsed = 0f;
            completedLoops = 0;
            isComplete = false;
            if (includeDelay) elapsedDelay = 0f;
            RenderStart();
        }

        internal virtual void RenderStart()
        {
            if (startupDone) Render(0f, 0);
        }

        internal void DoComplete()
        {
            if (!active || isComplete || loops < 0 || isSequenced) return;
            elapsedDelay = delay;
            Goto(FullDuration, false);
        }

        internal void DoKill()
        {
            active = false;
            isPlaying = false;
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void SetFrom(bool relative);

        internal override void Render(float loopPosition, int loopIndex)
        {
            float t = duration <= 0f ? 1f : loopPosition / duration;
            if (t > 1f) t = 1f;
            if (loopType == LoopType.Yoyo && (loopIndex & 1) == 1) t = 1f - t;
            Apply(easeCurve != null ? easeCurve.Evaluate(t) : EaseFunctions.Evaluate(easeType, t));
        }

        internal abstract void Apply(float easedTime);
    }

    // A tweener over one value reached through a getter and a setter.
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        T startValue;
        T endValue;

        internal TweenerCore(object target, Func<T> getter, Action<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
        }

        internal override void Startup()
        {
            startValue = getter();
            if (isRelative && add != null) endValue = add(startValue, endValue);
        }

        // The target jumps to the given value at once and tweens back to where it was.
        internal override void SetFrom(bool relative)
        {
            T current = getter();
            T from = relative && add != null ? add(current, endValue) : endValue;
            startValue = from;
            endValue = current;
            startupDone = true;
            setter(from);
        }

        internal override void Apply(float easedTime)
        {
            setter(lerp(startValue, endValue, easedTime));
        }
    }

    public sealed class Sequence : Tween
    {
        // A tween or a callback placed at a time on the sequence's timeline.
        sealed class Item
        {
            public float position;
            public Tween tween;
            public TweenCallback callback;
        }

        readonly List<Item> items = new List<Item>();
        internal float lastInsertTime;
        float cursor;
        bool cursorStarted;

        internal Sequence()
        {
            // Sequences run linear, as DOTween's default for them.
            easeType = Ease.Linear;
        }

        internal void Insert(float position, Tween t)
        {
            t.isSequenced = true;
            // Infinite loops are not allowed inside a sequence.
            if (t.loops < 0) t.loops = 1;
            items.Add(new Item { position = position, tween = t });
            lastInsertTime = position;
            duration = Math.Max(duration, position + t.delay + t.FullDuration);
        }

        internal void InsertCallback(float position, TweenCallback callback)
        {
            items.Add(new Item { position = position, callback = callback });
            lastInsertTime = position;
            duration = Math.Max(duration, position);
        }

        internal void AppendInterval(float interval)
        {
            lastInsertTime = duration;
            duration += interval;
        }

        internal override void Startup()
        {
            // Stable sort by position, so items at the same time keep the order they were added.
            var sorted = new List<Item>(items);
            items.Clear();
            for (int i = 0; i < sorted.Count; i++)
            {
                int at = items.Count;
                while (at > 0 && items[at - 1].position > sorted[i].position) at--;
                items.Insert(at, sorted[i]);
            }
        }

        internal override void Render(float loopPosition, int loopIndex)
        {
            float from = cursor;
            bool inclusive = !cursorStarted;
            cursorStarted = true;
            cursor = loopPosition;
            foreach (Item item in items)
            {
                if (!active) return;
                if (item.callback != null)
                {
                    bool reached = inclusive ? item.position >= from : item.position > from;
                    if (reached && item.position <= loopPosition) DOTween.Fire(item.callback);
                    continue;
                }
                Tween t = item.tween;
                if (!t.active || t.isComplete || loopPosition < item.position) continue;
                // A nested tween whose target was destroyed is dropped quietly; the sequence goes on.
                if (DOTween.TargetGone(t))
                {
                    t.DoKill();
                    continue;
                }
                float local = loopPosition - item.position - t.delay;
                if (local < 0f) continue;
                t.Goto(local, true);
            }
        }

        internal override void BeginLoop()
        {
            cursor = 0f;
            cursorStarted = false;
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (items[i].tween != null && items[i].tween.active) items[i].tween.Rewind(true);
            }
        }

        internal override void RenderStart()
        {
            BeginLoop();
        }

        internal void KillNested()
        {
            foreach (Item item in items)
            {
                if (item.tween != null) item.tween.DoKill();
            }
        }
    }

    internal sealed class TweenCompletionWait : YieldInstruction
    {
        readonly Tween tween;

        internal TweenCompletionWait(Tween tween)
        {
            this.tween = tween;
        }

        internal override bool KeepWaiting
        {
            get { return tween.active && !tween.isComplete; }
        }
    }
}
