/*
 * Carries command 230's single short, times_today, right after the base command data.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 230.
/// </summary>
public class UEGSS2CMidasInfo : UEGSCmd
{
    public short times_today;

    public UEGSS2CMidasInfo() : base(230) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(times_today);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // The short reader must match the short that Marshal writes, or the read width differs.
        times_today = os.unmarshal_short();
    }
}
