/*
 * One day cell in the sign-in calendar, showing the date, a today marker and a marker for awards
 * with a card bonus. When its award becomes claimed, or when asked to, it scrolls itself into
 * view.
 */
using BelraVex;

public class DlgWelfareSignInCell : DlgWelfareBatchAwardCellSingle
{
    public UILabel DateLabel;
    public UnityEngine.GameObject TodayMarkObj;
	public UnityEngine.GameObject WelfCardObj;

    protected override void OnInitAward()
    {
        base.OnInitAward();
        if (DateLabel != null)
        {
            DlgWelfareSignIn dlg = UEGlobal.GetUIMan().GetDialog <DlgWelfareSignIn>();
            if (dlg != null)
            {
                // The cell index is offset by the sign-in dialog's blank count: Index 12 with 3
                // blanks gives day 12 + 1 - 3 = 10.
                int day = Index + 1 - dlg.GetEmptyCount();
                DateLabel.text = string.Format(
                    UEGlobal.GetString("STRING_DATE_MONTH_DAY"),
                    UETimeUtil.GetServMonth(), day);
            }

        }
        
		if (WelfCardObj != null)
		{
			bool isPop = false;
			if(mBatchAward != null)
			{
				// The card marker shows only for awards whose GetWelfCardParam is positive;
				// without an award it stays hidden.
				isPop = mBatchAward.GetWelfCardParam() > 0;
			}
			WelfCardObj.SetActive(isPop);
		}
    }

    protected override void OnStateChanged(UEWelfare.BatchAwardState newState)
    {
        base.OnStateChanged(newState);

        // A newly claimed day is brought into view so the result is visible.
        if (newState == UEWelfare.BatchAwardState.Geted)
        {
            ShowSignInCell();
        }
    }

    public void ShowSignInCell()
    {
        // The view scrolls only when the cell is outside the visible area.
        if (!IsInView())
        {
            DlgScrollView dlgScrollView = ParentView as DlgScrollView;
            if (dlgScrollView != null)
            {
                dlgScrollView.ScrollToCell(Index, true);
            }
        }
    }

    public void ShowTodayMark(bool isShow)
    {
        if (TodayMarkObj != null)
        {
            TodayMarkObj.SetActive(isShow);
        }
    }
}
