/*
 * Carries command 131 as the long roleId followed by the int pkLevel. Command 132 uses the same
 * long-then-int layout, so only the code passed to the base constructor tells the two apart.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 131.
/// </summary>
public class UEGSS2CPK_LEVEL_NOTIFY : UEGSCmd
{
    public long roleId;
    public int pkLevel;

    public UEGSS2CPK_LEVEL_NOTIFY() : base(131) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(roleId);
        os.marshal(pkLevel);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        roleId = os.unmarshal_long();
        pkLevel = os.unmarshal_int();
    }
}
