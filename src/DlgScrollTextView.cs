/*
 * Shows one string in a single-cell scroll view: SetText stores the text and re-runs Init with one
 * cell, whose creation callback copies the text into that cell's first UILabel, then refreshes the
 * view.
 */
using UnityEngine;

public class DlgScrollTextView : DlgScrollView
{
	public string testLabel;

	protected string mText;

	protected UILabel mTextLabel;

	public void SetText(string text)
	{
		this.mText = text;
		this.Init(1, new DlgGridViewBase.DelegateCellEvent(this.OnCreateTextCell), null);
		this.UpdateView(-1);
	}

	private void OnCreateTextCell(DlgGridCell cell, int index)
	{
		if (cell != null)
		{
			this.mTextLabel = cell.GetCellComponent<UILabel>(0);
			if (this.mTextLabel != null)
			{
				this.mTextLabel.text = this.mText;
			}
		}
	}
}
