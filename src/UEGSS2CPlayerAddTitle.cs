/*
 * Carries command 134 as two ints, title then timeout, after the base class's part. Because both
 * are ints, swapping them on one side only would pass unnoticed on the wire while mixing up the
 * values.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 134.
/// </summary>
public class UEGSS2CPlayerAddTitle : UEGSCmd
{
    public int title;
    public int timeout;

    public UEGSS2CPlayerAddTitle() : base(134) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(title);
        os.marshal(timeout);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        title = os.unmarshal_int();
        timeout = os.unmarshal_int();
    }
}
