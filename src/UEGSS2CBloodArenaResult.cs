/*
 * Carries command 289's pass value as a single int. Marshal writes it after the base contents, and
 * UnMarshal reads it back directly after base.UnMarshal.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 289.
/// </summary>
public class UEGSS2CBloodArenaResult : UEGSCmd
{
    public int pass;

    public UEGSS2CBloodArenaResult() : base(289) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(pass);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        pass = os.unmarshal_int();
    }
}
