/*
 * Sends a count followed by that many equipment entries, each a tid, an expiry, a byte blob and an
 * int state. The outer command handles the count and delegates each entry to the nested class.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 87.
/// </summary>
public class UEGSS2CPlayerEquipDetail : UEGSCmd
{
    public int equip_length;
    public EquipIteamsInfo[] equipIteams;

    public UEGSS2CPlayerEquipDetail() : base(87) { }

    public class EquipIteamsInfo
    {
        public uint tid;
        public int expire_date;
        public byte[] content;
        public int ProctypeState;

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_uint();
            expire_date = os.unmarshal_int();
            content = UEGSCmdCodec.ReadBytes(os);
            ProctypeState = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(expire_date);
            UEGSCmdCodec.WriteBytes(os, content);
            os.marshal(ProctypeState);
        }
    }

    /// <summary>
    /// The count comes from equip_length but the loop walks equipIteams, so the two must agree.
    /// With equip_length 2 and a three-element array, the reader would take two entries and treat
    /// the third as whatever follows. equipIteams must also be non-null.
    /// </summary>
    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(equip_length);
        for (int i = 0; i < equipIteams.Length; i++)
            equipIteams[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        equip_length = os.unmarshal_int();
        // A count of 0 gives an empty array and skips the loop. A negative count makes the array
        // allocation throw before any entry is read.
        equipIteams = new EquipIteamsInfo[(int)equip_length];
        for (int i = 0; i < equipIteams.Length; i++)
        {
            equipIteams[i] = new EquipIteamsInfo();
            equipIteams[i].UnMarshal(os);
        }
    }
}
