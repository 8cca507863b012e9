/*
 * Carries two int time values for command 271, prepare_end_tm then war_end_tm. Marshal appends
 * them after the base contents, and UnMarshal reads them back in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 271.
/// </summary>
public class UEGSS2CCampWarPrepare : UEGSCmd
{
    public int prepare_end_tm;
    public int war_end_tm;

    public UEGSS2CCampWarPrepare() : base(271) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(prepare_end_tm);
        os.marshal(war_end_tm);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        prepare_end_tm = os.unmarshal_int();
        war_end_tm = os.unmarshal_int();
    }
}
