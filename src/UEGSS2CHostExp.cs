/*
 * Holds command 32's two ints, exp and storeExp. They are written after the base command data and
 * read back in the same order, so both methods must stay in step.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 32.
/// </summary>
public class UEGSS2CHostExp : UEGSCmd
{
    public int exp;
    public int storeExp;

    public UEGSS2CHostExp() : base(32) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(exp);
        os.marshal(storeExp);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        exp = os.unmarshal_int();
        storeExp = os.unmarshal_int();
    }
}
