using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The effects in the scene: creates them from EffectParam (bound to a transform or placed in
    /// the scene), preloads effect assets, and frees effects handed back by their use mask.
    /// </summary>
    public class UEEffectMan
    {
        Dictionary<long, UEEffect> mDicEffect = new Dictionary<long, UEEffect>();

        /// <summary>
        /// Creates and loads an effect. It is bound to the parameter's transform, else to the
        /// owner entity's, else placed at the parameter's position in the scene.
        /// </summary>
        public UEEffect AddEffect(EffectParam param, UEEntity owner)
        {
            if (param == null || string.IsNullOrEmpty(param.Name))
            {
                return null;
            }
            UEEffect effect = new UEEffect(param.Name);
            effect.EffectLv = param.EffectLv;
            effect.FollowBindPoint = param.FollowBindPoint;
            effect.StayType = param.StayType;
            effect.LoadPriority = param.Priority;
            effect.SetReleaseState(param.CanRelease);
            effect.Position = param.Position;
            effect.Rotation = param.Rotation;
            Transform parent = param.BindTransform;
            if (parent == null && owner != null)
            {
                parent = owner.transform;
            }
            if (parent != null)
            {
                effect.Parent = parent;
            }
            effect.AddUseMask();
            mDicEffect[effect.UseMask] = effect;
            effect.Load();
            effect.Begin();
            return effect;
        }

        /// <summary>
        /// Loads an effect asset ahead of use.
        /// </summary>
        public void PreCacheEffect(string name, LOADPRIORITY priority, ASSET_STAY_TYPE staytype)
        {
            if (string.IsNullOrEmpty(name) || BelraVexRoot.ResMgrImp == null)
            {
                return;
            }
            BelraVexRoot.ResMgrImp.PreloadAsset(name, null, priority, staytype);
        }

        /// <summary>
        /// Takes back the effect of that use; it is destroyed and its asset given back.
        /// </summary>
        public void CacheEffect(string pathname, long usemask)
        {
            UEEffect effect;
            if (mDicEffect.TryGetValue(usemask, out effect))
            {
                mDicEffect.Remove(usemask);
                effect.Destroy();
            }
        }

        internal void Update()
        {
            if (mDicEffect.Count == 0)
            {
                return;
            }
            List<UEEffect> effects = new List<UEEffect>(mDicEffect.Values);
            for (int i = 0; i < effects.Count; i++)
            {
                // An effect whose resource could not load is done.
                if (effects[i].ResStatus == ResStatus.FAILED)
                {
                    CacheEffect(effects[i].PathName, effects[i].UseMask);
                    continue;
                }
                effects[i].Update();
            }
        }

        /// <summary>
        /// Destroys every effect.
        /// </summary>
        public void Release()
        {
            foreach (UEEffect effect in mDicEffect.Values)
            {
                effect.Destroy();
            }
            mDicEffect.Clear();
        }
    }
}
