/*
 * Hosts the equip-soul window as three tabs: selecting a tab runs TabCellSelect, which closes the
 * child dialog of the previous tab and opens the inlay, reinforce or decompose dialog for the new
 * one. Open children are kept in mChilds by tab index, and all of them are closed when this panel
 * closes. OperateCall and ShowChild switch tabs by asking the tab view to select a cell.
 */
using UnityEngine;

public class DlgEquipSoul : DlgPanel
{
	public enum CHILD_TYPE
	{
		EQUIP_SOUL_INLAY,
		EQUIP_SOUL_REINFORCE,
		EQUIP_SOUL_DECOMPOSE,
		COUNT
	}

	public DlgTabView TabView;

	private DlgPanel[] mChilds;

	/// <summary>
	/// -1 means no tab has been shown yet, so the first selection has nothing to close.
	/// </summary>
	private int mCurTabIndex = -1;

	public override void OnPostInit()
	{
		base.OnPostInit();
		// Allocated before the tab view is set up, because TabCellSelect returns early while this
		// array is null.
		mChilds = new DlgPanel[3];
		if (TabView != null)
		{
			TabView.Init(3, TabCellCreate, TabCellSelect);
			TabView.UpdateView(0);
		}
	}

	private void TabCellCreate(DlgGridCell cell, int index)
	{
		DlgTabCell dlgTabCell = cell as DlgTabCell;
		if (dlgTabCell != null)
		{
			// Each tab label is looked up by its key with the index appended, e.g. index 2 reads
			// "EQUIP_SOUL_TAB_2".
			dlgTabCell.Init(UEGlobal.GetString("EQUIP_SOUL_TAB_" + index));
		}
	}

	private void TabCellSelect(DlgGridCell cell, int index)
	{
		// Returns for an index past the array, and when the current tab is reselected while its
		// child exists. Reselecting a tab whose child is null opens it again.
		if (mChilds == null || mChilds.Length <= index || (mCurTabIndex == index && mChilds[index] != null))
		{
			return;
		}
		if (0 <= mCurTabIndex && mCurTabIndex < mChilds.Length && null != mChilds[mCurTabIndex])
		{
			mChilds[mCurTabIndex].Close();
		}
		// Stays null for an index with no case below, and that null is then stored as the current
		// child.
		DlgPanel dlgPanel = null;
		switch (index)
		{
		case 0:
			dlgPanel = UEGlobal.GetUIMan().OpenDialog<DlgEquipSoulInlay>();
			break;
		case 1:
			dlgPanel = UEGlobal.GetUIMan().OpenDialog<DlgEquipSoulReinforce>();
			break;
		case 2:
			dlgPanel = UEGlobal.GetUIMan().OpenDialog<DlgEquipSoulDecompose>();
			break;
		}
		mChilds[index] = dlgPanel;
		mCurTabIndex = index;
	}

	public override void OnClose()
	{
		base.OnClose();
		for (int i = 0; i < mChilds.Length; i++)
		{
			if (mChilds[i] != null)
			{
				mChilds[i].Close();
			}
		}
	}

	public DlgGridCell GetCell(CHILD_TYPE child_type)
	{
		if (TabView != null)
		{
			return TabView.GetCell((int)child_type);
		}
		return null;
	}

	public override void OperateCall(string str)
	{
		base.OperateCall(str);
		int result;
		// Only numeric text switches tabs, e.g. "1" selects the reinforce tab; any other text is
		// handled only by the base class.
		if (int.TryParse(str, out result) && TabView != null)
		{
			TabView.SelectCell(result, true);
		}
	}

	public void ShowChild(CHILD_TYPE childType)
	{
		if (TabView != null)
		{
			TabView.SelectCell((int)childType, true);
		}
	}
}
