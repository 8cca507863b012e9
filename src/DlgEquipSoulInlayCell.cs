/*
 * Shows one candidate soul in the inlay list, with a button that opens its hover and two markers
 * for inlay eligibility. Outside inlay mode SetInlayState hides both markers; in inlay mode
 * exactly one shows.
 */
using UnityEngine;

public class DlgEquipSoulInlayCell : DlgGridCell
{
	public DlgEquipSoulItem SoulItem;
	public GameObject CanInlaySign;
	public GameObject NotCanInlaySign;
	public DlgButton HoverBtn;

	UEIvtrEquipSoul mSoul = null;

	public override void OnInit()
	{
		base.OnInit();

		if(HoverBtn != null)
		{
			HoverBtn.SetOnClickCallback(HoverOnClick);
		}
	}

	void HoverOnClick()
	{
		if(mSoul != null)
		{
			UIUtility.ShowIvtrItemHover(mSoul, DlgEquipHover.From.Other, EQUIPMENT_SLOT.INVALID, -1);
		}
	}

	public void SetInlayState(bool canInlay, bool showInlay)
	{
		if (!showInlay) {
			if (CanInlaySign != null) {
				CanInlaySign.SetActive(false);
			}
			if (NotCanInlaySign != null) {
				NotCanInlaySign.SetActive(false);
			}
		}
		else {
			if(CanInlaySign != null)
			{
				CanInlaySign.SetActive(canInlay);
			}
			if(NotCanInlaySign != null)
			{
				NotCanInlaySign.SetActive(!canInlay);
			}
		}
	}

	/// <summary>
	/// mSoul is kept for HoverOnClick; when it is null, clicking opens nothing.
	/// </summary>
	public void SetItem(UEIvtrEquipSoul soul)
	{
		mSoul = soul;
		if(SoulItem != null)
		{
			SoulItem.SetItem(soul);
		}
	}

	public void RefreshNewTag()
	{
		if(SoulItem != null)
		{
			SoulItem.ReFreshFlag();
		}
	}
}
