/*
 * Carries command 225's int switch_tid and an int-counted array of MountData records; command 227
 * reuses MountData for a single mount. Each record writes tid, level and a float bless, then four
 * int arrays, each prefixed by its length.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 225: the host's active mount and every mount it unlocked.
/// </summary>
public class UEGSS2CMountInfo : UEGSCmd
{
    /// <summary>
    /// One unlocked mount: stage (level), bless, the stars of each attribute, the equipment in
    /// each slot and each slot's cultivation and quality. Arrays carry their length first.
    /// </summary>
    public class MountData
    {
        public int tid;
        public int level;
        public float bless;
        /// <summary>
        /// Every array starts empty, so a new MountData marshals each one as a single 0 count
        /// instead of failing on null.
        /// </summary>
        public int[] stars = new int[0];
        public int[] equips = new int[0];
        public int[] cultivate_num = new int[0];
        public int[] quality = new int[0];

        /// <summary>
        /// Writes the length, then each value, so stars {1, 2} becomes 2, 1, 2.
        /// </summary>
        static void MarshalArray(OctetsStreamLE os, int[] values)
        {
            os.marshal(values.Length);
            for (int i = 0; i < values.Length; i++)
                os.marshal(values[i]);
        }

        static int[] UnMarshalArray(OctetsStreamLE os)
        {
            // Mirrors MarshalArray: the length that is read sizes the array, and a negative length
            // throws.
            int[] values = new int[os.unmarshal_int()];
            for (int i = 0; i < values.Length; i++)
                values[i] = os.unmarshal_int();
            return values;
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(level);
            os.marshal(bless);
            MarshalArray(os, stars);
            MarshalArray(os, equips);
            MarshalArray(os, cultivate_num);
            MarshalArray(os, quality);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_int();
            level = os.unmarshal_int();
            bless = os.unmarshal_float();
            // The four arrays are read in the same order Marshal writes them; mixing them up would
            // misread every later field and record.
            stars = UnMarshalArray(os);
            equips = UnMarshalArray(os);
            cultivate_num = UnMarshalArray(os);
            quality = UnMarshalArray(os);
        }
    }

    public int switch_tid;
    public MountData[] mounts = new MountData[0];

    public UEGSS2CMountInfo() : base(225) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(switch_tid);
        os.marshal(mounts.Length);
        for (int i = 0; i < mounts.Length; i++)
            mounts[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        switch_tid = os.unmarshal_int();
        // Records vary in length, so they must be read one by one, in order, with none skipped.
        mounts = new MountData[os.unmarshal_int()];
        for (int i = 0; i < mounts.Length; i++)
        {
            mounts[i] = new MountData();
            mounts[i].UnMarshal(os);
        }
    }
}
