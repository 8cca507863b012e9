/*
 * Shows one award at a time from a multi-day activity and counts down to its unlock.
 * OnInitActivity picks the starting index, then UpdateCurAward loads that award into the cell.
 * Subclasses override UpdateCurAward and change mCurSelectIndex to page through the days. Tick
 * recomputes the countdown label every tick from the selected index.
 */
using BelraVex;

public class DlgWelfareSingleOper : DlgWelfareBase
{
    public DlgWelfareBatchAwardCellBase BatchAwardCell;
    public UILabel LeftTimeLabel;

    /// <summary>
    /// Selected award index, shared with subclasses that page through the days.
    /// </summary>
    protected int mCurSelectIndex;

    public override void OnInit()
    {
        base.OnInit();

        if (BatchAwardCell != null)
        {
            BatchAwardCell.OnInit();
        }
    }

    protected override void OnInitActivity()
    {
        base.OnInitActivity();
        if (mActivity != null)
        {
            int todayIndex = mActivity.GetAwardIndex();
            // Starts on today's award if it is unclaimed, otherwise on the first unclaimed award,
            // otherwise on tomorrow. If none of these applies, the previous selection is kept.
            if (mActivity.GetAwardStateByIndex(todayIndex) == UEWelfare.BatchAwardState.Ungeted)
            {
                mCurSelectIndex = todayIndex;
            }
            else if (mActivity.HasUngetedAward())
            {
                mCurSelectIndex = mActivity.GetFirstUngetedAwardIndex();
            }
            else if (todayIndex + 1 < mActivity.GetAwardCount())
            {
                mCurSelectIndex = todayIndex + 1;
            }
        }
        else
        {
            mCurSelectIndex = 0;

        }
        UpdateCurAward();
    }

    protected virtual void UpdateCurAward()
    {
        if (mActivity == null)
        {
            return;
        }

        if (BatchAwardCell != null
            && mActivity.GetAwards() != null
            && mCurSelectIndex >= 0 && mCurSelectIndex < mActivity.GetAwards().Count)
        {
            // Index is set before Init so the cell reads the right day while it initialises.
            BatchAwardCell.Index = mCurSelectIndex;
            BatchAwardCell.Init(mActivity.GetAwards()[mCurSelectIndex]);
        }
    }

    protected override void Tick()
    {
        base.Tick();

        if (LeftTimeLabel != null && mActivity != null)
        {
            int surplusTime = -1;
            if (mCurSelectIndex == 0
                && mActivity.GetState() == UEWelfareBase.ActivityState.Delay)
            {
                // The first day of a delayed activity counts down the activity delay instead of a
                // day boundary.
                surplusTime = mActivity.GetDelayLeftSeconds();
            }
            else
            {
                // With a 86400-second day, selection 2, award index 0 and 36000 s passed today,
                // this gives 2 * 86400 - 36000 = 136800 s.
                surplusTime = (mCurSelectIndex - mActivity.GetAwardIndex()) * UETimeUtil.GetOneDayTotalSeconds()
                                - UETimeUtil.GetTodayPassSeconds();
            }

            // Days already unlocked give zero or less, so the label is cleared.
            if (surplusTime > 0)
            {
                LeftTimeLabel.text = UIUtility.TimeToString(surplusTime);
            }
            else
            {
                LeftTimeLabel.text = string.Empty;
            }
        }
    }
}
