/*
 * Multi-tier award panel that lays the tiers out in a grid, places the cells using layouts set in
 * the editor, and shows progress through the tiers on a bar.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Welfare4 连续充值界面
/// </summary>
public class DlgWelfareMultiAwardContinue : DlgWelfareMultiAward
{
    public DlgGridView BatchAwardGridView;
    public UIProgressBar ProgressBar;
     
    /// <summary>
    /// One layout: one local position for each cell.
    /// </summary>
    [System.Serializable]
    public class AwardPostion
    {
        public List<UnityEngine.Vector3> pos;
    }
    /// <summary>
    /// Indexed by award count minus one, so with 4 awards, CellPos[3].pos holds the positions of
    /// the 4 cells.
    /// </summary>
    public List<AwardPostion> CellPos;

    protected override void OnInitActivity()
    {
        base.OnInitActivity();

        if(UEGlobal.GetWelfareMan() == null || mActivity == null || mActivity.GetAwards() == null)
        {
            return;
        }

        if(ProgressBar != null)
        {
             // 最大进度索引
            int maxIndex = mActivity.GetAwards().Count - 1;
            // 当前进度索引
            int currIndex = mActivity.GetAwardIndex();

            // Progress is the current index over the last index; index 2 of 5 awards gives 2/4 =
            // 0.5. With one award or none the bar stays at 0.
            float value = maxIndex <= 0 ? 0 : (float)currIndex / maxIndex;
            ProgressBar.value = value;
        }
    }

    protected override void RefreshBatchAwardView()
    {
        if (BatchAwardGridView != null)
        {
            BatchAwardGridView.Init(mWelfare.GetAwards().Count, OnCreateWelfareCell, null);
            BatchAwardGridView.UpdateView(-1);

            RefreshCellPos();
        }
    }

    // 刷新每个cell的位置
    private void RefreshCellPos()
    {
        for (int i = 0; i < BatchAwardGridView.GetCellCount(); ++i)
        {
            // A cell keeps its grid position when there is no layout for this award count or the
            // layout has fewer positions than there are cells.
            if (CellPos != null
                && mActivity.GetAwards().Count <= CellPos.Count
                && CellPos[mActivity.GetAwards().Count - 1].pos != null
                && i < CellPos[mActivity.GetAwards().Count - 1].pos.Count)
            {
                BatchAwardGridView.GetCell(i).transform.localPosition = CellPos[mActivity.GetAwards().Count - 1].pos[i];
            }
        }        
    }
    
}
