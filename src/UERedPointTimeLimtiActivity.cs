using UnityEngine;

/// <summary>
/// A time-limited welfare activity runs (sign-in ones aside): the welfare menu.
/// </summary>
public class UERedPointTimeLimtiActivity : UERedPointBase
{
    public override bool CanShow()
    {
        UEWelfareMan man = UEGlobal.GetWelfareMan();
        return man != null && man.CheckTimeLimitActivity();
    }

    protected override void SetRedPointBtns()
    {
        DlgMainMenu mainMenuDlg = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (mainMenuDlg != null)
        {
            AddBtn(mainMenuDlg._welfareButton);
        }
    }
}
