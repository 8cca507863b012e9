/*
 * Yellow red point when the seven-day welfare activity's HasUngetedAward is true; false when the
 * welfare manager or that activity is missing.
 */
using UnityEngine;

public class UERedPointSevenDays : UERedPointBase
{
    public UERedPointSevenDays() : base()
    {
    }

    public override bool CanShow()
    {
        if (UEGlobal.GetWelfareMan() != null)
        {
            UEWelfareActivity sevenAct = UEGlobal.GetWelfareMan().GetSevenDayActivity();
            if (sevenAct != null)
            {
                return sevenAct.HasUngetedAward();
            }
        }
        return false;
    }

    /// <summary>
    /// Adds no buttons; Tick skips any point whose button list is null or empty.
    /// </summary>
    protected override void SetRedPointBtns()
    {
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Yellow;
    }
}
