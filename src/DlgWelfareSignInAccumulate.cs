/*
 * Lists cumulative sign-in rewards, each paired with the extra reward from a second linked
 * activity. OnInit reads the open sign-in dialog's activity, whose Param2 and Param3 give the IDs
 * of the cumulative activity and the card activity. It binds the cumulative one and listens for
 * info changes on the card one. Each grid cell gets the award at its index from both activities
 * plus the sign-in count that award needs. Closing also closes the accumulate pop-up.
 */
using UnityEngine;
using BelraVex;

public class DlgWelfareSignInAccumulate : DlgWelfareMultiAward
{
    private UEWelfareActivity mSignInActivity = null;
    private UEWelfareActivity mSignInAccumulate = null;
    private UEWelfareActivity mLifetimeCardActivity = null;

    public override void OnInit()
    {
        base.OnInit();

        DlgWelfareSignIn dlg = UEGlobal.GetUIMan().GetDialog<DlgWelfareSignIn>();
        if (dlg != null)
        {
            mSignInActivity = dlg.GetActivity() as UEWelfareActivity;
        }

        // Nothing is bound unless the sign-in dialog is open and its Param2 holds a positive
        // activity ID.
        if (UEGlobal.GetWelfareMan() != null && mSignInActivity != null && mSignInActivity.GetParam2() > 0)
        {
            mSignInAccumulate = UEGlobal.GetWelfareMan().GetActivityByID(mSignInActivity.GetParam2()) as UEWelfareActivity;
            mLifetimeCardActivity = UEGlobal.GetWelfareMan().GetActivityByID(mSignInActivity.GetParam3()) as UEWelfareActivity;

            if (mLifetimeCardActivity != null)
            {
                mLifetimeCardActivity.SetOnInfoChangeCallback(OnActivityInfoChanged, true);
            }

            InitActivity(mSignInAccumulate);
        }
    }

    protected override void OnCreateWelfareCell(DlgGridCell cell, int index)
    {
        DlgWelfareBatchAwardCell batchAwardCell = cell as DlgWelfareBatchAwardCell;
        if (batchAwardCell != null)
        {
            // The card activity's list is read at the same index, so it needs at least as many
            // awards as the cumulative activity.
            UEWelfare.BatchAward batchAward = mActivity.GetAwards()[index];
			UEWelfare.BatchAward wcBatchAward = null;
			if (mLifetimeCardActivity != null)
			{
				wcBatchAward = mLifetimeCardActivity.GetAwards()[index];
			}
            batchAwardCell.Init(batchAward, wcBatchAward);
        }

        if (batchAwardCell != null)
        {
            UILabel needValueLabel = batchAwardCell.GetCellComponent<UILabel>(0);
            if (needValueLabel != null && batchAwardCell.GetBatchAward() != null)
            {
                DlgWelfareSignIn dlg = UEGlobal.GetUIMan().GetDialog<DlgWelfareSignIn>();
                if (dlg != null)
                {
                    // Cell label 0 shows the sign-in count the award requires.
                    needValueLabel.text = batchAwardCell.GetBatchAward().GetCondNeedValue().ToString();
                }
            }
        }
    }

    public override void OnClose()
    {
        UIManager uiMan = UEGlobal.GetUIMan();
        if (uiMan != null)
        {
            DlgWelfareSignInAccumulatePop dlgPop = uiMan.GetDialog<DlgWelfareSignInAccumulatePop>();
            if (dlgPop != null)
            {
                // The pop-up is closed with this dialog so it does not stay open alone.
                dlgPop.Close();
            }
        }
    }
}
