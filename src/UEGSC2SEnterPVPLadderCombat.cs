/*
 * Sends game command 114 with the int defender_rank appended after the base output.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 114.
/// </summary>
public class UEGSC2SEnterPVPLadderCombat : UEGSCmd
{
    public int defender_rank;

    public UEGSC2SEnterPVPLadderCombat() : base(114) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(defender_rank);
        return os;
    }
}
