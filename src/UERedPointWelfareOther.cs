using UnityEngine;

/// <summary>
/// Awards waiting in the welfare page's activities other than the sign-in ones: the welfare menu
/// and the WELFARE tab of the charge dialog.
/// </summary>
public class UERedPointWelfareOther : UERedPointBase
{
    public override bool CanShow()
    {
        UEWelfareMan man = UEGlobal.GetWelfareMan();
        return man != null && man.CheckNormalActivitysInData(UEWelfare.WelfareShowType.WELFARE_NORMAL);
    }

    protected override void SetRedPointBtns()
    {
        DlgMain mainDlg = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (mainDlg != null)
        {
            AddBtn(mainDlg._openMainButtons);
        }
        DlgMainMenu mainMenuDlg = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (mainMenuDlg != null)
        {
            AddBtn(mainMenuDlg._welfareButton);
        }
        DlgChargeMain chargeMainDlg = UEGlobal.GetUIMan().GetDialog<DlgChargeMain>();
        if (chargeMainDlg != null)
        {
            AddBtn(chargeMainDlg.GetCell(DlgChargeMain.ChargeTab.WELFARE));
        }
    }
}
