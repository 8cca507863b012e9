using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgCampSituation: the members the code calls on it.
/// </summary>
public class DlgCampSituation : DlgPanel
{
    public void SetEndTime(int arg0)
    {
        throw new NotImplementedException();
    }

    public void SetPvpPoint(object arg0, object arg1)
    {
        throw new NotImplementedException();
    }

    public void SetCampScore(object campAScore, object campBScore)
    {
        throw new NotImplementedException();
    }

    public void RefreshSceneVarData()
    {
        throw new NotImplementedException();
    }
}
