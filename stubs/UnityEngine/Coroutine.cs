// Stands in for the Unity engine: coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    // A running coroutine: a stack of enumerators (nested IEnumerators run inside) and what it waits on.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour mOwner;
        internal readonly IEnumerator mRoot;
        internal string mMethodName;
        readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal bool mFinished;

        // What the coroutine waits on.
        enum Wait { Frame, Seconds, Coroutine, Async }

        Wait mWait;
        int mWaitFrame;
        float mWaitUntil;
        Coroutine mWaitCoroutine;
        AsyncOperation mWaitAsync;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            mOwner = owner;
            mRoot = routine;
            mMethodName = methodName;
            mStack.Push(routine);
        }

        internal bool finished { get { return mFinished; } }

        internal void Stop()
        {
            mFinished = true;
            if (mOwner != null) mOwner.mCoroutines.Remove(this);
        }

        // True when the coroutine should be resumed now.
        internal bool IsReady()
        {
            if (mFinished) return false;
            switch (mWait)
            {
                case Wait.Frame: return Time.frameCount > mWaitFrame;
                case Wait.Seconds: return Time.time >= mWaitUntil;
                case Wait.Coroutine: return mWaitCoroutine == null || mWaitCoroutine.mFinished;
                case Wait.Async: return mWaitAsync == null || mWaitAsync.isDone;
            }
            return false;
        }

        // Runs the coroutine up to its next yield.
        internal void Step()
        {
            while (!mFinished)
            {
                IEnumerator top = mStack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    Stop();
                    return;
                }
                if (mFinished) return;
                if (!more)
                {
                    mStack.Pop();
                    if (mStack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator && !(y is CustomYieldInstruction && y == top))
                {
                    CustomYieldInstruction cy = y as CustomYieldInstruction;
                    if (cy != null)
                    {
                        if (!cy.keepWaiting) continue;
                        mStack.Push(cy);
                        WaitFrame();
                        return;
                    }
                    mStack.Push((IEnumerator)y);
                    continue;
                }
                if (y is WaitForSeconds)
                {
                    mWait = Wait.Seconds;
                    mWaitUntil = Time.time + ((WaitForSeconds)y).mSeconds;
                    return;
                }
                if (y is Coroutine)
                {
                    Coroutine c = (Coroutine)y;
                    if (c.mFinished) continue;
                    mWait = Wait.Coroutine;
                    mWaitCoroutine = c;
                    return;
                }
                if (y is AsyncOperation)
                {
                    AsyncOperation a = (AsyncOperation)y;
                    if (a.isDone) continue;
                    mWait = Wait.Async;
                    mWaitAsync = a;
                    return;
                }
                // Any other yielded value, null included, resumes on the next frame; in Unity,
                // WaitForEndOfFrame and WaitForFixedUpdate resume at other points in the frame.
                WaitFrame();
                return;
            }
        }

        void WaitFrame()
        {
            mWait = Wait.Frame;
            mWaitFrame = Time.frameCount;
        }
    }
}
