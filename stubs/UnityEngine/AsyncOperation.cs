// Stands in for the Unity engine: UnityEngine.AsyncOperation (finished by the frame loop).
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        bool mDone;

        public bool isDone { get { return mDone; } }
        /// <summary>
        /// Gives only 0 or 1 here. Unity reports partial progress while an operation runs.
        /// </summary>
        public float progress { get { return mDone ? 1f : 0f; } }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            if (mDone) return;
            mDone = true;
            Action<AsyncOperation> h = completed;
            if (h != null) h(this);
        }
    }
}
