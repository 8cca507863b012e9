/*
 * Carries a single int title after the base command fields. Unlike command 136, it names no
 * player, so there is no `who` to read.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 135.
/// </summary>
public class UEGSS2CPlayerDelTitle : UEGSCmd
{
    public int title;

    public UEGSS2CPlayerDelTitle() : base(135) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(title);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        title = os.unmarshal_int();
    }
}
