/*
 * Marks chosen child widgets, whole child objects, and the targets of this cell's ActiveObj select
 * changes with NGUIMath.AddContentIgnoreMark. The true flag is passed only for the
 * ContentIgnoreParent entries, and null entries in either inspector array are skipped.
 * InitIgnoreContents must be called explicitly, because nothing in this class runs it on its own.
 */
using UnityEngine;

public class DlgScrollCell : DlgGridCell
{
	public UIWidget[] ContentIgnoreWidgets;

	public UnityEngine.GameObject[] ContentIgnoreParent;

	public void InitIgnoreContents()
	{
		if (this.ContentIgnoreWidgets != null)
		{
			if (this.ContentIgnoreWidgets.Length > 0)
			{
				for (int i = 0; i < this.ContentIgnoreWidgets.Length; i++)
				{
					if (this.ContentIgnoreWidgets[i] != null)
					{
						if (this.ContentIgnoreWidgets[i].gameObject != null)
						{
							NGUIMath.AddContentIgnoreMark(this.ContentIgnoreWidgets[i].gameObject, false);
						}
					}
				}
			}
		}
		if (this.ContentIgnoreParent != null)
		{
			if (this.ContentIgnoreParent.Length > 0)
			{
				for (int j = 0; j < this.ContentIgnoreParent.Length; j++)
				{
					if (this.ContentIgnoreParent[j] != null)
					{
						if (this.ContentIgnoreParent[j].gameObject != null)
						{
							NGUIMath.AddContentIgnoreMark(this.ContentIgnoreParent[j].gameObject, true);
						}
					}
				}
			}
		}
		// Only ActiveObj select changes are marked; other select types are left alone.
		for (int k = 0; k < this._selectChanges.Length; k++)
		{
			if (this._selectChanges[k] != null)
			{
				if (this._selectChanges[k]._selectType == SelectChange.SelectType.ActiveObj)
				{
					if (this._selectChanges[k]._target != null)
					{
						NGUIMath.AddContentIgnoreMark(this._selectChanges[k]._target.gameObject, false);
					}
				}
			}
		}
	}
}
