/*
 * Uses the activity's background icon, GetBgIcon(true), or an empty string when there is no
 * activity.
 */
using UnityEngine;

public class DlgWelfarePackageActivity : DlgWelfareSingleAward
{
    protected override string GetWelfareBg()
    {
        if (null != mActivity)
        {
            return mActivity.GetBgIcon(true);
        }

        return string.Empty;
    }
}
