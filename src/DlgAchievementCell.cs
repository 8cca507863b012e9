/*
 * Shows one main achievement category as a folding scroll cell. Init stores the category data and
 * the click callback, clears the remembered selection and calls RefreshData. RefreshData fills the
 * icon, name and progress text, turns folding off when there is at most one sub-category, and
 * shows a yellow red point when any achievement in any sub-category has a claimable award.
 * CreateSubCategories builds the nested grid with one DlgAchievementGridCell per sub-category.
 * OnSelectScrollCell remembers the picked index and passes it, with the data, to the caller's
 * callback.
 */
using UnityEngine;

public class DlgAchievementCell : DlgFoldingScrollCell
{
	public UILabel _mainCategoryName;
	public UISprite _mainCategoryBg;
	public UISprite _categoryIcon;
	public UILabel _progressLabel;

	public DlgGridView _subCategoryGridView;

	public DlgAdventureAchieve.InnerData _data;

	private bool isSubCategoryReady;
	/// <summary>
	/// Index of the last sub-category picked in the nested grid, or -1 while none has been picked
	/// since Init.
	/// </summary>
	int curIndex = -1;

	System.Action<DlgAdventureAchieve.InnerData, int> _clickSubCategoryCallBack;

	public void Init(int index, DlgAdventureAchieve.InnerData data, System.Action<DlgAdventureAchieve.InnerData, int> clickSubCategoryCallBack)
	{
		_data = data;
		curIndex = -1;
		_clickSubCategoryCallBack = clickSubCategoryCallBack;
		// Set before RefreshData so the cell's index is in place when its content is drawn.
		Index = index;
		RefreshData();
	}

	void RefreshData()
	{
		if (_data == null || _data._mainCategoryData == null)
		{
			return;
		}

		if (_categoryIcon != null)
		{
			UEUITools.SetSpriteName(_categoryIcon, _data._mainCategoryData.typeIcon);
		}

		if (_mainCategoryName != null)
		{
			_mainCategoryName.text = _data._mainCategoryData.name;
		}

		// With zero or one sub-category there is nothing to expand, so this cell stays unfolded.
		if (_data._mainCategoryData.subCategoryList.Count <= 1)
		{
			_enableFolding = false;
		}

		if (_progressLabel != null)
		{
			// A main category with id 0 shows no progress text at all.
			if (_data._mainCategoryData.id == 0)
			{
				_progressLabel.text = string.Empty;
			}
			else
			{
 				_progressLabel.text = UIUtility.GetProgressText(_data.categoryFinishedAchievementCount, _data.categoryAchievementMaxCount);
			}
		}

		// The flag only ever turns true inside the loop, so one claimable achievement anywhere in
		// the category is enough to show the point.
		bool hasRedPoint = false;
		UEHostTask taskMan = UEGlobal.GetHostTaskMan();
		if (taskMan != null)
		{
			for (int i = 0; i < _data._mainCategoryData.subCategoryList.Count; ++i)
			{
				DlgAdventureAchieve.SubCategory curSubCategory = _data._mainCategoryData.subCategoryList[i];
				for (int j = 0; j < curSubCategory.achievementList.Count; ++j)
				{
					if (taskMan.CanGetTaskAward(curSubCategory.achievementList[j]))
					{
						hasRedPoint = true;
					}
				}
			}
		}
		ShowRedPoint(hasRedPoint, DlgButton.RedPointType.Yellow);
	}

	void OnCreateScrollCell(DlgGridCell cell, int index)
	{
		DlgAchievementGridCell achievementCell = cell.GetComponent<DlgAchievementGridCell>();
		// The grid may ask for more cells than there are sub-categories, so only indexes inside
		// the list are initialised.
		if(achievementCell != null && _data != null && _data._mainCategoryData != null && _data._mainCategoryData.subCategoryList != null && index < _data._mainCategoryData.subCategoryList.Count)
		{
			achievementCell.Init(index, _data._mainCategoryData.subCategoryList[index]);
		}
	}

	public void CreateSubCategories()
	{
		if (_data == null || _data._mainCategoryData == null || _data._mainCategoryData.subCategoryList == null)
		{
			return;
		}

		// curIndex is -1 from Init until a sub-category is picked; the grid is built only that
		// first time, and later calls just reselect the remembered cell.
		if (curIndex < 0)
		{
			// Cell count follows the sub-category count, except that a single sub-category gives
			// no cells: 3 gives 3 cells, 1 gives 0.
			int index = _data._mainCategoryData.subCategoryList.Count;
			if(index <= 1)
			{
				index = 0;
			}
			if(_subCategoryGridView!= null)
			{
				_subCategoryGridView.Init(index, OnCreateScrollCell, OnSelectScrollCell);
				_subCategoryGridView.UpdateView(0);
			}
		}
		else
		{
			if(_subCategoryGridView!=null)
			{
				_subCategoryGridView.SelectCell(curIndex, true);
			}
		}
	}

	void OnSelectScrollCell(DlgGridCell cell, int index)
	{
		// Stored even when there is no callback, so the next CreateSubCategories call reselects
		// this cell.
		curIndex = index;
		if (_clickSubCategoryCallBack == null || _data == null)
		{
			return;
		}
		_clickSubCategoryCallBack(_data, index);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		// Drops the caller's callback when the cell is destroyed.
		_clickSubCategoryCallBack = null;
	}
}
