using System;
using System.Collections.Generic;
using UnityEngine;

public class UEHostInteratorMan
{
    /// <summary>
    /// True while the host prepares or fights a duel with another player.
    /// </summary>
    public bool IsInPVPInteraction()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        return host != null && host.DuelInfo.DuelState != UEPlayer.DUEL_INFO.DUEL_STATE.STATE_NONE;
    }

    public void Tick(uint delTime)
    {
        // interactions start and end on the server's commands; nothing is timed here
    }
}
