/*
 * Base for New-type red points: CanShow just returns a flag that starts false and is set through
 * ShowRedPoint.
 */
using UnityEngine;

public abstract class UERedPointNewBase : UERedPointBase
{
    #region data

    bool mIsShow;

    #endregion

    protected UERedPointNewBase()
    {

    }

    public void ShowRedPoint(bool isShow)
    {
        mIsShow = isShow;
    }

    public override bool CanShow()
    {
        return mIsShow;
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.New;
    }
}
