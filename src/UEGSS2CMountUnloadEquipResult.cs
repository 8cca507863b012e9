using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 264: the equipment taken out of a slot of a mount.
/// </summary>
public class UEGSS2CMountUnloadEquipResult : UEGSCmd
{
    public int mount_id;
    public int slot;

    public UEGSS2CMountUnloadEquipResult() : base(264) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(mount_id);
        os.marshal(slot);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        mount_id = os.unmarshal_int();
        slot = os.unmarshal_int();
    }
}
