/*
 * Award cell whose items appear in a grid view, a scroll view, or both. The normal awards come
 * first and the extra awards follow them. When a lifetime-card activity is paired, the last entry
 * gets the card notice and each entry shows an accepted flag. It also re-spawns the named UI
 * effect under each effect node.
 */
using UnityEngine;

public class DlgWelfareBatchAwardCell : DlgWelfareBatchAwardCellBase
{
    public DlgGridView AwardGridVeiw;
    public DlgScrollView AwardScrollView;
    public string EffectName;

	protected override void OnInitAward ()
	{
        if (AwardGridVeiw != null && mBatchAward != null && mBatchAward.ProfAwards != null && mBatchAward.ProfAwards.Count > 0)
        {
            AwardGridVeiw.Init(getCount(), OnCreateAwardCell, null);
            AwardGridVeiw.UpdateView();
        }

        if (AwardScrollView != null && mBatchAward != null && mBatchAward.ProfAwards != null && mBatchAward.ProfAwards.Count > 0)
        {
            AwardScrollView.Init(getCount(), OnCreateAwardCell, null);
            AwardScrollView.UpdateView();
        }


        // Children are destroyed first so that repeated Init calls do not stack effects.
        if (EffectNodes != null && !string.IsNullOrEmpty(EffectName))
        {
            for (int i = 0; i < EffectNodes.Length; i++)
            {
                if (EffectNodes[i] != null)
                {
                    UEMonoTools.DestroyAllChildren(EffectNodes[i]);
                    UEGlobal.AddUIEffect(EffectName, EffectNodes[i].transform);
                }
            }
        }
	}

    private void OnCreateAwardCell(DlgGridCell cell, int index)
    {
        DlgAwardCell ac = cell as DlgAwardCell;
        if (ac != null)
        {
            // Indices past the normal list map into the extra list: with 3 normal and 2 extra
            // awards, index 4 reads extra[1].
            if (index < mBatchAward.ProfAwards.Count)
            {
                InitAwardCell(ac, mBatchAward.ProfAwards[index]);
            }
            else if(index>=mBatchAward.ProfAwards.Count)
            {
                InitAwardCell(ac, mExtraAward.ProfAwards[(index-mBatchAward.ProfAwards.Count)]);
            }

            // Without a lifetime-card activity, the notice and accepted labels are not touched.
            if( null == mLifetimeCardActivity )
            {
	            return;
            }
            
            if( null!=mLifetimeCardActivity)
            {
                // The last index is an extra award only if the extra list is non-empty; otherwise
                // the last normal award gets the notice.
                if( index==getCount()-1)
                {
                    ac.ShowLifetimeCardNotice(true);
                    ac.ShowAwardAcceptedLable(ExtraAwardAcceptedFlags);
                }else
                {
                    // Every entry except the last shows the normal award's accepted flag.
                    ac.ShowAwardAcceptedLable(NormalAwardAcceptedFlags);
                }
            }
        }
    }

    private int getCount()
    {
        int count = mBatchAward.ProfAwards.Count;
        // Extra awards count only when their list exists and has items, so an empty extra list
        // gives just the normal count.
        if( null!= mExtraAward && null!=mExtraAward.ProfAwards && mExtraAward.ProfAwards.Count > 0 )
        {
            count=count+mExtraAward.ProfAwards.Count;
        }
        return count;
    }
}
