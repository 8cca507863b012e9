/*
 * Carries the countdown for command 288 as one int. Marshal appends it after the base contents,
 * and UnMarshal reads it from the same position.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 288.
/// </summary>
public class UEGSS2CBloodArenaStart : UEGSCmd
{
    public int count_down;

    public UEGSS2CBloodArenaStart() : base(288) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(count_down);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        count_down = os.unmarshal_int();
    }
}
