/*
 * Lists activities in a scroll view. OnInit creates a red-point counter and caches the activity
 * manager. OnShow fetches activities for mParentType, which a subclass must set before OnShow
 * runs, and builds one cell per activity. Selecting a cell rechecks its open state, redraws the
 * cell if the state changed, and opens the activity unless it is locked. Tick periodically copies
 * the manager's red-point flags onto the visible cells. OperateCall selects the cell whose
 * activity id matches a numeric string.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgActivityBase : DlgPanel
{
	public DlgScrollView ActivityView;

	UEActivityMan mActivityMan;
	UECounter mCounterForRedPoint;

	// 显示的活动列表
	private List<UEActivity> mShowActivityLst;
    /// <summary>
    /// 活动快点进入出的父类型
    /// </summary>
    protected ACTIVITY_PARENT_TYPE mParentType;

	public override void OnInit()
	{
		base.OnInit();

		mCounterForRedPoint = new UECounter();
		mCounterForRedPoint.period = DlgTiemr.FIVE_HUNDRED_MSEC;
		mCounterForRedPoint.pause = false;

		mActivityMan = UEGlobal.GetActivityMan();
	}

	public override void OnShow()
	{
		base.OnShow();
		// Cell index equals the index in this list, which OnInitGridCell and OperateCall both rely
		// on.
		mShowActivityLst = mActivityMan.GetActivitysByParentType(mParentType);

		if (ActivityView != null)
		{
			ActivityView.Init(mShowActivityLst.Count, OnInitGridCell, OnSelectGridCell);
			ActivityView.UpdateView();
		}
	}

	private void OnInitGridCell(DlgGridCell cell, int cellIndex)
	{
		DlgActivityCell activityCell = cell as DlgActivityCell;
		if (activityCell != null && mActivityMan != null)
		{
			activityCell.SetActivity(mShowActivityLst[cellIndex]);
		}
	}

	private void OnSelectGridCell(DlgGridCell cell, int cellIndex)
	{
		DlgActivityCell activityCell = cell as DlgActivityCell;
		if (activityCell != null)
		{
			UEActivity activity = activityCell.GetActivity();
			if (activity != null)
			{
				activity.CheckShowRedPointNew();

				// The cell's cached state decides which argument is used to ask the activity for
				// its current state: a cell last shown as FINISH asks with false, any other state
				// with true.
				ACTIVITY_OPEN_STATE tempState = activityCell.GetTempOpenState();
				ACTIVITY_OPEN_STATE activityState;
				if (tempState == ACTIVITY_OPEN_STATE.FINISH)
				{
					activityState = activity.GetActivityOpenState(false);
				}
				else
				{
					activityState = activity.GetActivityOpenState(true);
				}

				// Redraws the cell when the fresh state differs from what it shows, before the
				// lock check can return early.
				if (tempState != activityState)
				{
					activityCell.Refresh();
				}

				if (activityState == ACTIVITY_OPEN_STATE.LOCK)
				{
					// 还没开放
					return;
				}

				UEActivityMan activityMan = UEGlobal.GetActivityMan();
				if (activityMan != null)
				{
					activityMan.OpenByActivity(activity);
				}
			}
		}
	}

	// 一级方法运用，切换到某个活动处
	public override void OperateCall(string str)
	{
		base.OperateCall(str);
		// The string must be a decimal integer; int.Parse throws on anything else.
		int activityId = int.Parse(str);
		if (mShowActivityLst != null && ActivityView != null)
		{
			for (int i = 0; i < mShowActivityLst.Count; ++i)
			{
				if (mShowActivityLst[i].ActivityID == activityId)
				{
					// Only the first activity with a matching id is selected.
					ActivityView.SelectCell(i);
					break;
				}
			}
		}
	}

	private void CheckRedPoint()
	{
		if(UEGlobal.GetActivityMan() == null || ActivityView == null)
		{
			return;
		}
		Dictionary<int, bool> dict = UEGlobal.GetActivityMan().RedPointActivity;
		List<DlgGridCell> cells = ActivityView.GetCellList();
		DlgActivityCell cell;

		int activityId = 0;
		bool hasRed = false;

		for (int i = 0; i < cells.Count; ++i )
		{
			cell = cells[i] as DlgActivityCell;
			if (cell != null)
			{
				activityId = cell.GetActivityId();
				// Cells whose activity id has no entry in the dictionary keep their current red
				// point.
				if (dict.TryGetValue(activityId, out hasRed))
				{
					cell.ShowRedPoint(hasRed, DlgButton.RedPointType.New);
				}
			}
		}
        
    }

	public DlgActivityCell GetActivityCellByID(int activityId)
	{
		// Searches only the cells the scroll view returns from GetCellList, and returns null when
		// none matches.
		List<DlgGridCell> cells = ActivityView.GetCellList();
		DlgActivityCell cell;
		for (int i = 0; i < cells.Count; ++i)
		{
			cell = cells[i] as DlgActivityCell;
			if (cell != null)
			{
				if (activityId == cell.GetActivityId())
				{
					return cell;
				}
			}
		}

		return null;
	}

	public DlgActivityCell GetActivityCellByOpenType(ACTIVITY_TYPE activityType)
	{
		// Returns the first cell whose activity has this open type, or null.
		List<DlgGridCell> cells = ActivityView.GetCellList();
		DlgActivityCell cell;
		for (int i = 0; i < cells.Count; ++i)
		{
			cell = cells[i] as DlgActivityCell;
			if (cell != null)
			{
				if (activityType == cell.GetActivityOpenType())
				{
					return cell;
				}
			}
		}

		return null;
	}

	protected override void Tick()
	{
		base.Tick();

		if (mCounterForRedPoint != null)
		{
			int deltaTime = (int)(Time.deltaTime * 1000);
			// CheckRedPoint runs each time IncCounter reports the period has passed, then the
			// counter restarts.
			if (mCounterForRedPoint.IncCounter((uint)deltaTime))
			{
                CheckRedPoint();
				mCounterForRedPoint.Reset();
			}
		}
	}
}
