/*
 * Carries command 290's time_out as one unsigned int. Marshal and UnMarshal both use the uint
 * forms, so the value is handled as unsigned on both sides.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 290.
/// </summary>
public class UEGSS2CBloodArenaBuffChoose : UEGSCmd
{
    public uint time_out;

    public UEGSS2CBloodArenaBuffChoose() : base(290) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(time_out);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        time_out = os.unmarshal_uint();
    }
}
