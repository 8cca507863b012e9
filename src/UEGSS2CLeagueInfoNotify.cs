/*
 * Carries command 242's two longs, pid and league_id, followed by an int league_rank.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 242.
/// </summary>
public class UEGSS2CLeagueInfoNotify : UEGSCmd
{
    public long pid;
    public long league_id;
    public int league_rank;

    public UEGSS2CLeagueInfoNotify() : base(242) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(pid);
        os.marshal(league_id);
        os.marshal(league_rank);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // Both longs are read before the int, matching Marshal; changing either order misplaces
        // league_rank.
        pid = os.unmarshal_long();
        league_id = os.unmarshal_long();
        league_rank = os.unmarshal_int();
    }
}
