using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Parameters of a material effect on an entity (or on a bare object): its type, how long it
    /// runs (TotalTime seconds, or until stopped when Continued) and whether it restarts.
    /// </summary>
    public class MaterialParam
    {
        public UEEntity Entity;
        public GameObject MatObj;
        public UEMaterialType MatType;
        public bool Continued;
        public bool ReStart;
        public float TotalTime;
        public bool IsSilver;

        public MaterialParam(UEEntity entity)
        {
            Entity = entity;
            if (entity != null)
            {
                MatObj = entity.GameObject;
            }
        }

        public virtual bool Load(UEBinaryFile fs, uint version)
        {
            throw new System.NotImplementedException();
        }

        public virtual bool Save(UEBinaryFile fs)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Whether the effect hides its object when it ends.
        /// </summary>
        public virtual bool CanHideEntity()
        {
            return false;
        }

        public virtual void HideEntity()
        {
        }
    }
}
