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
            MatType = (UEMaterialType)fs.Reader.ReadInt32();
            Continued = fs.Reader.ReadBoolean();
            ReStart = fs.Reader.ReadBoolean();
            TotalTime = fs.Reader.ReadSingle();
            return true;
        }

        public virtual bool Save(UEBinaryFile fs)
        {
            fs.Writer.Write((int)MatType);
            fs.Writer.Write(Continued);
            fs.Writer.Write(ReStart);
            fs.Writer.Write(TotalTime);
            return true;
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
