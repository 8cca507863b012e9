/*
 * Shows a red point when the host servant's CanUnlockServantShape returns true, and false without
 * a host servant. It marks the main opener, the menu minion button, the minion dialog's servant
 * tab and the shape tab of the servant property dialog. Each dialog is used only when GetDialog
 * returns it.
 */
using UnityEngine;

public class UERedPointServantSkillActive : UERedPointBase
{
    public UERedPointServantSkillActive() : base()
    {
    }

    public override bool CanShow()
    {
        if (UEGlobal.GetHostServant() != null)
        {
            return UEGlobal.GetHostServant().CanUnlockServantShape();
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
            AddBtn(menuDlg._minionButton);
        }

        DlgMinionMain minionMain = UEGlobal.GetUIMan().GetDialog<DlgMinionMain>();
        if (minionMain != null)
        {
            AddBtn(minionMain.GetServantTab());
        }

        DlgServantPropertyMain heroProp = UEGlobal.GetUIMan().GetDialog<DlgServantPropertyMain>();
        if (heroProp != null)
        {
            AddBtn(heroProp.GetShapeTab());
        }
    }
}
