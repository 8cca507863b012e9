/*
 * Runs a paged carousel of welfare packages, with one scroll-view cell per package plus a matching
 * tab strip and previous/next buttons. OnInit wires the controls and loads the package list from
 * the welfare manager into InitActivities, which stores the array and builds both views. The
 * buttons only move mCurrentIndex and start a scroll. The scroll view's auto-align finish callback
 * then writes back the index it actually settled on and refreshes the buttons and the tab
 * selection. So mCurrentIndex, mWelfareCount and mWelfares are shared by every handler, and only
 * the align callback finalises the index.
 */
using UnityEngine;

public class DlgWelfarePackage : DlgPanel
{
    public DlgButton PreBtn;
    public DlgButton NextBtn;
    public DlgCheckBox NoMorePopBtn;
    public DlgScrollView ActivityScrollView;
    public DlgGridView CurTabScrollview;

    /// <summary>
    /// Array shown by the carousel; cell index N renders mWelfares[N], and GetActivityArray hands
    /// out the same reference.
    /// </summary>
    private UEWelfareBase[] mWelfares = null;
    private int mWelfareCount = 0;
    private int mCurrentIndex = 0;

	public override void OnInit ()
	{
		base.OnInit ();

        if (PreBtn != null)
        {
            PreBtn.SetOnClickCallback(PreBtnOnClick);
        }

        if (NextBtn != null)
        {
            NextBtn.SetOnClickCallback(NextBtnOnClick);
        }

        if (NoMorePopBtn != null)
        {
            NoMorePopBtn.SetOnCheckCallback(NoMorePopBtnOnCheck);
            // The box shows "don't pop again", so it starts checked when the package is not set to
            // always pop.
            NoMorePopBtn.SetChecked(!UEWelfareUtil.IsAlwaysPopWelfarePackage(), true);
        }

        if (ActivityScrollView != null)
        {
            // The align callback is the one place mCurrentIndex is confirmed and the buttons and
            // tabs are refreshed.
            ActivityScrollView.SetAutoAlignFinishCallback(OnScrollActivityFinished);
        }

        if (UEGlobal.GetWelfareMan() != null)
        {
            UEWelfareBase[] activities = UEGlobal.GetWelfareMan().GetWelfarePackage();
            InitActivities(activities);
        }
	}

    public void InitActivities(UEWelfareBase[] welfares)
    {
        mWelfares = welfares;

        // An empty or null list hides the dialog and returns before the count, index or views are
        // set up.
        if (null == mWelfares || mWelfares.Length == 0)
        {
            Hide();
            return;
        }

        mWelfareCount = mWelfares.Length;
        mCurrentIndex = 0;

        OnInitActivities();
    }

    private void OnInitActivities()
    {
        if (null == UEGlobal.GetWelfareMan() || mWelfares == null || mWelfares.Length == 0)
        {
            return;
        }

        if (ActivityScrollView != null)
        {
            // Both views get the same cell count, so tab N and activity cell N always describe
            // mWelfares[N].
            ActivityScrollView.Init(mWelfareCount, OnCreateActivityCell, null);
            ActivityScrollView.UpdateView();
        }

        if (CurTabScrollview != null)
        {
            CurTabScrollview.Init(mWelfareCount, OnCreateTabCell, OnSelectTabCell);
            CurTabScrollview.UpdateView();
        }

        Scroll2CurrentActivity();
    }

    private void Scroll2CurrentActivity()
    {
        // Guards ScrollToCell against an index outside 0..mWelfareCount-1, which the views were
        // not built for.
        if (mCurrentIndex < 0 || mCurrentIndex >= mWelfareCount)
        {
            return;
        }

        if (ActivityScrollView != null)
        {
            ActivityScrollView.ScrollToCell(mCurrentIndex, true);
        }
    }

    private void UpdateCurrentShow()
    {
        if (null == mWelfares || mWelfares.Length == 0)
        {
            return;
        }

        if (mCurrentIndex < 0 || mCurrentIndex >= mWelfareCount)
        {
            return;
        }

        if (PreBtn != null)
        {
            // Each button shows only when there is a neighbour in its direction: with 5 packages,
            // Pre hides at index 0 and Next hides at index 4.
            PreBtn.Show(mCurrentIndex > 0);
        }
        if (NextBtn != null)
        {
            NextBtn.Show(mCurrentIndex < mWelfareCount - 1);
        }

        if (CurTabScrollview != null)
        {
            CurTabScrollview.SelectCell(mCurrentIndex, false);
        }
    }

    private void PreBtnOnClick()
    {
        if (0 == mWelfareCount)
        {
            return;
        }

        // Adding mWelfareCount before the modulo keeps the result non-negative: with 5 packages,
        // index 0 becomes (0 - 1 + 5) % 5 = 4.
        mCurrentIndex = (mCurrentIndex - 1 + mWelfareCount) % mWelfareCount;
        Scroll2CurrentActivity();
    }

    private void NextBtnOnClick()
    {
        if (0 == mWelfareCount)
        {
            return;
        }

        // Wraps to the first package: with 5 packages, index 4 becomes (4 + 1) % 5 = 0.
        mCurrentIndex = (mCurrentIndex + 1) % mWelfareCount;
        Scroll2CurrentActivity();
    }

    private void NoMorePopBtnOnCheck(bool isChecked)
    {
        if (isChecked)
        {
            // Checked means stop popping the package, so the flag is the inverse of isChecked.
            UEWelfareUtil.IsNeedPopWelfarePackage = false;
        }
        else
        {
            UEWelfareUtil.IsNeedPopWelfarePackage = true;
        }
    }

    private void OnCreateActivityCell(DlgGridCell cell, int index)
    {
        // Cells that are not DlgWelfarePackageCell are skipped, and index is used directly as the
        // array index.
        DlgWelfarePackageCell probCell = cell as DlgWelfarePackageCell;
        if (probCell != null)
        {
            probCell.Init(mWelfares[index]);
        }
    }

    private void OnScrollActivityFinished(int index)
    {
        if (index < 0 || index >= mWelfareCount)
        {
            return;
        }

        // mScrollView容许不会播放动画，但是不行，所以要自己控制mCurrentIndex
        mCurrentIndex = index;
        UpdateCurrentShow();
    }

    private void OnCreateTabCell(DlgGridCell cell, int index)
    {
    }

    private void OnSelectTabCell(DlgGridCell cell, int index)
    {
        // A tab click only scrolls; mCurrentIndex and the highlighted tab are updated later by
        // OnScrollActivityFinished.
        ActivityScrollView.ScrollToCell(index, true);
    }

    public UEWelfareBase[] GetActivityArray()
    {
        return mWelfares;
    }
}
