// Stand-ins for the engine's coroutine yields (YieldInstruction, CustomYieldInstruction,
// WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate), Coroutine and AsyncOperation.
// A YieldInstruction that overrides KeepWaiting (WWW, a tween's WaitForCompletion...) holds its
// coroutine while it answers true.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
        internal virtual bool KeepWaiting { get { return false; } }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;

        public bool isDone { get { return m_IsDone; } }

        public float progress { get { return m_Progress; } }

        public bool allowSceneActivation { get; set; } = true;

        internal override bool KeepWaiting { get { return !m_IsDone; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, Instruction }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal int m_WaitFrame;       // frame in which it last yielded
        internal Wait m_Wait;
        internal double m_Until;
        internal YieldInstruction m_Instruction;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }

        internal override bool KeepWaiting { get { return !m_Done; } }

        internal bool Ready
        {
            get
            {
                if (m_WaitFrame >= EngineHost.s_FrameCount) return false;
                switch (m_Wait)
                {
                    case Wait.Seconds: return EngineHost.s_Time >= m_Until - 1E-6;
                    case Wait.Instruction: return !m_Instruction.KeepWaiting;
                    default: return true;
                }
            }
        }

        internal void Stop()
        {
            if (m_Done) return;
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
        }

        /// <summary>Runs the routine up to its next yield, then parks it where that yield resumes.</summary>
        internal void Step()
        {
            while (!m_Done)
            {
                if (m_Owner.m_Destroyed || m_Stack.Count == 0)
                {
                    Stop();
                    return;
                }
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (m_Done) return;
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                Park(y);
                return;
            }
        }

        private void Park(object y)
        {
            m_WaitFrame = EngineHost.s_FrameCount;
            m_Wait = Wait.Frame;
            if (y is WaitForFixedUpdate)
            {
                EngineHost.s_FixedRoutines.Add(this);
                return;
            }
            if (y is WaitForEndOfFrame)
            {
                EngineHost.s_EndOfFrameRoutines.Add(this);
                return;
            }
            WaitForSeconds seconds = y as WaitForSeconds;
            if (seconds != null)
            {
                m_Wait = Wait.Seconds;
                m_Until = EngineHost.s_Time + seconds.m_Seconds;
            }
            else if (y is YieldInstruction)
            {
                m_Wait = Wait.Instruction;
                m_Instruction = (YieldInstruction)y;
            }
            EngineHost.s_Routines.Add(this);
        }
    }
}
