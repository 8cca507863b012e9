/*
 * Carries three ints, inventoryIndex, slot and level, after the command base; UnMarshal reads them
 * in the order Marshal writes them, so reordering one side alone misreads every field.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 294.
/// </summary>
public class UEGSS2CUpgradeEquipRe : UEGSCmd
{
    public int inventoryIndex;
    public int slot;
    public int level;

    public UEGSS2CUpgradeEquipRe() : base(294) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(inventoryIndex);
        os.marshal(slot);
        os.marshal(level);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        inventoryIndex = os.unmarshal_int();
        slot = os.unmarshal_int();
        level = os.unmarshal_int();
    }
}
