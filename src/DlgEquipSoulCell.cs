/*
 * Grid cell for one equip soul: SetInfo stores the soul, shows its icon, and switches on either
 * the inlaid or the not-inlaid marker depending on whether the soul is inlaid on the given
 * equipment.
 */
using UnityEngine;

public class DlgEquipSoulCell : DlgGridCell
{
	public GameObject NotInlaySign;

	public GameObject InlaySign;

	public DlgInventoryItem InventoryItem;

	private UEIvtrEquipSoul mSoul;

	public void SetInfo(UEIvtrEquipSoul soul, UEIvtrEquip equip)
	{
		mSoul = soul;
		if (InventoryItem != null)
		{
			InventoryItem.SetItem(soul, -1);
		}
		bool inlay = soul.CheckInlay(equip, false);
		if (NotInlaySign != null)
		{
			NotInlaySign.SetActive(!inlay);
		}
		if (InlaySign != null)
		{
			InlaySign.SetActive(inlay);
		}
	}

	public UEIvtrEquipSoul GetSoul()
	{
		return mSoul;
	}
}
