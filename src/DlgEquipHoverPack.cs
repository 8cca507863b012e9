/*
 * Lists every pack equipment that fits one equipment slot in a scroll view, and reports which one
 * is picked to the equip hover. Init builds the list, the create callback fills the cells, and
 * picking a cell updates the hover. UIUtility converts between list positions and pack indices.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgEquipHoverPack: DlgChild
{
	public DlgScrollView _scrollView;

	List<UEIvtrEquip> mEquips;
	EQUIPMENT_SLOT mSlot = EQUIPMENT_SLOT.INVALID;

	public void Init(EQUIPMENT_SLOT slot)
	{
		// The list is rebuilt only when the slot changes, so calling Init again with the same slot
		// leaves the old list and view in place.
		if(mSlot != slot)
		{
			mSlot = slot;
			mEquips = UIUtility.GetEquipsBySlot(slot);

			_scrollView.Init(mEquips.Count, OnScrollCellCreate, OnScrollCellSelect);
			_scrollView.UpdateView(-1);
		}
	}

    void OnScrollCellCreate(DlgGridCell cell, int index)
    {
        DlgInventoryItem itemComp = cell.GetComponent<DlgInventoryItem>();
		itemComp.SetItem(index, DlgInventoryItem.State.Occupied,
		                 mEquips[index]);
    }

	void OnScrollCellSelect(DlgGridCell cell, int index)
	{
		DlgInventoryItem itemComp = cell.GetComponent<DlgInventoryItem>();

		DlgEquipHover hover = UEGlobal.GetUIMan().GetDialog<DlgEquipHover>();
		if(hover != null)
		{
			// Scroll positions count only equipment for this slot, so they are mapped back to the
			// real pack index before the hover is updated.
			int packIndex = UIUtility.GetPackIndexByEquipIndex(index, mSlot);
			hover.UpdateEquip(itemComp.IvtrItem as UEIvtrEquip, false, false, packIndex);
		}
	}

	/// <summary>
	/// Takes a pack index and converts it to a list position; it selects that cell only when the
	/// position is in range and not already selected.
	/// </summary>
	public void SelectEquip(int index)
	{
		int equipIndex = UIUtility.GetEquipIndexByPackIndex(index, mSlot);
		if(equipIndex >= 0 && mEquips != null && equipIndex < mEquips.Count && 
		   _scrollView != null && _scrollView.CurSelectlIndex != equipIndex)
		{
			_scrollView.SelectCell(equipIndex);
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		mEquips = null;
	}
}
