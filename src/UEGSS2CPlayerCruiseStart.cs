/*
 * Carries BrideId and GroomId as longs, then StartTime and WeddingIndex as ints, after the base
 * command fields. Reading mirrors writing field for field.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 185.
/// </summary>
public class UEGSS2CPlayerCruiseStart : UEGSCmd
{
    public long BrideId;
    public long GroomId;
    public int StartTime;
    public int WeddingIndex;

    public UEGSS2CPlayerCruiseStart() : base(185) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(BrideId);
        os.marshal(GroomId);
        os.marshal(StartTime);
        os.marshal(WeddingIndex);
        return os;
    }

    /// <summary>
    /// This layout matches command 186 exactly. Any change to field order here must be made in both
    /// Marshal and UnMarshal, or decoding shifts.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        BrideId = os.unmarshal_long();
        GroomId = os.unmarshal_long();
        StartTime = os.unmarshal_int();
        WeddingIndex = os.unmarshal_int();
    }
}
