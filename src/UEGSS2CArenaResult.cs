/*
 * Carries the winning faction for command 156 as one int. Marshal writes it after the base
 * stream's contents, and UnMarshal reads it right after base.UnMarshal.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 156.
/// </summary>
public class UEGSS2CArenaResult : UEGSCmd
{
    public int win_faction;

    public UEGSS2CArenaResult() : base(156) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(win_faction);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        win_faction = os.unmarshal_int();
    }
}
