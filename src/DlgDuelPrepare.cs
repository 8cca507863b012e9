using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgDuelPrepare : DlgPanel
{
    public UILabel _timeLabel;

    private UECounter mCounter = new UECounter();

    /// <summary>
    /// The countdown runs from the host's preparation time (ms) at the opening.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        mCounter.period = (uint)UEGlobal.GetHostPlayer().DuelInfo.DuelTimeCnt;
        mCounter.Reset(false);
    }

    /// <summary>
    /// Shows the whole seconds left; closes once the host's duel is no longer preparing (start, cancel, result).
    /// </summary>
    protected override void Tick()
    {
        base.Tick();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null || host.DuelInfo.DuelState != UEPlayer.DUEL_INFO.DUEL_STATE.STATE_PREPARE)
        {
            Close();
            return;
        }
        if (!mCounter.IncCounter(UEGlobal.GetTickTime()))
        {
            _timeLabel.text = ((mCounter.period - mCounter.counter) / 1000).ToString();
        }
    }
}
