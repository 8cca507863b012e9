using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 269: the equipment in a slot of a mount raised to the next level, and the
/// mount equipment power left.
/// </summary>
public class UEGSS2CMountEquipUpgradeResult : UEGSCmd
{
    public int mount_id;
    public int slot;
    public int equip_id;
    public int power;

    public UEGSS2CMountEquipUpgradeResult() : base(269) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(mount_id);
        os.marshal(slot);
        os.marshal(equip_id);
        os.marshal(power);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        mount_id = os.unmarshal_int();
        slot = os.unmarshal_int();
        equip_id = os.unmarshal_int();
        power = os.unmarshal_int();
    }
}
