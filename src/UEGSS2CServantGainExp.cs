/*
 * Carries command 213 as a uint servant id and then a long exp. UnMarshal reads them in the same
 * order, using unmarshal_long for exp to match the long that Marshal writes.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 213: the experience a servant gained.
/// </summary>
public class UEGSS2CServantGainExp : UEGSCmd
{
    public uint servant_id;
    public long exp;

    public UEGSS2CServantGainExp() : base(213) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(servant_id);
        os.marshal(exp);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        servant_id = os.unmarshal_uint();
        exp = os.unmarshal_long();
    }
}
