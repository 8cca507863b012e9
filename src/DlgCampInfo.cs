using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The camp battle page: the boom of each camp (asked for when it shows), joining camp A or B,
/// and the camp ranking of the players asked for.
/// </summary>
public class DlgCampInfo : DlgPanel
{
    public DlgButton _joinABtn;
    public DlgButton _joinBBtn;
    public DlgButton _rankBtn;
    public UILabel _boomALabel;
    public UILabel _boomBLabel;

    public override void OnInit()
    {
        base.OnInit();
        if (_joinABtn != null) _joinABtn.SetOnClickCallback(() => UEC2SDlv.JoinCamp(UECampBattleMan.CAMP_ENUM.CAMP_A));
        if (_joinBBtn != null) _joinBBtn.SetOnClickCallback(() => UEC2SDlv.JoinCamp(UECampBattleMan.CAMP_ENUM.CAMP_B));
        if (_rankBtn != null) _rankBtn.SetOnClickCallback(UEC2SDlv.GetCampRoleRank);
    }

    public override void OnShow()
    {
        base.OnShow();
        UEC2SDlv.GetAllCampBoomInfo();
    }

    /// <summary>
    /// The boom of each camp, as the server's camp list gives it.
    /// </summary>
    public void RefreshBoom(GNET.GetAllCampInfo_Re re)
    {
        foreach (GNET.Rpcdata.CampBoomInfo info in re.camp_boom_infos)
        {
            UILabel label = info.camp_id == (int)UECampBattleMan.CAMP_ENUM.CAMP_A ? _boomALabel
                : info.camp_id == (int)UECampBattleMan.CAMP_ENUM.CAMP_B ? _boomBLabel : null;
            if (label != null)
            {
                label.text = info.boom.ToString();
            }
        }
    }
}
