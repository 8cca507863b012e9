using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 236: the condition chosen for the event of an apocalypse maze grid.
/// </summary>
public class UEGSC2SApocalypseSpecialBarrierChoose : UEGSCmd
{
    public int grid_index;
    public int choose_index;

    public UEGSC2SApocalypseSpecialBarrierChoose() : base(236) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(grid_index);
        os.marshal(choose_index);
        return os;
    }
}
