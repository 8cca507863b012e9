/*
 * Base panel that lists the host's equipment slots in a grid and tracks one selected item.
 * InitView loads the equipment inventory and rebuilds the grid, filling each cell from the slot
 * with the same index. Clicking a new slot stores its type, slot and item, then calls the
 * overridable SelectItem, which updates the name label and the preview. Refresh repeats InitView,
 * and UpdateItemCell redraws one cell or every cell after slot contents change.
 */
using UnityEngine;

public class DlgEquipmentPanel : DlgPanel
{
	public DlgSimpleGridView EquipView;

	public DlgInventoryItem SelectInventoryItem;

	public DlgButton InventoryBtn;

	public UILabel SelectNameLabel;

	/// <summary>
	/// Records which inventory the selection came from; it stays IVTR_INVALID until something is
	/// chosen.
	/// </summary>
	protected IVTR_TYPE mSelectIvtrType = IVTR_TYPE.IVTR_INVALID;

	protected int mSelectSlot = -1;

	protected UEIvtrEquip mSelectItem;

	private UEInventory mPack;

	public override void OnPostInit()
	{
		base.OnPostInit();
		InitView();
		if (InventoryBtn != null)
		{
			InventoryBtn.SetOnClickCallback(InventoryBtnOnClick);
		}
	}

	protected void Refresh()
	{
		InitView();
	}

	private void InitView()
	{
		mPack = UEGlobal.GetHostEquipment();
		// Resetting the slot makes a click on any cell after a rebuild count as a new selection.
		mSelectSlot = -1;
		if(EquipView != null)
		{
			EquipView.Init(OnCreateItemCell, OnClickItemCell);
			EquipView.UpdateView(0);
		}
	}

	private void OnCreateItemCell(DlgGridCell cell, int index)
	{
		if (cell != null)
		{
			DlgInventoryItem component = cell.GetComponent<DlgInventoryItem>();
			if (component != null)
			{
				SetItemCellInfo(component, index);
			}
		}
	}

	protected void SetItemCellInfo(DlgInventoryItem itemCell, int index)
	{
		// A missing pack or an empty slot shows the cell as empty.
		UEIvtrItem item = (mPack != null) ? mPack.GetItem(index) : null;
		if (itemCell != null)
		{
			if (item == null)
			{
				itemCell.SetItem(index, DlgInventoryItem.State.Empty, null);
			}
			else
			{
				itemCell.SetItem(index, DlgInventoryItem.State.Occupied, item);
			}
		}
	}

	private void OnClickItemCell(DlgGridCell item, int index)
	{
		// Clicking the equipment slot that is already selected does nothing.
		if (mSelectIvtrType != IVTR_TYPE.IVTR_EQUIPMENT || mSelectSlot != index)
		{
			mSelectIvtrType = IVTR_TYPE.IVTR_EQUIPMENT;
			mSelectSlot = index;
			// Null when the slot is empty or holds a non-equipment item, and SelectItem then shows
			// a blank name.
			mSelectItem = ((mPack != null) ? (mPack.GetItem(index) as UEIvtrEquip) : null);
			SelectItem();
		}
	}

	public void UpdateItemCell(int slot = -1)
	{
		if (mPack == null || EquipView == null)
		{
			return;
		}
		// -1 redraws every cell; any other value redraws only the cell at that slot.
		if (slot == -1)
		{
			for (int i = 0; i < EquipView.GetCellCount(); i++)
			{
				DlgGridCell cell = EquipView.GetCell(i);
				if (cell != null)
				{
					DlgInventoryItem component = cell.GetComponent<DlgInventoryItem>();
					SetItemCellInfo(component, i);
				}
			}
			return;
		}
		DlgGridCell cell2 = EquipView.GetCell(slot);
		if (cell2 != null)
		{
			DlgInventoryItem component2 = cell2.GetComponent<DlgInventoryItem>();
			SetItemCellInfo(component2, slot);
		}
	}

	public virtual void SelectItem()
	{
		// A selection from another inventory leaves no cell highlighted in this grid.
		if (IVTR_TYPE.IVTR_EQUIPMENT != mSelectIvtrType && EquipView != null)
		{
			EquipView.UnSelectCell();
		}
		if (SelectNameLabel != null)
		{
			if (mSelectItem != null)
			{
				SelectNameLabel.text = mSelectItem.GetNameWithColor();
			}
			else
			{
				SelectNameLabel.text = string.Empty;
			}
		}
		if (SelectInventoryItem != null)
		{
			SelectInventoryItem.SetItem(mSelectItem, -1);
		}
	}

	private void InventoryBtnOnClick()
	{
		// Without a selected item the button does nothing.
		if (mSelectItem != null)
		{
			UIUtility.ShowIvtrItemHover(mSelectItem, DlgEquipHover.From.Other);
		}
	}
}
