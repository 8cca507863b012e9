/*
 * Carries a uint skin_id followed by a long end_time, read with unmarshal_uint and then
 * unmarshal_long in the same order Marshal writes them.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 208.
/// </summary>
public class UEGSS2CPlayerUnlockSkin : UEGSCmd
{
    public uint skin_id;
    public long end_time;

    public UEGSS2CPlayerUnlockSkin() : base(208) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(skin_id);
        os.marshal(end_time);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        skin_id = os.unmarshal_uint();
        end_time = os.unmarshal_long();
    }
}
