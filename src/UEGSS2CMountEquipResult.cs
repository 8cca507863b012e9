using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 263: a piece of equipment put in a slot of a mount.
/// </summary>
public class UEGSS2CMountEquipResult : UEGSCmd
{
    public int mount_id;
    public int slot;
    public int equip_id;

    public UEGSS2CMountEquipResult() : base(263) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(mount_id);
        os.marshal(slot);
        os.marshal(equip_id);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        mount_id = os.unmarshal_int();
        slot = os.unmarshal_int();
        equip_id = os.unmarshal_int();
    }
}
