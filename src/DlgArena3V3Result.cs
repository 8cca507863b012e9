using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The end of a 3v3 battle: won or lost (win_faction 0 is the host's loss), with the day's wins and losses.
/// </summary>
public class DlgArena3V3Result : DlgPanel
{
    public GameObject _winNode;
    public GameObject _loseNode;
    public UILabel _todayLabel;

    public void Init(UEGSS2CArenaResult result)
    {
        bool win = result != null && result.win_faction != 0;
        if (_winNode != null) _winNode.SetActive(win);
        if (_loseNode != null) _loseNode.SetActive(!win);
        UEArenaMan arena = UEGlobal.GetArenaMan();
        if (_todayLabel != null && arena != null)
        {
            _todayLabel.text = string.Format(UEGlobal.GetString("ARENA_TODAY_RESULT"), arena.TodayWinNum, arena.TodayFailNum);
        }
    }
}
