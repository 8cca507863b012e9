using UnityEngine;

namespace BelraVex
{
    public class UEScnDataRouting : UEScnData
    {
        public Vector3 Position
        {
            get;
            set;
        }

        public UEScnDataRouting() : base(ScnDataType.SDT_ROUTING)
        {
        }

        // ICloneData
        public override void CloneData(UEScnData data)
        {
            base.CloneData(data);
            UEScnDataRouting routing = data as UEScnDataRouting;
            if (routing != null)
            {
                Position = routing.Position;
            }
        }

        // loadsave
        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (!base.Load(fs, version))
            {
                return false;
            }
            Position = EditSLBinary.LoadVector3(fs);
            return true;
        }

        public override bool Save(UEBinaryFile fs)
        {
            if (!base.Save(fs))
            {
                return false;
            }
            EditSLBinary.SaveVector3(fs, Position);
            return true;
        }
    }
}
