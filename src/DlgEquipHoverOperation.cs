/*
 * Shows the action buttons under the equipment hover and carries out what each one does: step to
 * the previous or next item in the host equipment pack, decompose, put on, switch the compare
 * view, or open the auction dialog. OnInit wires the click callbacks. A Show* preset then picks
 * which buttons are visible, and UpdateBtn enables the visible ones from the current pack state.
 * Put-on depends on the pack slot stored by SetEquipPackSlot. Navigation and put-on read sibling
 * dialogs: DlgEquipHoverCompare through ParentPanel, and DlgEquipHover through the UI manager.
 */
using UnityEngine;

public class DlgEquipHoverOperation: DlgChild
{
	public DlgButton PreviousBtn;
	public DlgButton NextBtn;
	public DlgButton DecompseBtn;
	public DlgButton PutOnBtn;
	public DlgButton SwitchBtn;
    public DlgButton AuctionBtn;

	/// <summary>
	/// Starts at -1, meaning no pack slot is known yet; CanPutOn and PutOnBtnOnClick do nothing
	/// useful until SetEquipPackSlot stores a value of 0 or more.
	/// </summary>
	int mEquipPackSlot = -1;
	int mEquipmentSlot = -1;

	/// <summary>
	/// Every button field is optional, so a callback is attached only to buttons assigned on this
	/// prefab.
	/// </summary>
	public override void OnInit()
	{
		base.OnInit();

		if(PreviousBtn != null)
		{
			PreviousBtn.SetOnClickCallback(PreviousBtnOnClick);
		}

		if(NextBtn != null)
		{
			NextBtn.SetOnClickCallback(NextBtnOnClick);
		}

		if(DecompseBtn != null)
		{
			DecompseBtn.SetOnClickCallback(DecompseBtnOnClick);
		}

		if(PutOnBtn != null)
		{
			PutOnBtn.SetOnClickCallback(PutOnBtnOnClick);
		}

		if(SwitchBtn != null)
		{
			SwitchBtn.SetOnClickCallback(SwitchBtnOnClick);
		}

        if(AuctionBtn != null)
        {
            AuctionBtn.SetOnClickCallback(AuctionBtnOnClick);
        }
	}

	/// <summary>
	/// Resets the switch checkbox and toggles the compare dialog, then moves the hover to the
	/// neighbouring pack item; NextBtnOnClick does the same with isNext true.
	/// </summary>
	void PreviousBtnOnClick()
	{
		if(SwitchBtn != null)
		{
			SwitchBtn.GetComponent<DlgCheckBox>().SetDefaultChecked();
		}

		DlgEquipHoverCompare compare = ParentPanel.GetDialog<DlgEquipHoverCompare>();
		if(compare != null)
		{
			compare.ToggleShow();
		}

		ChooseNearItem(false);
	}

	void NextBtnOnClick()
	{
		if(SwitchBtn != null)
		{
			SwitchBtn.GetComponent<DlgCheckBox>().SetDefaultChecked();
		}

		DlgEquipHoverCompare compare = ParentPanel.GetDialog<DlgEquipHoverCompare>();
		if(compare != null)
		{
			compare.ToggleShow();
		}

		ChooseNearItem(true);
	}
	
	/// <summary>
	/// Values are stored unchecked; mEquipmentSlot is passed straight to Use when putting on.
	/// </summary>
	public void SetEquipPackSlot(int slot, int slotEquipment)
	{
		mEquipPackSlot = slot;
		mEquipmentSlot = slotEquipment;
	}

	/// <summary>
	/// Does nothing when the equip hover dialog or the host equipment pack is missing, or when the
	/// pack has no neighbour in that direction.
	/// </summary>
	void ChooseNearItem(bool isNext)
	{
		DlgEquipHover hover = UEGlobal.GetUIMan().GetDialog<DlgEquipHover>();
		if(hover != null)
		{
			UEInventory inv = UEGlobal.GetHostEquipPack();
			if(inv != null)
			{
				int slot;
				// The out value is the neighbour's own pack slot, and the refreshed hover is
				// opened on it; this method does not itself change mEquipPackSlot.
				UEIvtrItem nItem = inv.GetNearItemBySlot(mEquipPackSlot, isNext, out slot);
				if(nItem != null)
				{
					if(nItem.IsEquipment())
					{
						UEIvtrEquip nEquip = nItem as UEIvtrEquip;
						if(nEquip != null)
						{
							EQUIPMENT_SLOT equipSlot = nEquip.GetEquipSlot();
							hover.Init(nEquip, DlgEquipHover.From.EquipPack, equipSlot, slot);
						}
					}
					else
					{
						// A non-equipment neighbour cannot be shown in the equip hover, so that
						// hover is closed and the generic item hover opens with
						// EQUIPMENT_SLOT.INVALID.
						UEGlobal.GetUIMan().CloseDialog<DlgEquipHover>();
						UIUtility.ShowIvtrItemHover(nItem, DlgEquipHover.From.EquipPack, EQUIPMENT_SLOT.INVALID, slot);
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs the same neighbour lookup as ChooseNearItem without side effects; it returns null when
	/// the hover dialog or pack is missing, which disables the arrow buttons.
	/// </summary>
	UEIvtrItem GetNearItem(bool isNext)
	{
		DlgEquipHover hover = UEGlobal.GetUIMan().GetDialog<DlgEquipHover>();
		if(hover != null)
		{
			UEInventory inv = UEGlobal.GetHostEquipPack();
			if(inv != null)
			{
				int nSlot;
				return inv.GetNearItemBySlot(mEquipPackSlot, isNext, out nSlot);
			}
		}

		return null;
	}

	/// <summary>
	/// Only buttons that are currently shown are touched, so call this after one of the Show*
	/// presets has set visibility.
	/// </summary>
	public void UpdateBtn()
	{
		if(PreviousBtn != null && PreviousBtn.IsShow())
		{
			PreviousBtn.SetEnable(GetNearItem(false)!=null);
		}

		if(NextBtn != null && NextBtn.IsShow())
		{
			NextBtn.SetEnable(GetNearItem(true)!=null);
		}

		if(PutOnBtn != null && PutOnBtn.IsShow())
		{
			PutOnBtn.SetEnable(CanPutOn());
		}
	}

	/// <summary>
	/// Each Show* preset sets the visibility of all six buttons, so calling one fully replaces
	/// whatever mode was shown before.
	/// </summary>
	public void ShowPutOn()
	{
		if(PreviousBtn != null)
		{
			PreviousBtn.Show(false);
		}

		if(NextBtn != null)
		{
			NextBtn.Show(false);
		}

		if(DecompseBtn != null)
		{
			DecompseBtn.Show(false);
		}

		if(SwitchBtn != null)
		{
			SwitchBtn.Show(true);
		}

		if(PutOnBtn != null)
		{
			PutOnBtn.Show(true);
		}
        
        if(AuctionBtn != null)
        {
            AuctionBtn.Show(false);
        }
	}

	public void ShowSwitch()
	{
		if(PreviousBtn != null)
		{
			PreviousBtn.Show(false);
		}
		
		if(NextBtn != null)
		{
			NextBtn.Show(false);
		}
		
		if(DecompseBtn != null)
		{
			DecompseBtn.Show(false);
		}

		if(PutOnBtn != null)
		{
			PutOnBtn.Show(false);
		}
		
		if(SwitchBtn != null)
		{
			SwitchBtn.Show(true);
		}
        
        if(AuctionBtn != null)
        {
            AuctionBtn.Show(false);
        }
	}

	public void ShowAll()
	{
		if(PreviousBtn != null)
		{
			PreviousBtn.Show(true);
		}
		
		if(NextBtn != null)
		{
			NextBtn.Show(true);
		}
		
		if(DecompseBtn != null)
		{
			DecompseBtn.Show(true);
		}
		
		if(PutOnBtn != null)
		{
			PutOnBtn.Show(true);
		}
		
		if(SwitchBtn != null)
		{
			SwitchBtn.Show(true);
		}
        
        if(AuctionBtn != null)
        {
            AuctionBtn.Show(true);
        }
	}

    public void ShowAllButAuction()
    {
        if(PreviousBtn != null)
        {
            PreviousBtn.Show(true);
        }
        
        if(NextBtn != null)
        {
            NextBtn.Show(true);
        }
        
        if(DecompseBtn != null)
        {
            DecompseBtn.Show(true);
        }
        
        if(PutOnBtn != null)
        {
            PutOnBtn.Show(true);
        }
        
        if(SwitchBtn != null)
        {
            SwitchBtn.Show(true);
        }
        
        if(AuctionBtn != null)
        {
            AuctionBtn.Show(false);
        }
    }

	public void ShowPutOnAndDecompse()
	{
		if(PreviousBtn != null)
		{
			PreviousBtn.Show(false);
		}
		
		if(NextBtn != null)
		{
			NextBtn.Show(false);
		}
		
		if(DecompseBtn != null)
		{
			DecompseBtn.Show(true);
		}
		
		if(PutOnBtn != null)
		{
			PutOnBtn.Show(true);
		}
        
        if(AuctionBtn != null)
        {
            AuctionBtn.Show(false);
        }

		if(SwitchBtn != null)
		{
			SwitchBtn.Show(true);
		}
	}

	/// <summary>
	/// Proceeds only when the link-operation manager allows the Decompose link.
	/// </summary>
	void DecompseBtnOnClick()
	{
		if(UEGlobal.GetLinkOperateMan() != null && 
		   UEGlobal.GetLinkOperateMan().LinkOperate(UELinkOperateMan.LinkID.Decompose))
		{
			// The hover is fetched before it is closed so that its CurEquip can still be handed to
			// the forge dialog.
			DlgEquipHover hover = UEGlobal.GetUIMan().GetDialog<DlgEquipHover>();

			UEGlobal.GetUIMan().CloseDialog<DlgEquipHover>();
			DlgEquipForge forge = UEGlobal.GetUIMan().GetDialog<DlgEquipForge>();
			if(forge != null)
			{
				forge.ShowDecompose(hover.CurEquip);
			}
		}
	}

	/// <summary>
	/// Put-on is allowed only when the compare dialog holds an item, the pack slot is set (0 or
	/// more), and that item is equipment whose CanEquipPutOnBase check passes.
	/// </summary>
	bool CanPutOn()
	{
		DlgEquipHoverCompare hoverCompare = ParentPanel.GetDialog<DlgEquipHoverCompare>();
		if(hoverCompare != null && hoverCompare.CurItem != null)
		{
			if(mEquipPackSlot >= 0 && hoverCompare.CurItem.IsEquipment())
			{		
				UEIvtrEquip equip = hoverCompare.CurItem as UEIvtrEquip;
				if(equip != null)
				{
					return equip.CanEquipPutOnBase();
				}
			}
		}

		return false;
	}

	void PutOnBtnOnClick()
	{
		DlgEquipHoverCompare hover = ParentPanel.GetDialog<DlgEquipHoverCompare>();
		if(hover != null && hover.CurItem != null)
		{
			if(mEquipPackSlot >= 0)
			{
				// The hover closes only when Use reports success; on failure it stays open.
				if(hover.CurItem.Use(IVTR_TYPE.IVTR_EQUIP_PACK, mEquipPackSlot, mEquipmentSlot))
				{
					UEGlobal.GetUIMan().CloseDialog<DlgEquipHover>();
				}
			}
			else
			{
				// A negative slot means SetEquipPackSlot was never called with a real slot, so the
				// attempt is only logged.
				BelraVex.UELogMan.LogError("mEquipPackSlot == "+mEquipPackSlot, BelraVex.LoggerFile.LF_DEFAULT);
			}
		}
	}

	/// <summary>
	/// Flips both the compare dialog and the item-link dialog, whichever of them exist on the
	/// parent panel.
	/// </summary>
	void SwitchBtnOnClick()
	{
		DlgEquipHoverCompare compare = ParentPanel.GetDialog<DlgEquipHoverCompare>();
		if(compare != null)
		{
			compare.ToggleShow();
		}

		DlgItemHoverLink itemLink = ParentPanel.GetDialog<DlgItemHoverLink>();
		if(itemLink != null)
		{
			itemLink.ToggleShow();
		}
	}

    /// <summary>
    /// Opens the auction main dialog and immediately switches it to the tab view.
    /// </summary>
    void AuctionBtnOnClick()
    {
        DlgAuctionMain auction = UEGlobal.GetUIMan().OpenDialog<DlgAuctionMain>(false);
        if(auction != null)
        {
            auction.SelectTabView(true);
        }
    }
}
