/*
 * Yellow red point when the welfare manager's CanSignInToday or the accumulated sign-in activity's
 * HasUngetedAward is true. It marks the main opener, the menu welfare button and the welfare
 * dialog's sign-in tab.
 */
using UnityEngine;
using System.Collections.Generic;

public class UERedPointSignIn : UERedPointBase
{
    public UERedPointSignIn() : base()
    {
    }

    public override bool CanShow()
    {
        List<UIDataRedPointLevel> list = UIDataUtil.GetLstRedPointLevel();
        // The limit gate is skipped when the level table is null or empty or there is no host
        // player.
        if (list != null && list.Count > 0 && UEGlobal.GetHostPlayer() != null && UEGlobal.IsLimited(list[0].welfare_sign_in))
        {
            return false;
        }
        if (UEGlobal.GetWelfareMan() != null)
        {
            UEWelfareActivity accAct = UEGlobal.GetWelfareMan().GetAccSignInActivity();
            // Both the welfare manager and the accumulated activity must exist; otherwise the
            // answer is false even if CanSignInToday would be true.
            if (accAct != null)
            {
                return UEGlobal.GetWelfareMan().CanSignInToday() || accAct.HasUngetedAward();
            }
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
            AddBtn(menuDlg._welfareButton);
        }

        DlgWelfare welfare = UEGlobal.GetUIMan().GetDialog<DlgWelfare>();
        if (welfare != null)
        {
            AddBtn(welfare.GetSignInTab());
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Yellow;
    }
}
