/*
 * Carries command 132 as the long roleId followed by the int pkValue, after the base class's part.
 * The layout mirrors command 131 and differs only in the code given to the base constructor.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 132.
/// </summary>
public class UEGSS2CPK_VALUE_NOTIFY : UEGSCmd
{
    public long roleId;
    public int pkValue;

    public UEGSS2CPK_VALUE_NOTIFY() : base(132) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(roleId);
        os.marshal(pkValue);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        roleId = os.unmarshal_long();
        pkValue = os.unmarshal_int();
    }
}
