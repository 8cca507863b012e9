/*
 * Holds the ordered list of grid cells, tracks which one is selected, and forwards select and
 * long-press events to callbacks supplied by the owner. Init stores the list and its count,
 * SelectCell marks one cell by its Index and clears the others, and UpdateView re-applies a given
 * or current selection before optionally playing the default tween. ForceSelectCell and
 * ReselectCurCell lift the same-index guard for one call, so a reselect still runs. Cells call
 * back into SelectCell and LongPressCell through their ParentView.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

[ExecuteInEditMode]
public class DlgGridViewBase : DlgWidget
{
	public delegate void DelegateCellEvent(DlgGridCell cell, int index);

	protected DlgGridViewBase.DelegateCellEvent mSelectCellCallback;

	protected DlgGridViewBase.DelegateCellEvent mLongPressCellCallback;

	protected List<DlgGridCell> mCellList = new List<DlgGridCell>();

	protected int mCellCount;

	private bool mNotSelectIfIndexSame;

	/// <summary>
	/// Records the last non-negative index passed to UpdateView; -1 means none.
	/// </summary>
	protected int mDefaultSelectedIndex = -1;

	public bool PlayTweenOnEnable = true;

	private bool mPlayTweenOnUpdateView = true;

	public bool _test;

	private bool mIsUnityVersion4_5;

	public int CurSelectlIndex
	{
		get;
		protected set;
	}

	public bool NotSelectIfIndexSame
	{
		get
		{
			return this.mNotSelectIfIndexSame;
		}
		set
		{
			this.mNotSelectIfIndexSame = value;
		}
	}

	public bool IsTesting
	{
		get;
		private set;
	}

	public bool PlayTweenOnUpdateView
	{
		get
		{
			return this.mPlayTweenOnUpdateView;
		}
		set
		{
			this.mPlayTweenOnUpdateView = value;
		}
	}

	public void Init(List<DlgGridCell> cellList, DlgGridViewBase.DelegateCellEvent selectCellCallback = null)
	{
		// The reset happens before the resource check, so a failed Init still leaves nothing
		// selected.
		this.CurSelectlIndex = -1;
		if (this.CheckResourceReference())
		{
			this.mCellList = cellList;
			this.SetCellCount(this.mCellList.Count);
			this.mSelectCellCallback = selectCellCallback;
			base.Init();
		}
	}

	public void SetOnLongPressCallback(DlgGridViewBase.DelegateCellEvent longPressCellCallback)
	{
		this.mLongPressCellCallback = longPressCellCallback;
	}

	public void SetCellCount(int cellCount)
	{
		this.mCellCount = cellCount;
	}

	public List<DlgGridCell> GetCellList()
	{
		return this.mCellList;
	}

	public int GetCellCount()
	{
		if (this.mCellList != null)
		{
			return this.mCellList.Count;
		}
		return 0;
	}

	public DlgGridCell GetCell(int index)
	{
		if (index >= 0)
		{
			if (index < this.mCellList.Count)
			{
				return this.mCellList[index];
			}
		}
		return null;
	}

	public DlgGridCell GetSelectedCell()
	{
		if (this.mCellList != null)
		{
			if (this.CurSelectlIndex >= 0)
			{
				if (this.CurSelectlIndex < this.mCellList.Count)
				{
					return this.mCellList[this.CurSelectlIndex];
				}
			}
		}
		return null;
	}

	public virtual void SelectCell(int index, bool invokeCallback = true)
	{
		if (this.mCellList == null || this.mCellList.Count == 0)
		{
			return;
		}
		// The bound is mCellCount, not the list length, so in recycling subclasses an index beyond
		// the created cell objects passes this check.
		if (index < 0 || this.mCellCount <= index)
		{
			UELogMan.LogError("SelectCell Error : index < 0 || mCellList.Count <= index , mCellList.Count == " + this.mCellList.Count, LoggerFile.LF_DEFAULT);
			this.CurSelectlIndex = -1;
			return;
		}
		if (this.CurSelectlIndex == index && this.mNotSelectIfIndexSame)
		{
			return;
		}
		// num holds the list position of the match; the loop compares each cell's Index rather
		// than its position, because a cell's Index need not equal where it sits in the list.
		int num = -1;
		int i = 0;
		while (i < this.mCellList.Count)
		{
			if (this.mCellList[i] != null)
			{
				if (this.mCellList[i].Index == index)
				{
					this.CurSelectlIndex = index;
					num = i;
				}
				else
				{
					this.mCellList[i].Selected = false;
				}
			}
			i++;
		}
		if (num >= 0 && num < this.mCellList.Count)
		{
			this.mCellList[num].Selected = true;
		}
		// If no live cell carries the index, no cell is marked and the callback is skipped, and
		// CurSelectlIndex keeps its previous value.
		if (invokeCallback && this.mSelectCellCallback != null)
		{
			if (num >= 0)
			{
				if (num < this.mCellList.Count)
				{
					this.mSelectCellCallback(this.mCellList[num], index);
				}
			}
		}
	}

	public virtual void LongPressCell(int index, bool invokeCallback = true)
	{
		if (invokeCallback)
		{
			if (this.mLongPressCellCallback != null)
			{
				if (index >= 0)
				{
					// Unlike SelectCell, this method uses the index directly as a list position.
					if (index < this.mCellList.Count)
					{
						this.mLongPressCellCallback(this.mCellList[index], index);
					}
				}
			}
		}
	}

	public void UnSelectCell(int index = -1)
	{
		int num = this.CurSelectlIndex;
		// -1 stands for the current selection; only clearing the current cell resets
		// CurSelectlIndex.
		if (index != -1)
		{
			num = index;
		}
		if (num >= 0)
		{
			if (num < this.mCellList.Count)
			{
				this.mCellList[num].Selected = false;
				if (num == this.CurSelectlIndex)
				{
					this.CurSelectlIndex = -1;
				}
			}
		}
	}

	public void ForceSelectCell(int index, bool invokeCallback = true)
	{
		bool notSelectIfIndexSame = this.NotSelectIfIndexSame;
		this.NotSelectIfIndexSame = false;
		this.SelectCell(index, invokeCallback);
		// The caller's setting is restored afterwards, so the override lasts for this one call.
		this.NotSelectIfIndexSame = notSelectIfIndexSame;
	}

	public void ReselectCurCell(bool invokeCallback = true)
	{
		this.ForceSelectCell(this.CurSelectlIndex, invokeCallback);
	}

	public virtual void UpdateView(int defaultSelectedIndex = -1)
	{
		if (defaultSelectedIndex >= 0)
		{
			this.mDefaultSelectedIndex = defaultSelectedIndex;
			// A non-negative argument takes precedence over the current selection; with neither,
			// only OnUpdateView runs.
			this.SelectCell(this.mDefaultSelectedIndex, true);
		}
		else if (this.CurSelectlIndex >= 0)
		{
			this.SelectCell(this.CurSelectlIndex, true);
		}
		this.OnUpdateView();
	}

	protected virtual void OnUpdateView()
	{
		if (this.mPlayTweenOnUpdateView)
		{
			this.PlayDefaultTween();
		}
	}

	protected virtual bool CheckResourceReference()
	{
		return true;
	}

	protected virtual void ChangeView()
	{
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		if (Application.isPlaying)
		{
			// Tweens replay on re-enable only in play mode and after Init, since this class also
			// runs in edit mode.
			if (this.mIsInited)
			{
				if (this.PlayTweenOnEnable)
				{
					this.PlayDefaultTween();
				}
			}
		}
	}

	protected void PlayDefaultTween()
	{
		// OnDefaultTweenPlay runs only when PlayTween reports success.
		if (UEUITools.PlayTween(this, -1, true, "OnDefaultTweenStop", false))
		{
			this.OnDefaultTweenPlay();
		}
	}

	protected virtual void OnDefaultTweenPlay()
	{
	}

	protected virtual void OnDefaultTweenStop()
	{
	}

	public bool PlayViewTween(MonoBehaviour parent, int tweenGroupID, bool playForward = true, string callback = null)
	{
		if (this.mCellList != null)
		{
			// Each cell first recomputes its delays and offsets for the group, so the tweens
			// played next start staggered.
			for (int i = 0; i < this.mCellList.Count; i++)
			{
				if (this.mCellList[i] != null)
				{
					this.mCellList[i].ProcessAllTween(tweenGroupID);
				}
			}
		}
		return UEUITools.PlayTween(parent, tweenGroupID, playForward, callback, false);
	}

	protected virtual void OnDestroy()
	{
		this.mCellList.Clear();
		if (this.mCellList != null)
		{
			this.mCellList.Clear();
			this.mCellList = null;
		}
		this.mSelectCellCallback = null;
		this.mLongPressCellCallback = null;
	}
}
