/*
 * Shows the single award of an activity in one award cell, which is initialised together with the
 * dialog. When an activity is bound, the cell is shown only if the activity returns a single
 * award.
 */
using UnityEngine;

public class DlgWelfareSingleAward : DlgWelfareBase
{
	public DlgWelfareBatchAwardCell BatchAwardCell;

    protected UEWelfare.BatchAward mBatchAward = null;

	public override void OnInit ()
	{
		base.OnInit ();

        if (BatchAwardCell != null)
        {
            BatchAwardCell.OnInit();
        }

        System.Reflection.PropertyInfo[] ss = this.GetType().GetProperties();
	}

    protected override void OnInitActivity()
    {
        base.OnInitActivity();

        if (null == UEGlobal.GetWelfareMan()
            || mActivity == null
            || mActivity.GetAwards() == null)
        {
            return;
        }

        // The cell is hidden for a null award but still initialised with it.
        mBatchAward = mActivity.GetSingleAward();
        if (BatchAwardCell != null)
        {
            BatchAwardCell.Show(mBatchAward != null);
            BatchAwardCell.Init(mBatchAward);
        }
    }
}
