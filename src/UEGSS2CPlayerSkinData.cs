/*
 * Carries a counted list of SkinInfoInfo records: an int count, then that many records of an int
 * end_time and a uint unlock_skin_id.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 207.
/// </summary>
public class UEGSS2CPlayerSkinData : UEGSCmd
{
    public int count;
    public SkinInfoInfo[] skinInfo;

    public UEGSS2CPlayerSkinData() : base(207) { }

    /// <summary>
    /// One skin record; its UnMarshal and Marshal both handle end_time before unlock_skin_id.
    /// </summary>
    public class SkinInfoInfo
    {
        public int end_time;
        public uint unlock_skin_id;

        public void UnMarshal(OctetsStreamLE os)
        {
            end_time = os.unmarshal_int();
            unlock_skin_id = os.unmarshal_uint();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(end_time);
            os.marshal(unlock_skin_id);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // count is written as given while the loop writes skinInfo.Length records, so keep the two
        // equal for the reader to stay in step.
        os.marshal(count);
        for (int i = 0; i < skinInfo.Length; i++)
            skinInfo[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        count = os.unmarshal_int();
        // A negative count throws OverflowException here; zero yields an empty array and reads no
        // records.
        skinInfo = new SkinInfoInfo[(int)count];
        for (int i = 0; i < skinInfo.Length; i++)
        {
            skinInfo[i] = new SkinInfoInfo();
            skinInfo[i].UnMarshal(os);
        }
    }
}
