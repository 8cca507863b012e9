using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 240: the apocalypse maze grid the host moves to.
/// </summary>
public class UEGSC2SApocalypseMovePosition : UEGSCmd
{
    public int grid_index;

    public UEGSC2SApocalypseMovePosition() : base(240) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(grid_index);
        return os;
    }
}
