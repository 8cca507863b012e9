/*
 * Shows one achievement sub-category as a grid cell with its name, icon and finished/max count;
 * for example, 3 finished of 10 shows "3/10". Init also starts a counter. Tick adds each frame's
 * time in milliseconds to it, and once more than 500 ms have built up, Refresh updates the yellow
 * red point and the counter restarts.
 */
using UnityEngine;

public class DlgAchievementGridCell : DlgGridCell
{
	public UILabel _subCategoryName;
	public UISprite _subCategoryBg;
	public UISprite _subCategoryIcon;
	public UILabel _finishedState;

	public DlgAdventureAchieve.SubCategory _data;

	UECounter mCntFreshInfo;

	public void Init(int index, DlgAdventureAchieve.SubCategory subCategory)
	{
		mCntFreshInfo = new UECounter();
		// The period is set, but Tick checks the counter against 500 itself rather than relying on
		// the period.
		mCntFreshInfo.period = 1000;
		mCntFreshInfo.Reset();

		Index = index;
		_data = subCategory;
		if(_subCategoryName != null)
		{
			_subCategoryName.text = _data.name;
		}
		if(_subCategoryIcon != null)
		{
			UEUITools.SetSpriteName(_subCategoryIcon, subCategory.typeIcon);
		}
		if (_finishedState != null)
		{
			_finishedState.text = subCategory.curFinishedCount.ToString() + "/" + subCategory.maxCount.ToString();
		}
	}

	protected override void Tick()
	{
		base.Tick();
		// The counter exists only after Init, so a cell that was never initialised never
		// refreshes.
		if (mCntFreshInfo != null)
		{
			// Frame time is converted to whole milliseconds: 0.0167 s becomes 16.
			int deltaTime = (int)(Time.deltaTime * 1000);
			mCntFreshInfo.IncCounter((uint)deltaTime);
			if (mCntFreshInfo.counter > 500)
			{
				Refresh();
				mCntFreshInfo.Reset();
			}
		}
	}
	public void Refresh()
	{
		bool hasRedPoint = false;
		UEHostTask taskMan = UEGlobal.GetHostTaskMan();
		if (taskMan != null)
		{
			// The red point shows when any achievement in this sub-category has a claimable award.
			for (int j = 0; j < _data.achievementList.Count; ++j)
			{
				if (taskMan.CanGetTaskAward(_data.achievementList[j]))
				{
					hasRedPoint = true;
				}
			}
		}
		ShowRedPoint(hasRedPoint, DlgButton.RedPointType.Yellow);
	}
}
