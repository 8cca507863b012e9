using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The end of the camp battle: which camp won, and whether it is the host's.
/// </summary>
public class DlgCampResult : DlgPanel
{
    public UILabel _winCampLabel;
    public GameObject _winNode;
    public GameObject _loseNode;

    public void SetWinCamp(UECampBattleMan.CAMP_ENUM winCamp)
    {
        bool hostWins = winCamp != UECampBattleMan.CAMP_ENUM.NONE_CAMP && winCamp == UECampBattleMan.GetHostPlayerCamp();
        if (_winCampLabel != null) _winCampLabel.text = UEGlobal.GetString("CAMP_NAME_" + winCamp.ToString());
        if (_winNode != null) _winNode.SetActive(hostWins);
        if (_loseNode != null) _loseNode.SetActive(!hostWins);
    }
}
