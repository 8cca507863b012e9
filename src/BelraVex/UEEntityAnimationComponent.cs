/*
 * Plays clips by name through the first Animation component found on or under the owning entity's
 * object. Each clip started is recorded in AnimMotion, keyed by clip name, until it is stopped.
 * Nothing plays before the entity's object exists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Plays animation clips on the entity's object through its Unity Animation component.
    /// </summary>
    public class UEEntityAnimationComponent : UEBaseComponent
    {
        public Dictionary<string, UEAnimationMotion> AnimMotion = new Dictionary<string, UEAnimationMotion>();

        Animation GetAnimation()
        {
            UEEntity entity = Owner as UEEntity;
            if (entity == null || entity.GameObject == null)
            {
                return null;
            }
            // The lookup runs again on every call, so it finds the object once the entity has
            // loaded it.
            return entity.GameObject.GetComponentInChildren<Animation>();
        }

        public bool PlayAnimation(string clipname, PlayMode mode)
        {
            Animation anim = GetAnimation();
            if (anim == null || string.IsNullOrEmpty(clipname))
            {
                return false;
            }
            if (!anim.Play(clipname, mode))
            {
                return false;
            }
            // An entry is added only after Play succeeds; playing the same clip again replaces its
            // entry.
            AnimMotion[clipname] = new UEAnimationMotion(anim[clipname]);
            return true;
        }

        internal bool PlayActionAnimation(UEAnimationParam param)
        {
            return param != null && PlayAnimation(param.ClipName, PlayMode.StopSameLayer);
        }

        public bool StopAnimation(string clipname)
        {
            Animation anim = GetAnimation();
            if (anim == null)
            {
                return false;
            }
            // Stopping a clip that is not playing still removes its entry and returns true.
            anim.Stop(clipname);
            AnimMotion.Remove(clipname);
            return true;
        }
    }
}
