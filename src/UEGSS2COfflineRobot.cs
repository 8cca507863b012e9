/*
 * Carries command 282 as a single int, retcode, after the base class's part. Marshal writes
 * exactly that value and UnMarshal reads it back from the same position.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 282.
/// </summary>
public class UEGSS2COfflineRobot : UEGSCmd
{
    public int retcode;

    public UEGSS2COfflineRobot() : base(282) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(retcode);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        retcode = os.unmarshal_int();
    }
}
