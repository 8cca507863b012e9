/*
 * Carries roleId as a long and faction as an int after the base fields. Here faction is a signed
 * int, whereas the shared player record stores faction as a uint.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 280.
/// </summary>
public class UEGSS2CPlayerInfoChange : UEGSCmd
{
    public long roleId;
    public int faction;

    public UEGSS2CPlayerInfoChange() : base(280) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(roleId);
        os.marshal(faction);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        roleId = os.unmarshal_long();
        faction = os.unmarshal_int();
    }
}
