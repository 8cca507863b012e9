/*
 * Lists wonderful-activity entries in a scroll view and acts on taps. OnInit starts the view
 * empty, and OnInitActivity loads the entry list and fills the view. Tapping an entry with a
 * positive linkId runs that link operation. Otherwise, an entry with a positive activityId is
 * looked up; an out-of-date activity only shows a notice. Otherwise the activity is opened in the
 * charge dialog or selected in the open welfare dialog, according to its show type.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgWelfareWonderful : DlgWelfareBase
{
    public DlgScrollView scrollView;

    /// <summary>
    /// Loaded only while null; once a list is obtained, later OnInitActivity calls reuse it without
    /// reloading.
    /// </summary>
    List<UIDataWonderfulActivity> lstUidata = null;

    public override void OnInit()
    {
        base.OnInit();
        if (scrollView != null)
        {
            // Zero cells and no callbacks, so the view is empty until OnInitActivity has data.
            scrollView.Init(0, null, null);
            scrollView.UpdateView();
        }
    }

    protected override void OnInitActivity()
    {
        base.OnInitActivity();

        if (lstUidata == null)
        {
            lstUidata = UIDataUtil.GetLstWelfareWonderfulActivity();
        }
        // A null or empty list leaves the empty view from OnInit in place.
        if (lstUidata != null && lstUidata.Count > 0)
        {
            if (scrollView != null)
            {
                scrollView.Init(lstUidata.Count, OnWonderfulCellCreate, OnWonderfulCellSelect);
                scrollView.UpdateView();
            }
        }
    }

    void OnWonderfulCellCreate(DlgGridCell cell, int Index)
    {
        DlgWelfareWonderfulCell wfcell = cell as DlgWelfareWonderfulCell;
        if (wfcell != null)
        {
            // Guards against callbacks for indexes outside the cached list.
            if (lstUidata != null && Index >= 0 && Index < lstUidata.Count)
            {
                if (lstUidata[Index] != null)
                {
                    wfcell.InitCell(lstUidata[Index]);
                }
            }
        }
    }

    void OnWonderfulCellSelect(DlgGridCell cell, int Index)
    {
        DlgWelfareWonderfulCell wfcell = cell as DlgWelfareWonderfulCell;
        if (wfcell != null)
        {
            if (lstUidata != null && Index >= 0 && Index < lstUidata.Count)
            {
                if (lstUidata[Index] != null)
                {
                    // linkId takes precedence; activityId is only considered when linkId is 0 or
                    // less.
                    if (lstUidata[Index].linkId > 0)
                    {
                        UELinkOperateMan linkMan = UEGlobal.GetLinkOperateMan();
                        if (linkMan != null)
                        {
                            linkMan.LinkOperate(lstUidata[Index].linkId, string.Empty);
                        }
                    }
                    else if (lstUidata[Index].activityId > 0)
                    {
                        UEWelfareMan man = UEGlobal.GetWelfareMan();
                        UEWelfareActivity act = null;
                        if (man != null)
                            act = man.GetActivityByID(lstUidata[Index].activityId) as UEWelfareActivity;
                        if (act != null)
                        {
                            // Expired activities stop here with an error notice and open nothing.
                            if (act.GetState() == UEWelfareBase.ActivityState.OutofDate)
                            {
                                UEGlobal.ShowNotify(UEGlobal.GetString("ACTIVITY_DUE"), DlgTipMan.MessageType.ERROR, false);
                                return;
                            }

                            // Undefined or recharge show types open the charge dialog on its
                            // welfare tab. If a welfare dialog is open, the activity is selected
                            // there as well.
                            if (act.GetWelfareShowType() == UEWelfare.WelfareShowType.WELFARE_UNDEFINIED
                                || act.GetWelfareShowType() == UEWelfare.WelfareShowType.WELFARE_RECHARGE)
                            {
                                DlgChargeMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>();
                                if (dlg != null)
                                {
                                    dlg.ClickTab(DlgChargeMain.ChargeTab.WELFARE, act);
                                    DlgWelfare dlgWelfare = UEGlobal.GetUIMan().GetDialog<DlgWelfare>();
                                    if (dlgWelfare != null && man != null && act != null)
                                    {
                                        dlgWelfare.SelectActivity(act.GetID());
                                    }
                                }
                            }
                            else if (act.GetWelfareShowType() == UEWelfare.WelfareShowType.WELFARE_WONDERFUL)
                            {
                                // Wonderful show types only select the activity in an already open
                                // welfare dialog; no dialog is opened. Any other show type does
                                // nothing.
                                DlgWelfare dlgWelfare = UEGlobal.GetUIMan().GetDialog<DlgWelfare>();
                                if (dlgWelfare != null && man != null && act != null)
                                {
                                    dlgWelfare.SelectActivity(act.GetID());
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
