/*
 * Carries two long identifiers, husband then wife, and an int status for command 270. Marshal
 * appends them after the base contents and UnMarshal reads them in the same order, with both longs
 * before the int.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 270.
/// </summary>
public class UEGSS2CBROADBECOMECOUPLE : UEGSCmd
{
    public long husband;
    public long wife;
    public int status;

    public UEGSS2CBROADBECOMECOUPLE() : base(270) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(husband);
        os.marshal(wife);
        os.marshal(status);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        husband = os.unmarshal_long();
        wife = os.unmarshal_long();
        status = os.unmarshal_int();
    }
}
