/*
 * Holds camera-shake settings (a period, a direction-and-size vector and a decay vector) and
 * streams them after the base class fields, together with an integer kept in mVersion. Load, Save
 * and CloneData handle the same four values in the same order.
 */
using UnityEngine;

namespace BelraVex
{
    [UEDisplayName("震屏")]
    [UEActionDataTypeName(UEActionDataType.CameraShake)]
    public class UEActionCameraShakeData : UEActionData
    {
        /// <summary>
        /// Holds the integer that precedes Period in the stream, so that Save writes it back
        /// exactly as it was loaded.
        /// </summary>
        private int    mVersion = 0;
        private int    mPeriod = 100;
        /// <summary>
        /// The default shake vector is 0.6 along Y only, and the decay vector starts at zero.
        /// </summary>
        private Vector3 mOneSide = new Vector3(0, 0.6f, 0);
        private Vector3 mWeakValue = Vector3.zero;

        public UEActionCameraShakeData() : base(UEActionType.CameraShake)
        { }

        [UEDisplayName("震屏最大循环时间")]
        public int Period
        {
            get { return mPeriod; }
            set { mPeriod = value; }
        }

        [UEDisplayName("震屏方向和大小")]
        public Vector3 OneSide
        {
            get { return mOneSide; }
            set { mOneSide = value; }
        }

        [UEDisplayName("震屏衰减幅度")]
        public Vector3 WeakValue
        {
            get { return mWeakValue; }
            set { mWeakValue = value; }
        }

        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || (object)fs.Reader == null)
            {
                return false;
            }

            if (!base.Load(fs, version))
            {
                return false;
            }
            // The field order is mVersion, Period, OneSide, WeakValue, and Save writes the same
            // sequence. Both vectors go through EditSLBinary, so the read and write sides share
            // one layout.
            mVersion = fs.Reader.ReadInt32();
            Period = fs.Reader.ReadInt32();
            OneSide = EditSLBinary.LoadVector3(fs);
            WeakValue = EditSLBinary.LoadVector3(fs);
            return true;
        }
        public override bool Save(UEBinaryFile fs)
        {
            if (fs == null || (object)fs.Writer == null)
            {
                return false;
            }
            if (!base.Save(fs))
            {
                return false;
            }
            fs.Writer.Write(mVersion);
            fs.Writer.Write(Period);
            EditSLBinary.SaveVector3(fs, OneSide);
            EditSLBinary.SaveVector3(fs, WeakValue);
            return true;
        }

        internal override bool CloneData(UEActionData clone)
        {
			if (!base.CloneData(clone)) 
			{
                return false;
            }

            // Copies all four values, mVersion included, from the argument into this instance.
            mVersion = (clone as UEActionCameraShakeData).mVersion;
            Period = (clone as UEActionCameraShakeData).Period;
            OneSide  = (clone as UEActionCameraShakeData).OneSide;
            WeakValue  = (clone as UEActionCameraShakeData).WeakValue;
            return true;
        }
    }
}
