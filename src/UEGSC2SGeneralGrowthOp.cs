/*
 * Sends game command 235 with three ints written in order: op, storage, cultivate_id. The field
 * order here is the order on the wire.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 235.
/// </summary>
public class UEGSC2SGeneralGrowthOp : UEGSCmd
{
    public int op;
    public int storage;
    public int cultivate_id;

    public UEGSC2SGeneralGrowthOp() : base(235) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(op);
        os.marshal(storage);
        os.marshal(cultivate_id);
        return os;
    }
}
