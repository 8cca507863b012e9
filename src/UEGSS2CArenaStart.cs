/*
 * Carries command 155's count_down and info ints. Marshal appends them after the base contents in
 * that order, and UnMarshal reads them back in the same order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 155.
/// </summary>
public class UEGSS2CArenaStart : UEGSCmd
{
    public int count_down;
    public int info;

    public UEGSS2CArenaStart() : base(155) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(count_down);
        os.marshal(info);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        count_down = os.unmarshal_int();
        info = os.unmarshal_int();
    }
}
