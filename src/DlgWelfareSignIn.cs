/*
 * Drives a monthly sign-in calendar: a grid with blank cells for weekdays before the 1st, then one
 * award cell per day of the server month. OnInit sizes and builds the grid, scrolls today's cell
 * into view and loads the header texture. OnInitActivity refreshes the grid, month title, cost,
 * sign-in button and total count. Tick keeps the patch button, cost colour and accumulate red
 * point current. Signing in sends today's day index to the server. Patching asks for confirmation
 * with the cost and then claims the earliest unclaimed day.
 */
using UnityEngine;
using BelraVex;
using System.Collections.Generic;

public class DlgWelfareSignIn : DlgWelfareBase
{
    public DlgScrollView SignInScrollView;
    public UILabel MonthTitle;
    public UILabel SignInTotalDay;
    public DlgButton AddUpBtn;
    public UILabel AddUpCost;
    public DlgButton PatchBtn;
    public DlgButton SignInBtn;


    public UITexture TopBg;
    public string TopBgPath = "Interface&Atlas&Textures&Texture_BG&Rename_Bg";

    /// <summary>
    /// Number of leading blank cells, equal to the weekday of the month's first day (Sunday = 0).
    /// </summary>
    private int mEmptyCount = 0;

	public override void OnInit()
	{
		base.OnInit();

        if (AddUpBtn != null)
        {
            AddUpBtn.SetOnClickCallback(AddUpBtnOnClick);
        }

        if (PatchBtn != null)
        {
            PatchBtn.SetOnClickCallback(PatchBtnOnClick);
        }

        if (SignInBtn != null)
        {
            SignInBtn.SetOnClickCallback(SignInBtnOnClick);
        }

        // DayOfWeek numbers Sunday as 0. If the 1st is a Wednesday, there are 3 blanks; with 30
        // days the grid has 33 cells.
        mEmptyCount = (int)UETimeUtil.GetServFirstDayInMonth().DayOfWeek;
        if (SignInScrollView != null)
        {
            SignInScrollView.Init(mEmptyCount + UETimeUtil.GetServDaysInMonth(), OnCreateSignInCell, null);
            SignInScrollView.UpdateView();
            // Maps today to its grid cell: with 3 blanks and today being the 10th, curIndex = 10 -
            // 1 + 3 = 12.
            int curIndex = UETimeUtil.GetServDay() - 1 + mEmptyCount;
            DlgWelfareSignInCell todayCell = SignInScrollView.GetCell(curIndex) as DlgWelfareSignInCell;
            if (todayCell != null)
            {
                todayCell.ShowSignInCell();
            }
        }

        if (null != TopBg && null == TopBg.mainTexture)
        {
            UEGlobal.GetUIAsset(TopBgPath, MapTextureLoaded, false);
        }
	}

    private void AddUpBtnOnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgWelfareSignInAccumulate>();    
    }

    private void PatchBtnOnClick()
    {
        UEHostTreasure host = UEGlobal.GetHostTreasure();
        if (mActivity != null && host != null)
        {
            long outVal = 0;
            if (host.CheckCash(GetAddUpCostCash(), ref outVal, false, true))
            {
                // The confirm box carries the activity and the cost as info1 and info2, which
                // SureCallBack reads back.
                UEGlobal.PopupMsgBox(
                DlgMsgBox.MB_STYLE.OK_CANCEL,
                string.Format(UEGlobal.GetString("WELFARE_PATCH_SIGN_IN_SURE"), GetAddUpCostCash()),
                null,
                SureCallBack,
                mActivity,
                GetAddUpCostCash());
            }
        }
    }

    private void SureCallBack(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEHostTreasure host = UEGlobal.GetHostTreasure();
            UEWelfareActivity activity = info1 as UEWelfareActivity;
            // info2 is the boxed int cost passed by PatchBtnOnClick, so it unboxes as int.
            int cashNeed = (int)info2;
            if (activity != null && host != null)
            {
                long outVal = 0;
                // Cash is checked again because the balance may have changed while the box was
                // open.
                if (host.CheckCash(cashNeed, ref outVal, false, true))
                {
                    // Claims the earliest unclaimed award, which is the missed day being patched.
                    UEC2SCmd.CmdAcceptActivityAward(activity.GetID(), new int[] { activity.GetFirstUngetedAwardIndex() });
                }
            }
        }
    }

    private void SignInBtnOnClick()
    {
        if (UEDistrictConf.IsJapanBreakPoint())
        {
            UEJapanUtil.ReportSignIn();
        }

        if (mActivity != null)
        {
            // Claims today's award by its zero-based day index: on the 10th this is 9.
            UEC2SCmd.CmdAcceptActivityAward(mActivity.GetID(), new int[] { UETimeUtil.GetServDay() - 1 });
        }
    }

    protected override void OnInitActivity()
    {
        base.OnInitActivity();

        if (null == UEGlobal.GetWelfareMan())
        {
            return;
        }

        if (SignInScrollView != null)
        {
            SignInScrollView.UpdateViewOnly(-1);
        }

        // 更新月份
        if (MonthTitle != null)
        {
            // The title key is built from the month number: month 3 reads
            // "WELFARE_SIGN_IN_MONTH_3".
            MonthTitle.text = UEGlobal.GetString("WELFARE_SIGN_IN_MONTH_" + UETimeUtil.GetServMonth());
        }

        // 签到消费
        if (AddUpCost != null)
        {
            AddUpCost.text = GetAddUpCostCash().ToString();
        }

        // 更新今天是否可以签到
        if (SignInBtn != null && UEGlobal.GetWelfareMan() != null)
        {
            bool canSignIn = UEGlobal.GetWelfareMan().CanSignInToday();
            SignInBtn.SetEnable(canSignIn);
            SignInBtn.ShowRedPoint(canSignIn, DlgButton.RedPointType.Yellow);
        }

        if (SignInTotalDay != null)
        {
            SignInTotalDay.text = string.Format(
                UEGlobal.GetString("WELFARE_TOTAL_SIGN_IN"),
                GetSignInTotolCount());
        }
    }

    private void OnCreateSignInCell(DlgGridCell cell, int index)
    {
        if (null == mActivity)
        {
            return;
        }

        DlgWelfareSignInCell welfareCell = cell as DlgWelfareSignInCell;
        if (welfareCell != null)
        {
            // Blank cells before the 1st get no award and their award cell is hidden.
            if (index < mEmptyCount)
            {
                welfareCell.Init(null, null);

                if (welfareCell.AwardCell != null)
                {
                    welfareCell.AwardCell.Hide();
                }
            }
            else
            {
                if (welfareCell.AwardCell != null)
                {
                    welfareCell.AwardCell.Show();
                }

                // day is 0 only for today's cell: with 3 blanks on the 10th, index 12 gives 10 - 1
                // - (12 - 3) = 0.
                int day = UETimeUtil.GetServDay() - 1 - (index - mEmptyCount);
                welfareCell.ShowTodayMark(day == 0);

                List<UEWelfare.BatchAward> awards = mActivity.GetAwards();
                // Award data starts after the blanks: with 3 blanks, index 12 reads awards[9], the
                // 10th. Indices past the award list leave the cell uninitialised.
                int dataIndex = index - mEmptyCount;
                if (dataIndex >= 0 && dataIndex < awards.Count)
                {
                    welfareCell.Init(awards[dataIndex], null);
                }
            }
        }
    }

    private int GetAddUpCostCash()
    {
        if (mActivity != null)
        {
            // The patch price comes from the activity's Param1; without an activity it is 0.
            return mActivity.GetParam1();
        }

        return 0;
    }

    protected override void Tick()
    {
        base.Tick();

        if (UEGlobal.GetWelfareMan() == null)
        {
            return;
        }

        if (PatchBtn != null && UEGlobal.GetHostTreasure() != null && mActivity != null)
        {
            // Patching is enabled only when the earliest unclaimed day is before today. On the
            // 10th, an unclaimed index 4 enables it, while 9 (today) or -1 (none) disables it.
            int ungeted = mActivity.GetFirstUngetedAwardIndex();
            PatchBtn.SetEnable(
                ungeted >= 0
                && ungeted < UETimeUtil.GetServDay() - 1);
        }

        if (AddUpCost != null && UEGlobal.GetHostTreasure() != null)
        {
            long outVal = 0;
            // The cost label turns red when the cash check fails.
            UIUtility.SetLabelRed(AddUpCost, !UEGlobal.GetHostTreasure().CheckCash(GetAddUpCostCash(), ref outVal, true, false));
        }

        if (AddUpBtn != null)
        {
            UEWelfareActivity accSignInAct = UEGlobal.GetWelfareMan().GetAccSignInActivity();
            if (accSignInAct != null)
            {
                AddUpBtn.ShowRedPoint(accSignInAct.HasUngetedAward(), DlgButton.RedPointType.Yellow);
            }
        }
    }

    public int GetSignInTotolCount()
    {
        if (mActivity != null)
        {
            // The total shown is the number of awards already in the Geted state.
            return mActivity.GetAwardCountByState(UEWelfare.BatchAwardState.Geted);
        }

        return 0;
    }

    public int GetEmptyCount()
    {
        return mEmptyCount;
    }

    private void MapTextureLoaded(string str, object obj)
    {
        if (null == obj)
        {
            return;
        }

        TopBg.mainTexture = obj as Texture;
    }

    public override void OnClose()
    {
        base.OnClose();
        if (null != TopBg)
        {
            TopBg.mainTexture = null;
            // Releasing the texture on close means the next OnInit, which finds mainTexture null,
            // loads it again.
            UEUITools.ReleaseAsset(TopBgPath, MapTextureLoaded, true);
        }
    }
}
