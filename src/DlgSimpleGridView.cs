/*
 * Builds a grid view from cells that already exist in the hierarchy, taken either from the
 * DlgGrid's children or from a manually chosen list. It then numbers the cells, binds them to this
 * view and passes them to the base Init. The optional init callback runs for each cell only after
 * the base Init has stored the list and the selection callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

public class DlgSimpleGridView : DlgGridViewBase
{
	public DlgGrid _uiGrid;

	public bool _manualSelectCell;

	public int _FirstCellIndex;

	public List<DlgGridCell> _manualCellList;

	public string _cellNamePre = "CellNamePre";

	public string _cellNamePost = "CellNamePost";

	public int _tabCellCount = 5;

	public void Init(DlgGridViewBase.DelegateCellEvent initCellCallback = null, DlgGridViewBase.DelegateCellEvent selectCellCallback = null)
	{
		List<DlgGridCell> list = new List<DlgGridCell>();
		// Automatic mode takes every grid child, inactive ones included, in the grid's order.
		if (!this._manualSelectCell)
		{
			if (this._uiGrid != null)
			{
				this._uiGrid.hideInactive = false;
				List<Transform> childList = this._uiGrid.GetChildList();
				for (int i = 0; i < childList.Count; i++)
				{
					list.Add(childList[i].GetComponent<DlgGridCell>());
				}
			}
		}
		else
		{
			if (this._manualCellList == null || this._manualCellList.Count == 0)
			{
				// An empty manual list is filled by a name search.
				this._manualCellList = this.FindCellList();
			}
			if (this._manualCellList == null)
			{
				UELogMan.LogError("_manualCellList == null", LoggerFile.LF_DEFAULT);
			}
			for (int j = 0; j < this._manualCellList.Count; j++)
			{
				list.Add(this._manualCellList[j]);
			}
		}
		for (int k = 0; k < list.Count; k++)
		{
			DlgGridCell dlgGridCell = list[k];
			// Index follows list order, so it matches the position that SelectCell and
			// LongPressCell use.
			dlgGridCell.Index = k;
			dlgGridCell.ParentView = this;
			dlgGridCell.Init();
		}
		this.Init(list, selectCellCallback);
		for (int l = 0; l < list.Count; l++)
		{
			if (initCellCallback != null)
			{
				initCellCallback(list[l], l);
			}
		}
	}

	private List<DlgGridCell> FindCellList()
	{
		DlgGridCell[] componentsInChildren = UEMonoTools.GetComponentsInChildren<DlgGridCell>(base.gameObject, true, true);
		List<DlgGridCell> list = new List<DlgGridCell>();
		for (int i = 0; i < this._tabCellCount; i++)
		{
			for (int j = 0; j < componentsInChildren.Length; j++)
			{
				// For each slot, the first child whose name contains prefix + number + suffix is
				// taken; with _FirstCellIndex 1, slot 0 looks for the number 1. Slots with no
				// match are skipped, so the later cells shift down.
				if (componentsInChildren[j].name.Contains(this._cellNamePre + (i + this._FirstCellIndex) + this._cellNamePost))
				{
					list.Add(componentsInChildren[j]);
					break;
				}
			}
		}
		return list;
	}

	protected override void ChangeView()
	{
		if (this._uiGrid == null)
		{
			this._uiGrid = UEMonoTools.GetComponentInChildren<DlgGrid>(base.gameObject, true, true);
			if (this._uiGrid == null)
			{
				UELogMan.LogError("_uiGrid == null", LoggerFile.LF_DEFAULT);
			}
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (this._manualCellList != null)
		{
			this._manualCellList.Clear();
			this._manualCellList = null;
		}
	}
}
