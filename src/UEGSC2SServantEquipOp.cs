/*
 * Packs command 233 from six values written in field order: op, servant_id, slot, param, the bool
 * use_protect and bless_item_num.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 233.
/// </summary>
public class UEGSC2SServantEquipOp : UEGSCmd
{
    public int op;
    public int servant_id;
    public int slot;
    public int param;
    public bool use_protect;
    public int bless_item_num;

    public UEGSC2SServantEquipOp() : base(233) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // These six lines are the wire layout; moving one shifts every later value to a different
        // position.
        os.marshal(op);
        os.marshal(servant_id);
        os.marshal(slot);
        os.marshal(param);
        os.marshal(use_protect);
        os.marshal(bless_item_num);
        return os;
    }
}
