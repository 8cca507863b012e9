/*
 * Keeps an entity's running material effects, keyed by type. For each type it creates the matching
 * effect class, starts it with Begin, and stores it only if Begin succeeds. The manager's Update
 * runs each effect's own Update every frame and drops an effect once it is disabled and has put
 * the old materials back. StopMaterial only disables an effect, so it is removed on the next
 * Update. OnDestroy ends every effect, which puts the renderers' materials back.
 */
using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// The material effects of one entity: at most one per UEMaterialType; setting a running
    /// type again restarts it only when the parameter asks (ReStart).
    /// </summary>
    public class UEMaterialMan
    {
        UEEntity mEntity;
        Dictionary<UEMaterialType, UEMaterial> mDicMaterial = new Dictionary<UEMaterialType, UEMaterial>();

        public UEMaterialMan(UEEntity entity)
        {
            mEntity = entity;
        }

        public bool SetMaterial(MaterialParam param)
        {
            if (param == null)
            {
                return false;
            }
            // A parameter with no target object falls back to the entity's GameObject; without an
            // entity, MatObj stays as the caller gave it.
            if (param.MatObj == null && mEntity != null)
            {
                param.MatObj = mEntity.GameObject;
            }
            UEMaterial mat;
            if (mDicMaterial.TryGetValue(param.MatType, out mat))
            {
                // A running effect of this type is kept as it is and the new parameter is ignored,
                // yet the call still reports success.
                if (mat.Enable && !param.ReStart)
                {
                    return true;
                }
                // Otherwise the old effect is ended first, so its materials go back before the new
                // one puts on its own. If the new one then fails, the type is left with no effect
                // at all.
                mat.OnDestroy();
                mDicMaterial.Remove(param.MatType);
            }
            mat = CreateMaterial(param.MatType);
            // Types with no case in CreateMaterial, such as Blink and CHILL, end here.
            if (mat == null)
            {
                UELogMan.LogWarning("no material effect of type: " + param.MatType, LoggerFile.LF_DEFAULT);
                return false;
            }
            if (!mat.Begin(param))
            {
                return false;
            }
            mDicMaterial.Add(param.MatType, mat);
            return true;
        }

        public bool SetMat(MaterialParam param)
        {
            return SetMaterial(param);
        }

        public void StopMaterial(UEMaterialType type)
        {
            UEMaterial mat;
            if (mDicMaterial.TryGetValue(type, out mat))
            {
                mat.Enable = false;
            }
        }

        internal void Update()
        {
            if (mDicMaterial.Count == 0)
            {
                return;
            }
            // Ended types are gathered and removed after the loop, because the dictionary can't
            // change while it is being enumerated. The list is only allocated when something ends.
            List<UEMaterialType> lstEnd = null;
            foreach (KeyValuePair<UEMaterialType, UEMaterial> each in mDicMaterial)
            {
                each.Value.Update();
                // Example: a Fade with TotalTime 2 and Continued false reaches 2 seconds, and its
                // Update sets Enable false. That recovers the materials and clears CanPlay, so the
                // effect is queued here and destroyed below in the same frame.
                if (!each.Value.Enable && !each.Value.CanPlay)
                {
                    if (lstEnd == null)
                    {
                        lstEnd = new List<UEMaterialType>();
                    }
                    lstEnd.Add(each.Key);
                }
            }
            if (lstEnd != null)
            {
                for (int i = 0; i < lstEnd.Count; i++)
                {
                    mDicMaterial[lstEnd[i]].OnDestroy();
                    mDicMaterial.Remove(lstEnd[i]);
                }
            }
        }

        internal void OnDestroy()
        {
            foreach (UEMaterial mat in mDicMaterial.Values)
            {
                mat.OnDestroy();
            }
            mDicMaterial.Clear();
        }

        static UEMaterial CreateMaterial(UEMaterialType type)
        {
            switch (type)
            {
                case UEMaterialType.Dissolve: return new UEMaterialDissolve();
                case UEMaterialType.Fade: return new UEMaterialFade();
                case UEMaterialType.GoldSilverRank: return new UEMaterialRank();
                case UEMaterialType.Gray: return new UEMaterialGray();
                case UEMaterialType.HighLight: return new UEMaterialHighLight();
                case UEMaterialType.Immune: return new UEMaterialImmune();
                case UEMaterialType.Invincible: return new UEMaterialInvincible();
                case UEMaterialType.NoMaterialFade: return new UENoMaterialFade();
                case UEMaterialType.ReflectDamage: return new UEMaterialReflectDamage();
                case UEMaterialType.Shield: return new UEMaterialShield();
                case UEMaterialType.Transparent: return new UEMaterialTransparent();
                case UEMaterialType.TransparentOneMinusAlpha: return new UEMaterialTransparentOneMinusAlpha();
                case UEMaterialType.Voilent: return new UEMaterialVoilent();
            }
            return null;
        }
    }
}
