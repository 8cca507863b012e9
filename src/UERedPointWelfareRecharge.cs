using UnityEngine;

/// <summary>
/// Awards waiting in the recharge welfare activities: the welfare menu and the WELFARE_RECHARE
/// tab of the charge dialog.
/// </summary>
public class UERedPointWelfareRecharge : UERedPointBase
{
    public override bool CanShow()
    {
        UEWelfareMan man = UEGlobal.GetWelfareMan();
        return man != null && man.CheckNormalActivitysInData(UEWelfare.WelfareShowType.WELFARE_RECHARGE);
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
            AddBtn(chargeMainDlg.GetCell(DlgChargeMain.ChargeTab.WELFARE_RECHARE));
        }
    }
}
