/*
 * Carries a success flag, an inventory index and a slot. Marshal appends them after the base
 * stream's content, and UnMarshal reads them back in the same order: the boolean first, then the
 * two ints.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 296.
/// </summary>
public class UEGSS2CCastingEquipRe : UEGSCmd
{
    public bool recastRe;
    public int inventoryIndex;
    public int slot;

    public UEGSS2CCastingEquipRe() : base(296) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(recastRe);
        os.marshal(inventoryIndex);
        os.marshal(slot);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        recastRe = os.unmarshal_boolean();
        inventoryIndex = os.unmarshal_int();
        slot = os.unmarshal_int();
    }
}
