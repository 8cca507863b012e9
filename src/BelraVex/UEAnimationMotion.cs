using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// One animation clip an entity plays, with its Unity state.
    /// </summary>
    public class UEAnimationMotion
    {
        AnimationState mState;

        public UEAnimationMotion(AnimationState state)
        {
            mState = state;
        }

        public AnimationState GetAnimState()
        {
            return mState;
        }

        /// <summary>
        /// Whether the clip plays now.
        /// </summary>
        public bool GetState()
        {
            return mState != null && mState.enabled;
        }
    }
}
