using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 78: take the gem of hole slot out of the worn equipment index
/// (the answer, UEGSS2CGemRemoveResult, names the same two and the bag slot it went to).
/// </summary>
public class UEGSC2SGemUnlay : UEGSCmd
{
    public int index;
    public int slot;

    public UEGSC2SGemUnlay() : base(78) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(index);
        os.marshal(slot);
        return os;
    }
}
