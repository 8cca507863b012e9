/*
 * Welfare panel listing the activities of one show type in a scroll view. InitData fetches the
 * in-date activities, sorts them by rank and builds one cell per entry; later lookups by activity
 * id, the red-point helper and OperateCall all index that sorted mWelfares, so cell i always shows
 * mWelfares[i].
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgWelfare : DlgPanel
{
	public DlgScrollView WelfareScrollView;

	/// 所有额外显示的福利
	protected List<UEWelfareBase> mWelfares;
	/// 福利类型，用来过滤
	protected UEWelfare.WelfareShowType mWelfareType;

	public DlgWelfare()
	{}

	/// <summary>
	/// The recharge type also reports the welfare-active event to the server. If the welfare
	/// manager is missing, only the type is stored and the list stays unchanged.
	/// </summary>
	public void InitData(UEWelfare.WelfareShowType type)
	{
		if (type == UEWelfare.WelfareShowType.WELFARE_RECHARGE)
		{
			UEC2SCmd.ReportClientInfo (ClinetRepoprtType.WelfareActive);
		}

		mWelfareType = type;
		if (UEGlobal.GetWelfareMan() == null)
		{
			return;
		}
		mWelfares = UEGlobal.GetWelfareMan().GetNormalActivitysInDate(mWelfareType);

		SortWelfareActivity();

		if (mWelfares != null && WelfareScrollView != null)
		{
			// Cells are created lazily through OnCreateWelfareCell, and the view starts at index
			// 0.
			WelfareScrollView.Init(mWelfares.Count, OnCreateWelfareCell, null);
			WelfareScrollView.UpdateView(0);
		}
	}

	private void OnCreateWelfareCell(DlgGridCell cell, int index)
	{
        // The index refers to the sorted list, so sorting must happen before Init.
        DlgWelfareCell ctrl = cell as DlgWelfareCell;
        if (ctrl != null)
        {
            ctrl.Init(mWelfares[index]);
        }
	}

    public override void OnClose()
    {
        base.OnClose();
        if (WelfareScrollView != null)
        {
            // Each cell closes the panels it opened, so none outlive this one.
            for (int i = 0; i < WelfareScrollView.GetCellCount(); ++i)
            {
                DlgWelfareCell ctrl = WelfareScrollView.GetCell(i) as DlgWelfareCell;
                if (ctrl != null)
                {
                    ctrl.CloseAllRefPanel();
                }
            }
        }
    }

    public DlgButton GetSignInTab()
    {
        if (WelfareScrollView != null)
        {
            // Activity ids 1, 2 and 3 pick these tabs; when the id is not listed, the -1 from
            // GetActivityIndex goes straight to GetCell.
            int inIndex = GetActivityIndex(1);
            return WelfareScrollView.GetCell(inIndex);
        }
        return null;
    }

    public DlgButton GetContiLoginTab()
    {
        if (WelfareScrollView != null)
        {
            int inIndex = GetActivityIndex(2);
            return WelfareScrollView.GetCell(inIndex);
        }
        return null;
    }

	public DlgButton GetLevelGiftTab()
	{
		if (WelfareScrollView != null)
		{
			int index = GetActivityIndex(3);
			return WelfareScrollView.GetCell(index);
		}
		return null;
	}
    //选择福利活动
    public void SelectActivity(int activityID)
    {
        // Does nothing when the id is not in the list.
        int activityIndex = GetActivityIndex(activityID);
        if (activityIndex >= 0 && WelfareScrollView != null)
        {
            WelfareScrollView.SelectAndScrollToCell(activityIndex);
        }
    }

    //根据活动id获取活动索引
    private int GetActivityIndex(int activityID)
    {
        // Linear search returning the first matching position, or -1 if the list is null or the id
        // is absent.
        if (mWelfares != null)
        {
            for (int i = 0; i < mWelfares.Count; ++i)
            {
                if (mWelfares[i] != null && mWelfares[i].GetID() == activityID)
                {
                    return i;
                }
            }
        }
        return -1;
    }

	protected override void OnDestroy()
	{
		base.OnDestroy();
		mWelfares = null;
	}
    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        if (WelfareScrollView == null)
            return;
        
        // Expects "type,activityId,welfareId" with at least three parts; fewer returns without
        // selecting. An unparsable id part stays 0.
        string[] strArr = str.Split(',');

        if (strArr.Length <= 2)
            return;
        int welfareType;
        if (int.TryParse(strArr[0], out welfareType))
        {
            if (mWelfares != null && WelfareScrollView != null)
            {
                int activityID;
                int.TryParse(strArr[1], out activityID);
                int welfareId;
                int.TryParse(strArr[2], out welfareId);
                for (int i = 0; i < mWelfares.Count; ++i)
                {
                    if (welfareType == (int)mWelfares[i].GetWelfareType())
                    {
                        // Type 0 matches on activity id and any other type on welfare id. Example:
                        // "0,5,9" selects the first type-0 entry whose GetID is 5.
                        if (
                            (welfareType == 0 && activityID == mWelfares[i].GetID())
                            || (welfareType != 0 && welfareId == mWelfares[i].GetWelfareID()))
                        {
                            WelfareScrollView.SelectAndScrollToCell(i);
                            return;
                        }
                    }
                }
            }
        }
    }
	// 特殊显示红点
	public void SpecialShowRedPoint(bool red, int activityId)
	{
		if (mWelfares != null && WelfareScrollView != null)
		{
			// Only the first entry with that id gets the yellow red point.
			for (int i = 0; i < mWelfares.Count; ++i)
			{
				if (mWelfares[i].GetID() == activityId)
				{
					DlgGridCell com = WelfareScrollView.GetCell(i);
					if(com != null)
					{
						com.ShowRedPoint(red, DlgButton.RedPointType.Yellow);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Bubble sort by rank, highest first, with equal ranks ordered by ascending welfare id; a pair
	/// containing a null is left in place.
	/// </summary>
	private void SortWelfareActivity()
	{
		if (mWelfares != null)
		{
			for (int i = 1; i <= mWelfares.Count - 1; ++ i)
			{
				for (int j = 0; j < mWelfares.Count - i; ++j)
				{
					if (j >= 0 && j < mWelfares.Count && (j + 1) < mWelfares.Count)
					{
						UEWelfareBase nextItem = mWelfares[j];
						UEWelfareBase nexNextItem = mWelfares[j + 1];
						if (nextItem != null && nexNextItem != null)
						{
							int rank1 = nextItem.GetRankNum();
							int rank2 = nexNextItem.GetRankNum();
							int id1 = nextItem.GetWelfareID();
							int id2 = nexNextItem.GetWelfareID();
							bool changePos = false;
							// Example: ranks [1,3] swap to [3,1]; equal ranks with ids [7,4] swap
							// to [4,7].
							if (rank1 < rank2)
							{
								changePos = true;
							}
							else if(rank1 == rank2)
							{
								if (id1 > id2)
								{
									changePos = true;
								}
							}
							if (changePos)
							{
								mWelfares[j] = nexNextItem;
								mWelfares[j + 1] = nextItem;
							}
						}
					}
				}
			}
		}
	}

}
