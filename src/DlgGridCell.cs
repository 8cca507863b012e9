/*
 * Routes a grid cell's button clicks and long presses to its parent view by its Index, staggers
 * its tween delays by that index, and on each Tick shows or hides its effect nodes and button
 * effects depending on whether the cell is inside the visible scroll area. OnInit wires the
 * callbacks and caches the enclosing scroll view and the child buttons, and ExistEffect and
 * ShowAllEffect read those cached buttons, so OnInit must run before Tick. Corner and size queries
 * use the parent DlgGridView's cell size.
 */
using System;
using UnityEngine;

public class DlgGridCell : DlgCellBase
{
	/// <summary>
	/// Reused buffer filled by GetCorners; callers receive this same array, so a later call
	/// overwrites corners they still hold.
	/// </summary>
	protected Vector2[] mCorners = new Vector2[4];

	/// <summary>
	/// Extra delay per index step; with a source delay of 0.2 and 0.05 here, the cell at Index 3
	/// starts after 0.2 + 3 × 0.05 = 0.35 seconds.
	/// </summary>
	public float _animDiffTime;

	public UnityEngine.GameObject[] EffectNodes;

	protected UITweener[] mTweens;

	protected DlgButton[] mDlgBtns;

	private DlgScrollView mParentScrollView;

	public bool _showCellRange;

	public override void OnInit()
	{
		base.OnInit();
		base.SetOnClickCallback(new DlgButton.ButtonDelegate(this.ClickCell));
		base.SetOnLongPressCallback(new DlgButton.ButtonDelegate(this.LongPressCell));
		// Cached so IsInView can still test visibility when the parent view is not itself a
		// DlgScrollView.
		this.mParentScrollView = UEMonoTools.FindInParents<DlgScrollView>(base.gameObject, true);
		this.mDlgBtns = UEMonoTools.GetComponentsInChildren<DlgButton>(base.gameObject, true, true);
	}

	public void ProcessAllDefaultTween()
	{
		if (base.ParentView != null)
		{
			this.ProcessAllTween(-1);
		}
	}

	public void ProcessAllTween(int tweenGroupID)
	{
		DlgDynGridViewBase dlgDynGridViewBase = base.ParentView as DlgDynGridViewBase;
		if (dlgDynGridViewBase != null)
		{
			UITweener[] sourceCellTweens = dlgDynGridViewBase.GetSourceCellTweens();
			// Tweens are paired with the source cell's tweens by array position, so both
			// hierarchies must yield them in the same order; if the counts differ, no tween is
			// paired.
			this.mTweens = UEMonoTools.GetComponentsInChildren<UITweener>(base.gameObject, true, true);
			if (this.mTweens != null && sourceCellTweens != null)
			{
				if (this.mTweens.Length == sourceCellTweens.Length)
				{
					for (int i = 0; i < this.mTweens.Length; i++)
					{
						if (this.mTweens[i] != null && sourceCellTweens[i] != null)
						{
							this.PreproccessTween(this.mTweens[i], sourceCellTweens[i], tweenGroupID);
						}
					}
				}
			}
		}
	}

	private void PreproccessTween(UITweener destTween, UITweener sourceTween, int tweenGroupID)
	{
		if (destTween != null)
		{
			if (!(sourceTween == null))
			{
				// Only tweens in the requested group are changed; -1 is the group that
				// ProcessAllDefaultTween passes.
				if (destTween.tweenGroup == tweenGroupID)
				{
					destTween.delay = sourceTween.delay + (float)this.Index * this._animDiffTime;
					destTween.SetOnFinished(new EventDelegate.Callback(this.OnDefaultTweenFinish));
					// The source offsets are relative, so the cell's own position is added to
					// them: a source from of (0, -50) on a cell at local (100, 200) becomes (100,
					// 150).
					if (destTween is TweenPosition && destTween.gameObject == this.gameObject)
					{
						TweenPosition tweenPosition = destTween as TweenPosition;
						TweenPosition tweenPosition2 = sourceTween as TweenPosition;
						if (tweenPosition != null)
						{
							if (tweenPosition.worldSpace)
							{
								tweenPosition.from = tweenPosition2.from + this.transform.position;
								tweenPosition.to = tweenPosition2.to + this.transform.position;
							}
							else
							{
								tweenPosition.from = tweenPosition2.from + this.transform.localPosition;
								tweenPosition.to = tweenPosition2.to + this.transform.localPosition;
							}
						}
					}
				}
			}
		}
	}

	protected virtual void OnDefaultTweenFinish()
	{
	}

	protected void ClickCell()
	{
		// In testing mode the selection goes straight to the view and skips any OnClickCell
		// override.
		if (base.ParentView != null && base.ParentView.IsTesting)
		{
			base.ParentView.SelectCell(this.Index, true);
		}
		else
		{
			this.OnClickCell();
		}
	}

	public virtual void OnClickCell()
	{
		if (base.ParentView != null)
		{
			base.ParentView.SelectCell(this.Index, true);
		}
	}

	protected void LongPressCell()
	{
		if (base.ParentView != null)
		{
			base.ParentView.LongPressCell(this.Index, true);
		}
	}

	public Vector2[] GetCorners(bool isLocal)
	{
		Vector2 centerPos = Vector2.zero;
		Vector2 cellSize = this.GetCellSize();
		float halfWidth = cellSize.x * 0.5f;
		float halfHeight = cellSize.y * 0.5f;
		// Corners run bottom-left, top-left, top-right, bottom-right around the local origin; with
		// no DlgGridView parent the size is zero and all four corners fall on the origin.
		this.mCorners[0] = new Vector3(centerPos.x - halfWidth, centerPos.y - halfHeight);
		this.mCorners[1] = new Vector3(centerPos.x - halfWidth, centerPos.y + halfHeight);
		this.mCorners[2] = new Vector3(centerPos.x + halfWidth, centerPos.y + halfHeight);
		this.mCorners[3] = new Vector3(centerPos.x + halfWidth, centerPos.y - halfHeight);
		if (!isLocal)
		{
			for (int i = 0; i < this.mCorners.Length; i++)
			{
				// TransformPoint maps each local corner into world space through this cell's
				// transform.
				this.mCorners[i] = this.transform.TransformPoint(this.mCorners[i]);
			}
		}
		return this.mCorners;
	}

	protected Vector2 GetCenterPos()
	{
		return this.transform.localPosition;
	}

	protected Vector2 GetCellSize()
	{
		DlgGridView dlgGridView = base.ParentView as DlgGridView;
		if (dlgGridView != null)
		{
			return dlgGridView._cellSize;
		}
		return Vector2.zero;
	}

	protected override void Tick()
	{
		base.Tick();
		if (this.ExistEffect())
		{
			this.ShowAllEffect(this.IsInView());
		}
	}

	public bool IsInView()
	{
		DlgScrollView dlgScrollView = base.ParentView as DlgScrollView;
		if (dlgScrollView != null)
		{
			return dlgScrollView.IsCellInView(this);
		}
		if (this.mParentScrollView != null)
		{
			return this.mParentScrollView.IsCellInView(this);
		}
		// With no scroll view to ask, the cell counts as visible and keeps its effects on.
		return true;
	}

	protected void ShowAllEffect(bool isShow)
	{
		if (this.EffectNodes != null)
		{
			for (int i = 0; i < this.EffectNodes.Length; i++)
			{
				if (this.EffectNodes[i] != null)
				{
					this.EffectNodes[i].SetActive(isShow);
				}
			}
		}
		if (this.mDlgBtns != null)
		{
			for (int j = 0; j < this.mDlgBtns.Length; j++)
			{
				if (this.mDlgBtns[j].HasEffect())
				{
					this.mDlgBtns[j].ShowEffectNode(isShow);
				}
			}
		}
	}

	protected bool ExistEffect()
	{
		if (this.EffectNodes != null)
		{
			for (int i = 0; i < this.EffectNodes.Length; i++)
			{
				if (this.EffectNodes[i] != null)
				{
					return true;
				}
			}
		}
		if (this.mDlgBtns != null)
		{
			for (int j = 0; j < this.mDlgBtns.Length; j++)
			{
				if (this.mDlgBtns[j].HasEffect())
				{
					return true;
				}
			}
		}
		return false;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		this.mTweens = null;
		this.mParentScrollView = null;
	}
}
