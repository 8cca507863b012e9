/*
 * Carries three ints, exp, reason and param, then a Vector3 pos, then an int expType, in the same
 * order in both methods.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 31.
/// </summary>
public class UEGSS2CReceiveExp : UEGSCmd
{
    public int exp;
    public int reason;
    public int param;
    public Vector3 pos;
    public int expType;

    public UEGSS2CReceiveExp() : base(31) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(exp);
        os.marshal(reason);
        os.marshal(param);
        // pos goes through UEGSCmdCodec's Vector3 writer here and its reader in UnMarshal, sitting
        // between param and expType, so both methods must keep it at that position.
        UEGSCmdCodec.WriteVector3(os, pos);
        os.marshal(expType);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        exp = os.unmarshal_int();
        reason = os.unmarshal_int();
        param = os.unmarshal_int();
        pos = UEGSCmdCodec.ReadVector3(os);
        expType = os.unmarshal_int();
    }
}
