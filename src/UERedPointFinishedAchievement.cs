/*
 * Shows a yellow point when the host has achievements waiting for their award. CanShow needs the
 * host task manager and a non-empty award list. It returns true on the first listed id that
 * IsAchieveIdInXML accepts and ignores ids it rejects. SetRedPointBtns places the point on the
 * main open button, the adventure menu button and the achievement tab.
 */
using System.Collections.Generic;

public class UERedPointFinishedAchievement : UERedPointBase
{
    public UERedPointFinishedAchievement() : base() { }

    public override bool CanShow()
    {
        UEHostTask host_task = UEGlobal.GetHostTaskMan();
        if (host_task == null)
        {
            return false;
        }

        if (host_task.GetAwardAchievementList() == null ||
            host_task.GetAwardAchievementList().Count < 1)
        {
            return false;
        }

        for (int i = 0, size = host_task.GetAwardAchievementList().Count; i < size; ++i)
        {
            if (host_task.IsAchieveIdInXML(host_task.GetAwardAchievementList()[i]))
            {
                return true;
            }
        }

        return false;
    }

    protected override void SetRedPointBtns()
    {
        UEHostTask host_task = UEGlobal.GetHostTaskMan();
        if (host_task == null)
        {
            return;
        }

        // A null list adds no buttons. An empty list still reaches the lookups below, so buttons
        // are added even though CanShow would report false.
        List<uint> lst_finished_id = host_task.GetAwardAchievementList();
        if (lst_finished_id == null)
        {
            return;
        }

        DlgMain main = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (main != null)
        {
            AddBtn(main._openMainButtons);
        }

        DlgMainMenu menu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (menu != null)
        {
            AddBtn(menu._adventureButton);
        }

        DlgAdventureMain adventure = UEGlobal.GetUIMan().GetDialog<DlgAdventureMain>();
        if (adventure != null)
        {
            AddBtn(adventure.GetTab(DlgAdventureMain.TabType.ACHIEVEMENT));
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Yellow;
    }
}
