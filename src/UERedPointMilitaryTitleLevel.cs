/*
 * Shows a red point once the host player reaches the configured opening level and the military
 * title manager reports an inlay slot, an upgrade or an unlockable slot. It marks the same main,
 * menu and military title tab buttons as the medal point, plus the title level tab of the second
 * page.
 */
using UnityEngine;

public class UERedPointMilitaryTitleLevel : UERedPointBase
{
    public UERedPointMilitaryTitleLevel() : base()
    {

    }

    public override bool CanShow()
    {
        int curLevel = UEGlobal.GetHostPlayerLevel();
        // With no special-ID config the level gate is skipped; with it, a player exactly at
        // military_title_open_need_level passes.
        if (UEDataUtil.GetSpecialIDConfig() != null && curLevel < UEDataUtil.GetSpecialIDConfig().military_title_open_need_level)
        {
            return false;
        }
        UEMilitaryTitleMan man = UEGlobal.GetMilitaryTitleMan();
        if (man != null)
        {
            // Checks run in order and stop at the first true one; a missing manager yields false.
            if (man.HaveCanInlaySlot()) return true;
            if (man.CheckCanUpgrade()) return true;
            if (man.HaveCanUnlockSlot()) return true;
        }
        return false;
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
            AddBtn(menuDlg.ButtonTitle);
        }

        DlgTitleMain titleMain = UEGlobal.GetUIMan().GetDialog<DlgTitleMain>();
        if (titleMain != null)
        {
            DlgGridCell cell = titleMain.GetTabCell(DlgTitleMain.ChildPanelEnum.MILITARY_TITLE);
            if (cell != null)
            {
                AddBtn(cell);
            }
        }

        DlgTitleSecondPage titleSecond = UEGlobal.GetUIMan().GetDialog<DlgTitleSecondPage>();
        if (titleSecond != null)
        {
            DlgGridCell cell = titleSecond.GetTabCell(DlgTitleSecondPage.ChildPanelEnum.MILITARY_TITLE_LEVEL);
            if (cell != null)
            {
                AddBtn(cell);
            }
        }
    }
}
