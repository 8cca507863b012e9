using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 18: sort the pack where (the answer is UEGSS2CSortInventory).
/// </summary>
public class UEGSC2SSortInventory : UEGSCmd
{
    public int where;

    public UEGSC2SSortInventory() : base(18) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(where);
        return os;
    }
}
