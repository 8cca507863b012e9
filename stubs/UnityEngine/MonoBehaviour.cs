// Stands in for the Unity engine: UnityEngine.MonoBehaviour (coroutines, Invoke; messages run by the frame loop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Frame-loop state kept by the engine.
        internal bool mAwoken;
        internal bool mStarted;
        internal bool mEnableCalled;
        internal bool mRegistered;
        internal readonly List<Coroutine> mCoroutines = new List<Coroutine>();
        internal readonly List<InvokeEntry> mInvokes = new List<InvokeEntry>();

        public bool useGUILayout { get; set; }

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mDestroyed || mGameObject == null || !mGameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine, null);
            mCoroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.FindMethod(GetType(), methodName, value != null ? 1 : 0);
            if (m == null) m = Messages.FindMethod(GetType(), methodName, -1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
            IEnumerator e = m.Invoke(this, args) as IEnumerator;
            if (e == null) return null;
            Coroutine co = StartCoroutine(e);
            if (co != null) co.mMethodName = methodName;
            return co;
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in mCoroutines.ToArray())
            {
                if (co.mRoot == routine) co.Stop();
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in mCoroutines.ToArray())
            {
                if (co.mMethodName == methodName) co.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in mCoroutines.ToArray()) co.Stop();
            mCoroutines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            mInvokes.Add(new InvokeEntry(methodName, Time.time + time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            mInvokes.Add(new InvokeEntry(methodName, Time.time + time, repeatRate));
        }

        public void CancelInvoke() { mInvokes.Clear(); }

        public void CancelInvoke(string methodName) { mInvokes.RemoveAll(e => e.methodName == methodName); }

        public bool IsInvoking() { return mInvokes.Count > 0; }

        public bool IsInvoking(string methodName) { return mInvokes.Exists(e => e.methodName == methodName); }

        // Runs the due Invoke/InvokeRepeating calls.
        internal void RunInvokes()
        {
            if (mInvokes.Count == 0) return;
            foreach (InvokeEntry e in mInvokes.ToArray())
            {
                if (mDestroyed) return;
                if (!mInvokes.Contains(e) || e.time > Time.time) continue;
                // A repeat rate of zero or less makes a one-time call here, just as Invoke does.
                // Unity's InvokeRepeating throws an exception for such a rate instead of
                // scheduling it.
                if (e.repeatRate > 0f) e.time += e.repeatRate;
                else mInvokes.Remove(e);
                MethodInfo m = Messages.FindMethod(GetType(), e.methodName, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + e.methodName + " couldn't be called.");
                    continue;
                }
                try
                {
                    m.Invoke(this, null);
                }
                catch (TargetInvocationException ex)
                {
                    Debug.LogException(ex.InnerException ?? ex);
                }
            }
        }

        internal sealed class InvokeEntry
        {
            public readonly string methodName;
            public float time;
            public readonly float repeatRate;

            public InvokeEntry(string methodName, float time, float repeatRate)
            {
                this.methodName = methodName;
                this.time = time;
                this.repeatRate = repeatRate;
            }
        }
    }
}
