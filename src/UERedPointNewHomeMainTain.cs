/*
 * Warning-type red point computed from homeland data rather than a flag. It marks the _prof button
 * of DlgHostPlayer and tab cell 1 of DlgHostMain.
 */
using UnityEngine;

public class UERedPointNewHomeMainTain : UERedPointBase
{
    public UERedPointNewHomeMainTain()
    {

    }

    public override bool CanShow()
    {
        UEHomeLandMan hman = UEGlobal.GetHomelandMan();
        if (hman != null)
        {
            UEHomeLandMan.HostHouseInfo hinfo = hman.GetHostHomeInfo();
            if (hinfo != null)
            {
                // Example: maintainstate 1 or 2 shows the point, while 0 or 3 hides it. A missing
                // manager or house info also hides it.
                if (hinfo.maintainstate == 2 || hinfo.maintainstate == 1)
                {
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
       
    }

    protected override void SetRedPointBtns()
    {
        DlgHostPlayer hplayerDlg = UEGlobal.GetUIMan().GetDialog<DlgHostPlayer>();
        if (hplayerDlg != null)
        {
            AddBtn(hplayerDlg._prof);
        }

        DlgHostMain hmainDlg = UEGlobal.GetUIMan().GetDialog<DlgHostMain>();
        if (hmainDlg != null)
        {
            AddBtn(hmainDlg._tabView.GetCell(1));
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Warning;
    }
}
