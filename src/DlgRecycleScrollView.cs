/*
 * Runs a scroll view over a limited set of cell objects (see GetCreateCellCount) that are reused
 * as the user scrolls, mapping each object's position in the cell list to the logical index it
 * currently shows. The DlgGridRecycle container calls OnInitializeItem when an object wraps, and
 * that call re-initialises the object for its new logical index. A selection requested without a
 * callback is also kept pending until its target cell is initialised. Each Tick, a separate bound
 * widget is sized to the full logical content, so the scrollbar reflects all cells and not just
 * the created ones.
 */
using System;
using UnityEngine;
using BelraVex;

public class DlgRecycleScrollView : DlgScrollView
{
	private int mToSelectIndex = -1;

	private bool mIsToInvokeCallback = true;

	public UIWidget _scrollBound;

	public override void OnInit()
	{
		base.OnInit();
		if (this._scrollView != null)
		{
			this._scrollView.disableDragIfFits = true;
		}
		DlgGridRecycle dlgGridRecycle = this._uiGridBase as DlgGridRecycle;
		if (dlgGridRecycle != null)
		{
			dlgGridRecycle.onInitializeItem = new DlgGridRecycle.OnInitializeItem(this.OnInitializeItem);
			dlgGridRecycle.minIndex = 0;
			// The container's index range covers all logical cells, not only the created objects.
			dlgGridRecycle.maxIndex = this.mCellCount - 1;
			dlgGridRecycle.cullContent = false;
		}
	}

	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex, bool isScroll)
	{
		// Only wraps caused by scrolling re-initialise a cell here.
		if (isScroll)
		{
			this.InitCell(wrapIndex, realIndex, true);
		}
	}

	public override void Init(int cellCount, DlgGridViewBase.DelegateCellEvent createCellCallback, DlgGridViewBase.DelegateCellEvent selectCellCallback = null)
	{
		if (this.mScrollViewPanel == null)
		{
			this.mScrollViewPanel = this._scrollView.GetComponent<UIPanel>();
		}
		if (this.mScrollViewPanel != null)
		{
			this.mScrollViewPanel.callOnMoveWhenClipRegionChangeThisTime = false;
		}
		base.Init(cellCount, createCellCallback, selectCellCallback);
	}

	protected override void InitCell(int index, int realIndex, bool checkCurSelect)
	{
		base.InitCell(index, realIndex, checkCurSelect);
		// A pending silent selection is applied once the recycled object for that index is set up,
		// and the pending state is then cleared.
		if (!this.mIsToInvokeCallback && this.mToSelectIndex == realIndex)
		{
			this.SelectCell(realIndex, false);
			this.mToSelectIndex = -1;
			this.mIsToInvokeCallback = true;
		}
	}

	public override void UpdateView(int defaultSelectedIndex = -1)
	{
		base.UpdateView(defaultSelectedIndex);
		this._scrollView.panel.callOnMoveWhenClipRegionChangeThisTime = true;
	}

	public override void SelectAndScrollToCell(int index, bool withAnim = false, bool invokeCallback = true)
	{
		if (this.mCellList != null)
		{
			if (index >= 0)
			{
				if (index < this.mCellCount)
				{
					this.ScrollToCell(index, withAnim);
					this.SelectCell(index, invokeCallback);
					if (invokeCallback)
					{
						this.mDefaultSelectedIndex = index;
					}
					else
					{
						// Without a callback, the index is also recorded so that InitCell applies
						// the selection again once the scrolled-to object is initialised.
						this.mToSelectIndex = index;
						this.mIsToInvokeCallback = invokeCallback;
					}
					return;
				}
			}
		}
		UELogMan.LogError("_cellList == null || nIndex < 0 || nIndex >= mCellCount , index = " + index, LoggerFile.LF_DEFAULT);
	}

	protected override void OnCenterFinished()
	{
	}

	public override DlgGridCell AddCell()
	{
		UELogMan.LogWarning("Error : Only use for cell not full fill view, other invoke could cause terrible error !", LoggerFile.LF_DEFAULT);
		return base.AddCell();
	}

	public override void RemoveCell(int index)
	{
		UELogMan.LogWarning("Error : Only use for cell not full fill view, other invoke could cause terrible error !", LoggerFile.LF_DEFAULT);
		base.RemoveCell(index);
	}

	public override void RemoveCell(DlgGridCell cell)
	{
		UELogMan.LogWarning("Error : Only use for cell not full fill view, other invoke could cause terrible error !", LoggerFile.LF_DEFAULT);
		base.RemoveCell(cell);
	}

	protected override bool CheckResourceReference()
	{
		if (!base.CheckResourceReference())
		{
			return false;
		}
		if (this._scrollBound == null)
		{
			UELogMan.LogError("_scrollBound == null", LoggerFile.LF_DEFAULT);
			return false;
		}
		this.InitScrollBound();
		return true;
	}

	private void InitScrollBound()
	{
		if (this._scrollBound != null)
		{
			if (this._scrollView != null)
			{
				UEMonoTools.SetChildIdentity(this._scrollView.gameObject, this._scrollBound.gameObject, true);
				this._scrollBound.pivot = UIWidget.Pivot.TopLeft;
				// The bound's top-left corner is placed at the first cell's top-left, half a cell
				// left of and above its centre: a first cell at (0,0) with 100 × 80 cells gives
				// (-50, 40).
				this._scrollBound.transform.localPosition = this._firstCellPos + new Vector2(-this._cellSize.x * 0.5f, this._cellSize.y * 0.5f);
			}
		}
	}

	protected override int ObjIndexToRealIndex(int objIndex)
	{
		if (this.mCellList != null && objIndex >= 0 && objIndex < this.mCellList.Count)
		{
			// The object's Index is the logical index it currently displays.
			return this.mCellList[objIndex].Index;
		}
		return -1;
	}

	protected override int RealIndexToObjIndex(int realIndex)
	{
		if (this.mCellList != null)
		{
			for (int i = 0; i < this.mCellList.Count; i++)
			{
				if (this.mCellList[i] != null)
				{
					if (this.mCellList[i].Index == realIndex)
					{
						return i;
					}
				}
			}
		}
		return -1;
	}

	protected override string GetCellObjName(int index, int realIndex)
	{
		if (this._sourceCellObj != null)
		{
			return string.Concat(new object[]
			{
				index,
				"_",
				realIndex,
				"_",
				this._sourceCellObj.gameObject.name
			});
		}
		return null;
	}

	protected override int HandleIndex(int index, bool isFirst)
	{
		// A miss means no object shows that logical index, so the objects are repositioned around
		// it and the lookup is retried; the result can still be -1.
		int num = this.RealIndexToObjIndex(index);
		if (num < 0)
		{
			this.RefeshOutsideCells(index, isFirst);
			num = this.RealIndexToObjIndex(index);
		}
		return num;
	}

	protected void RefeshOutsideCells(int index, bool isFirst)
	{
		if (this.mCellList != null)
		{
			// Rounds down to the start of its line; with _rowCount 4, index 10 gives 8. When
			// isFirst is false, the start moves back a further _rowCount × GetCellPerRow cells.
			int num = index - index % this._rowCount;
			int i = (!isFirst) ? (num - this._rowCount * this.GetCellPerRow()) : num;
			// The start keeps moving back by GetCellPerRow until every object maps to an index
			// below mCellCount.
			while (this.mCellList.Count + i > this.mCellCount)
			{
				i -= this.GetCellPerRow();
			}
			DlgGridRecycle dlgGridRecycle = this._uiGridBase as DlgGridRecycle;
			if (dlgGridRecycle != null)
			{
				dlgGridRecycle.ResetChildPositions(i);
			}
			for (int j = 0; j < this.mCellList.Count; j++)
			{
				this.InitCell(j, i + j, true);
			}
		}
	}

	protected override int GetCreateCellCount()
	{
		// One more than GetCellPerRow, times _rowCount: with GetCellPerRow 3 and _rowCount 4 that
		// gives 16 objects, capped at the logical count.
		return Mathf.Min((this.GetCellPerRow() + 1) * this._rowCount, this.mCellCount);
	}

	public int GetLogicCellCount()
	{
		return this.mCellCount;
	}

	protected override void ChangeScrollbarShowType()
	{
		base.ChangeScrollbarShowType();
		if (this._scrollBound != null)
		{
			this._scrollBound.gameObject.SetActive(this._scrollBarType != DlgScrollView.ScrollBarShowType.NotDisplay);
		}
	}

	protected override void Tick()
	{
		base.Tick();
		this.HandleScrollBarBounds();
	}

	protected void HandleScrollBarBounds()
	{
		if (this._scrollBound != null)
		{
			if (this._scrollBarType != DlgScrollView.ScrollBarShowType.NotDisplay)
			{
				// The line count is rounded up: 10 cells at 4 per line need 3 lines.
				int num = this.mCellCount / this._rowCount + ((this.mCellCount % this._rowCount <= 0) ? 0 : 1);
				if (this._direction == DlgScrollView.ScrollDirection.Vertical)
				{
					// In vertical mode _rowCount runs along the width and the line count along
					// the height; horizontal swaps them.
					this._scrollBound.height = Mathf.RoundToInt(this._cellSize.y) * num;
					this._scrollBound.width = Mathf.RoundToInt(this._cellSize.x) * this._rowCount;
				}
				else
				{
					this._scrollBound.width = Mathf.RoundToInt(this._cellSize.x) * num;
					this._scrollBound.height = Mathf.RoundToInt(this._cellSize.y) * this._rowCount;
				}
			}
		}
	}
}
