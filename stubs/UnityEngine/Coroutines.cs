// Part of the plain stand-in for the Unity engine: coroutines (YieldInstruction, WaitForSeconds, Coroutine with the
// scheduler that Engine.Step drives, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>Waits scaled time: it does not end while Time.timeScale is 0.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds)
        {
            mSeconds = seconds;
        }
    }

    /// <summary>Done once the scene load it stands for has happened.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool mIsDone;

        public bool isDone { get { return mIsDone; } }
    }

    /// <summary>A running coroutine: a stack of IEnumerators (a yielded IEnumerator runs inside it first) and what
    /// it waits for. Yielding it waits until it has ended.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        // The started coroutines that have not ended, in the order they were started.
        private static List<Coroutine> sRunning = new List<Coroutine>();

        private readonly MonoBehaviour mOwner;
        private readonly string mName;
        private readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        private object mWait;
        private double mWakeTime;
        private int mLastFrame = -1;
        internal bool mDone;

        private Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            mOwner = owner;
            mName = name;
            mStack.Push(routine);
        }

        /// <summary>Runs the routine to its first yield at once. It can be stopped by name only after that.</summary>
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine(owner, routine, name);
            c.Advance();
            if (!c.mDone) sRunning.Add(c);
            return c;
        }

        /// <summary>name null: all of the owner's coroutines.</summary>
        internal static void Stop(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in sRunning)
            {
                if (ReferenceEquals(c.mOwner, owner) && (name == null || c.mName == name)) c.mDone = true;
            }
        }

        /// <summary>Stops the coroutines of the behaviours on this object and its children.</summary>
        internal static void StopAllIn(GameObject go)
        {
            foreach (Coroutine c in sRunning)
            {
                for (Transform t = c.mOwner.mGameObject.mTransform; t != null; t = t.mParent)
                {
                    if (ReferenceEquals(t.gameObject, go)) c.mDone = true;
                }
            }
        }

        internal static void StopDestroyed()
        {
            foreach (Coroutine c in sRunning)
                if (c.mOwner.mDestroyed) c.mDone = true;
            sRunning.RemoveAll(c => c.mDone);
        }

        internal static void Clear()
        {
            foreach (Coroutine c in sRunning) c.mDone = true;
            sRunning = new List<Coroutine>();
        }

        /// <summary>The frame's coroutine phase: resumes each coroutine not yet run this frame whose wait is over; those of
        /// destroyed or inactive objects end.</summary>
        internal static void Tick()
        {
            foreach (Coroutine c in sRunning.ToArray())
            {
                if (c.mDone) continue;
                if (c.mOwner.mDestroyed || !c.mOwner.mGameObject.activeInHierarchy) c.mDone = true;
                else if (c.mLastFrame != Engine.frameCount && c.WaitIsOver()) c.Advance();
            }
            sRunning.RemoveAll(c => c.mDone);
        }

        private bool WaitIsOver()
        {
            if (mWait is WaitForSeconds) return Time.sTime >= mWakeTime - 1e-5;
            if (mWait is Coroutine) return ((Coroutine)mWait).mDone;
            if (mWait is AsyncOperation) return ((AsyncOperation)mWait).isDone;
            if (mWait is WWW) return ((WWW)mWait).isDone;
            return true;
        }

        private void Advance()
        {
            mLastFrame = Engine.frameCount;
            mWait = null;
            while (true)
            {
                IEnumerator top = mStack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.LogException("coroutine of " + mOwner.GetType().Name, e);
                    mDone = true;
                    return;
                }
                if (mDone) return;
                if (!more)
                {
                    mStack.Pop();
                    if (mStack.Count == 0)
                    {
                        mDone = true;
                        return;
                    }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator)
                {
                    mStack.Push((IEnumerator)yielded);
                    continue;
                }
                mWait = yielded;
                if (yielded is WaitForSeconds) mWakeTime = Time.sTime + ((WaitForSeconds)yielded).mSeconds;
                return;
            }
        }
    }
}
