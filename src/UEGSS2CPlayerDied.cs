/*
 * Carries idPlayer then idKiller, both longs, after the base command fields.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 22.
/// </summary>
public class UEGSS2CPlayerDied : UEGSCmd
{
    public long idPlayer;
    public long idKiller;

    public UEGSS2CPlayerDied() : base(22) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(idPlayer);
        os.marshal(idKiller);
        return os;
    }

    /// <summary>
    /// Both ids are longs, so a reversed read order would decode silently with victim and killer
    /// swapped.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        idPlayer = os.unmarshal_long();
        idKiller = os.unmarshal_long();
    }
}
