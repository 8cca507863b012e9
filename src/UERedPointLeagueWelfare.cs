/*
 * Decides whether the league welfare buttons get a yellow red point. It combines a gate from the
 * red-point level table with the league skill manager's CanGetLeagueAward. It then lists the
 * main-screen opener, menu league button, league tab, skill tab and welfare button for
 * UERedPointMan to mark.
 */
using UnityEngine;
using System.Collections.Generic;

public class UERedPointLeagueWelfare : UERedPointBase
{
    public UERedPointLeagueWelfare() : base()
    {
    }

    public override bool CanShow()
    {
        // Only the first row of the level table is read; when the table is null or empty, or there
        // is no host player, the limit check is skipped.
        List<UIDataRedPointLevel> list = UIDataUtil.GetLstRedPointLevel();
        if (list != null && list.Count > 0 && UEGlobal.GetHostPlayer() != null && UEGlobal.IsLimited(list[0].league_skill_limit))
        {
            return false;
        }
        if (UEGlobal.GetSkillLeagueMan() != null)
        {
            return UEGlobal.GetSkillLeagueMan().CanGetLeagueAward();
        }
        // With no league skill manager the point counts as showable.
        return true;
    }

    protected override void SetRedPointBtns()
    {
        DlgMain mainDlg = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (mainDlg != null)
        {
            AddBtn(mainDlg._openMainButtons);
        }
        DlgMainMenu menuDlg = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (menuDlg != null)
        {
            AddBtn(menuDlg.ButtonLeague);
        }
        DlgLeagueMain leagueMain = UEGlobal.GetUIMan().GetDialog<DlgLeagueMain>();
        if (leagueMain != null)
        {
            AddBtn(leagueMain.GetLeagueTab());
        }
        DlgLeagueInfoMain skillMain = UEGlobal.GetUIMan().GetDialog<DlgLeagueInfoMain>();
        if (skillMain != null)
        {
            AddBtn(skillMain.GetSkillTab());
        }
        DlgLeagueSkill skillLeague = UEGlobal.GetUIMan().GetDialog<DlgLeagueSkill>();
        if (skillLeague != null)
        {
            AddBtn(skillLeague.GetLeagueWelfareBtn);
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Yellow;
    }
}
