using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The league activities page: whether the league activity and the league war run now (and on which line), and the
/// task experience the host gained from them (both asked when shown).
/// </summary>
public class DlgLeagueActivity : DlgChild
{
    public UILabel _activityState;
    public UILabel _warState;
    public UILabel _taskExp;

    public override void OnShow()
    {
        base.OnShow();
        UEC2SDlv.GetLeagueActivity(UELeagueActivityMan.LeagueActivityType.LEAGUE_ACTIVITY);
        UEC2SDlv.GetLeagueActivity(UELeagueActivityMan.LeagueActivityType.LEAGUE_WAR);
        RefreshActivity();
    }

    public void RefreshActivity()
    {
        UELeagueActivityMan man = UEGlobal.GetLeagueActivityMan();
        if (man == null)
        {
            return;
        }
        SetState(_activityState, man.GetActivityState(UELeagueActivityMan.LeagueActivityType.LEAGUE_ACTIVITY));
        SetState(_warState, man.GetActivityState(UELeagueActivityMan.LeagueActivityType.LEAGUE_WAR));
        if (_taskExp != null)
        {
            _taskExp.text = man.TaskExp.ToString();
        }
    }

    private static void SetState(UILabel label, UELeagueActivityMan.ActivityState state)
    {
        if (label != null)
        {
            // an activity running shows the line it runs on
            label.text = state != null && state.open ? state.line.ToString() : UEGlobal.GetString("ACTIVITY_NOTOPEN");
        }
    }
}
