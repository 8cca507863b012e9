/*
 * Carries command 274 as three ints after the base header: new_server_stage, online_change and
 * exp_enhance_ratio. UnMarshal reads them in the same sequence, so reordering the fields on only
 * one side would swap their values.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 274.
/// </summary>
public class UEGSS2CServerStageChange : UEGSCmd
{
    public int new_server_stage;
    public int online_change;
    public int exp_enhance_ratio;

    public UEGSS2CServerStageChange() : base(274) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(new_server_stage);
        os.marshal(online_change);
        os.marshal(exp_enhance_ratio);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        new_server_stage = os.unmarshal_int();
        online_change = os.unmarshal_int();
        exp_enhance_ratio = os.unmarshal_int();
    }
}
