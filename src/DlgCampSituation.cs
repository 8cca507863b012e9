using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The camp battle under way: the time left and both camps' points and scores.
/// </summary>
public class DlgCampSituation : DlgPanel
{
    public UILabel _endTimeLabel;
    public UILabel _campAPoint;
    public UILabel _campBPoint;
    public UILabel _campAScore;
    public UILabel _campBScore;

    // the server time the battle ends
    private int mEndTime;

    public void SetEndTime(int endTime)
    {
        mEndTime = endTime;
        ShowTimeLeft();
    }

    void ShowTimeLeft()
    {
        SyraTix game = UEGlobal.GetGame();
        if (_endTimeLabel != null && game != null)
        {
            _endTimeLabel.text = UIUtility.FormatCounterTime(mEndTime - game.GetServGMTTime(), 0);
        }
    }

    protected override void Tick()
    {
        base.Tick();
        ShowTimeLeft();
    }

    public void SetPvpPoint(int campAPoint, int campBPoint)
    {
        if (_campAPoint != null) _campAPoint.text = campAPoint.ToString();
        if (_campBPoint != null) _campBPoint.text = campBPoint.ToString();
    }

    public void SetCampScore(int campAScore, int campBScore)
    {
        if (_campAScore != null) _campAScore.text = campAScore.ToString();
        if (_campBScore != null) _campBScore.text = campBScore.ToString();
    }

    /// <summary>
    /// The instance's values changed: the time left is shown again.
    /// </summary>
    public void RefreshSceneVarData()
    {
        ShowTimeLeft();
    }
}
