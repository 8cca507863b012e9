/*
 * A plain text label over a head. Text caches the last string set, so SetText only writes to the
 * label when the value changes, and null input is ignored. GetHeight always reports 20.
 */
using System;
using UnityEngine;

public class UEHeadDlgText : UEHeadDlgBase
{
	public string Text;

	public UILabel TextLabel;

	public UEHeadDlgText(UEHeadDlgMan lableMan) : base(lableMan)
	{
		this.Text = string.Empty;
		this.TextLabel = lableMan.CreateLabel();
		this.mDlgObj = this.TextLabel.gameObject;
	}

	public void SetText(string text)
	{
		if (text == null)
		{
			return;
		}
		// Comparing against the cached Text skips redundant label writes. clear resets both the
		// cache and the label so they stay in step.
		if (!this.Text.Equals(text))
		{
			this.Text = text;
			if (this.TextLabel != null)
			{
				this.TextLabel.text = text;
			}
		}
	}

	public bool IsEmpty()
	{
		return string.IsNullOrEmpty(this.Text);
	}

	/// <summary>
	/// The colour is written only when it differs from the label's current colour.
	/// </summary>
	public override void SetColor(Color color)
	{
		if (this.TextLabel != null && this.TextLabel.color != color)
		{
			this.TextLabel.color = color;
		}
	}

	public override void SetAlpha(float alpha)
	{
		this.TextLabel.alpha = alpha;
	}

	public override float GetHeight()
	{
		return 20f;
	}

	public override void clear()
	{
		base.clear();
		this.Text = string.Empty;
		this.TextLabel.text = string.Empty;
	}
}
