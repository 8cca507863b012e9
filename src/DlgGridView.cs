/*
 * Copies the inspector's cell size, growth direction and centring flag onto the DlgGrid container
 * each time the cell container changes; a container that is not a DlgGrid is left untouched.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DlgGridView : DlgDynGridViewBase
{
	public Vector2 _cellSize;

	public bool _isUpForward;

	public bool _isCenterAlign;

	protected override void ChangeCellContainer()
	{
		base.ChangeCellContainer();
		DlgGrid dlgGrid = this._uiGridBase as DlgGrid;
		if (dlgGrid != null)
		{
			dlgGrid.cellWidth = this._cellSize.x;
			dlgGrid.cellHeight = this._cellSize.y;
			if (this._isUpForward)
			{
				dlgGrid.pivot = UIWidget.Pivot.BottomLeft;
			}
			else
			{
				dlgGrid.pivot = UIWidget.Pivot.TopLeft;
			}
			dlgGrid.centerAlign = this._isCenterAlign;
		}
	}
}
