using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 29: grow the pack location to new_size slots (the answer,
/// UEGSS2CPlayerChangeInventorySize, names the same two).
/// </summary>
public class UEGSC2SSetInventorySize : UEGSCmd
{
    public int location;
    public int new_size;

    public UEGSC2SSetInventorySize() : base(29) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(location);
        os.marshal(new_size);
        return os;
    }
}
