/*
 * Shows a VIP-limited activity's award for the current VIP level and for the next one.
 * OnInitActivity decides which of the two awards exist and picks one of four layouts to match. It
 * then activates only that layout's GameObjects and fills the award cells that have data. The
 * preview button opens a separate preview dialog on the same activity.
 */
using UnityEngine;

public class DlgWelfareVipLimit : DlgWelfareBase
{
    /// <summary>
    /// Values are used as indexes into mAwardStateObjs, so their order must match the array built
    /// in OnInitActivity.
    /// </summary>
    public enum AwardShowState
    {
        None = 0,
        CurOnly,
        NextOnly,
        Both,
    }

    public DlgWelfareBatchAwardCell CurVipBatchAwardCell;
    public DlgWelfareBatchAwardCell NextVipBatchAwardCell;
    public DlgButton PreviewBtn;

    public GameObject[] NoneStateObjs;
    public GameObject[] CurOnlyStateObjs;
    public GameObject[] NextOnlyStateObjs;
    public GameObject[] BothStateObjs;

    /// <summary>
    /// Built in OnInitActivity in enum order; stays null if the early checks return first.
    /// </summary>
    GameObject[][] mAwardStateObjs = null;

    protected override void OnInitActivity()
    {
        base.OnInitActivity();

        // On this early return neither the button callback nor any layout is set up.
        if (UEGlobal.GetWelfareMan() == null || 
            mActivity == null || 
            mActivity.GetAwards() == null)
        {
            return;
        }

        if (PreviewBtn != null)
        {
            PreviewBtn.SetOnClickCallback(PreviewBtnOnClick);
        }

        mAwardStateObjs = new GameObject[][] { NoneStateObjs, CurOnlyStateObjs, NextOnlyStateObjs, BothStateObjs };

        UEWelfare.BatchAward curAward = mActivity.GetCurVipAward();
        UEWelfare.BatchAward nextAward = mActivity.GetNextVipAward();
        // Example: a current award with no next award gives CurOnly (index 1), so only
        // CurOnlyStateObjs are shown.
        if (curAward != null)
        {
            if (nextAward != null)
            {
                ShowAwardState(AwardShowState.Both);
            }
            else
            {
                ShowAwardState(AwardShowState.CurOnly);
            }
        }
        else if (nextAward != null)
        {
            ShowAwardState(AwardShowState.NextOnly);
        }
        else
        {
            ShowAwardState(AwardShowState.None);
        }

        if (CurVipBatchAwardCell != null && curAward != null)
        {
            CurVipBatchAwardCell.Init();
            CurVipBatchAwardCell.Init(curAward);
        }

        if (NextVipBatchAwardCell != null && nextAward != null)
        {
            NextVipBatchAwardCell.Init();
            NextVipBatchAwardCell.Init(nextAward);
        }
    }

    /// <summary>
    /// Hides every object of every group first and only then shows the chosen group. An object
    /// listed in several groups therefore ends up active exactly when it is in the chosen one.
    /// </summary>
    void ShowAwardState(AwardShowState state)
    {
        if (mAwardStateObjs != null)
        {
            int mShowState = (int)state;
            for (int i = 0; i < mAwardStateObjs.Length; i++)
            {
                if (mAwardStateObjs[i] != null)
                {
                    for (int j = 0; j < mAwardStateObjs[i].Length; j++)
                    {
                        if (mAwardStateObjs[i][j] != null)
                        {
                            mAwardStateObjs[i][j].SetActive(false);
                        }
                    }
                }
            }

            // Casting the enum can give any int, so the index is checked against the array length
            // before use.
            if (mShowState >= 0 && mShowState < mAwardStateObjs.Length)
            {
                for (int i = 0; i < mAwardStateObjs[mShowState].Length; i++)
                {
                    if (mAwardStateObjs[mShowState][i] != null)
                    {
                        mAwardStateObjs[mShowState][i].SetActive(true);
                    }
                }
            }
        }
    }

    void PreviewBtnOnClick()
    {
        // The preview gets the same mActivity, so it shows the awards of this activity.
        DlgWelfareVipLimitPreview dlg = UEGlobal.GetUIMan().OpenDialog<DlgWelfareVipLimitPreview>();
        if (dlg != null)
        {
            dlg.InitActivity(mActivity);
        }
    }
}
