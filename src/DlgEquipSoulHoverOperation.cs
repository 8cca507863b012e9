/*
 * Runs the action buttons beside an equip-soul hover: stepping to neighbouring pack items,
 * selling, opening the auction, binding and preview. Init stores the item and its pack slot and
 * decides which of sell, auction and bind show. It then enables previous and next only where a
 * neighbour exists. Stepping reads the inventory dialog's current pack and either refreshes the
 * soul hover in place or swaps it for the general item hover. Sell and bind open a message box
 * whose callback gets the needed ids as boxed info values and sends the server command.
 */
using UnityEngine;

public class DlgEquipSoulHoverOperation : DlgChild {
	// ui menu
	public DlgButton PreviousBtn;
	public DlgButton NextBtn;
	public DlgButton SellBtn;
	public DlgButton AuctionBtn;
	public DlgButton BindButton;
	public DlgButton PreiviewBtn;

	/// <summary>
	/// Pack slot of the shown item; -1 blocks stepping and binding. ChooseNearItem moves it to the
	/// neighbour's slot.
	/// </summary>
	int mPackIndex = -1;
	/// <summary>
	/// Set by Init; both sell handlers dereference it, so Init must run before any button is
	/// clicked.
	/// </summary>
	UEIvtrItem mItem = null;

	public override void OnInit() {
		base.OnInit();
		
		if (PreviousBtn != null) {
			PreviousBtn.SetOnClickCallback(PreviousBtnOnClick);
		}
		if (NextBtn != null) {
			NextBtn.SetOnClickCallback(NextBtnOnClick);
		}

		if (SellBtn != null) {
			SellBtn.SetOnClickCallback(SellBtnOnClick);
		}

		if (AuctionBtn != null) {
			AuctionBtn.SetOnClickCallback(AuctionBtnOnClick);
		}

		if (BindButton != null) {
			BindButton.SetOnClickCallback(BindButtonOnClick);
		}
		if (PreiviewBtn != null) {
			PreiviewBtn.SetOnClickCallback (PreviewBtnOnClick);
		}
	}

	/// <summary>
	/// Sell, auction and bind visibility follow the item's own rules. UpdateBtn runs last so
	/// previous and next are enabled against the new mPackIndex.
	/// </summary>
	public void Init(UEIvtrItem ivtrItem, int packIndex = -1) {
		mPackIndex = packIndex;
		mItem = ivtrItem;
		if(SellBtn!=null){
			SellBtn.Show(ivtrItem.CanBeSold());
		}
		if(AuctionBtn!=null){
			AuctionBtn.Show(ivtrItem.CanBeAuctioned() && (!UEGlobal.IsLimited(30)));
		}
		if(BindButton!=null){
			BindButton.Show(!ivtrItem.IsBind());
				}
		// update
		UpdateBtn();
	}

	void PreviousBtnOnClick() {
		ChooseNearItem(false);
	}

	void NextBtnOnClick() {
		ChooseNearItem(true);
	}

	/// <summary>
	/// Asks the current pack for the item beside mPackIndex. A soul neighbour is shown by the open
	/// soul hover via UpdateItem. Any other item closes that hover and opens the general one for
	/// the new slot, so the soul hover survives only soul-to-soul steps.
	/// </summary>
	void ChooseNearItem(bool isNext) {
		DlgEquipSoulHover soulHover = UEGlobal.GetUIMan().GetDialog<DlgEquipSoulHover>();
		if (soulHover != null) {
			DlgInventory inventory = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
			if (inventory != null) {
				UEInventory pack = UEGlobal.GetHostPack(inventory.CurPackType);
				if (pack != null && mPackIndex >= 0) {
					int slot;
					UEIvtrItem nearItem = pack.GetNearItemBySlot(mPackIndex, isNext, out slot);
					// The returned slot is stored before the null check, so mPackIndex takes it
					// whether or not an item was found.
					mPackIndex = slot;
					if (nearItem != null) {
						if (nearItem.IsEquipment()) {
							UEGlobal.GetUIMan().CloseDialog<DlgEquipSoulHover>();
							UIUtility.ShowIvtrItemHover(nearItem, DlgEquipHover.From.EquipPack, EQUIPMENT_SLOT.INVALID, slot);
						} else if (nearItem.ClassID == IVTR_ITEMCLASS.ICID_EQUIPSOUL) {
							soulHover.UpdateItem(nearItem as UEIvtrEquipSoul, slot);
						} else {
							UEGlobal.GetUIMan().CloseDialog<DlgEquipSoulHover>();
							UIUtility.ShowIvtrItemHover(nearItem, DlgEquipHover.From.EquipPack, EQUIPMENT_SLOT.INVALID, slot);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Same lookup as ChooseNearItem but read-only: returns the neighbour without touching
	/// mPackIndex or any dialog. Returns null when the soul hover, inventory or pack is missing.
	/// </summary>
	UEIvtrItem GetNearItem(bool isNext) {
		DlgEquipSoulHover soulHover = UEGlobal.GetUIMan().GetDialog<DlgEquipSoulHover>();
		if (soulHover != null) {
			DlgInventory inventory = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
			if (inventory != null) {
				UEInventory pack = UEGlobal.GetHostPack(inventory.CurPackType);
				if (pack != null) {
					int slot;
					return pack.GetNearItemBySlot(mPackIndex, isNext, out slot);
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Only buttons already shown are changed. A direction is disabled when GetNearItem returns
	/// null for it.
	/// </summary>
	void UpdateBtn() {
		if (PreviousBtn != null && PreviousBtn.IsShow()) {
			PreviousBtn.SetEnable(GetNearItem(false) == null ? false : true);
		}
		if (NextBtn != null && NextBtn.IsShow()) {
			NextBtn.SetEnable(GetNearItem(true) == null ? false : true);
		}
	}

	/// <summary>
	/// Fixed preset: hides previous, next and sell and shows auction and bind, ignoring the rules
	/// Init applied.
	/// </summary>
	public void ShowBtn()
	{
		if (PreviousBtn != null) {
			PreviousBtn.Show(false);
		}
		if (NextBtn != null) {
			NextBtn.Show(false);
		}
		if (SellBtn != null) {
			SellBtn.Show(false);
		}
		if (AuctionBtn != null) {
			AuctionBtn.Show(true);
		}
		if (BindButton != null) 
		{
			BindButton.Show(true);		
		}
	}


	/// <summary>
	/// Shows every button without checking the item, overriding what Init chose.
	/// </summary>
	public void ShowAll(){
		if (PreviousBtn != null) {
			PreviousBtn.Show(true);
		}
		if (NextBtn != null) {
			NextBtn.Show(true);
		}
		if (SellBtn != null) {
			SellBtn.Show(true);
		}
		if (AuctionBtn != null) {
			AuctionBtn.Show(true);
		}
		if (BindButton != null) 
		{
			BindButton.Show(true);		
		}
	}
	
	/// <summary>
	/// FindItem reports which pack holds an item with mItem's template id. That pack's count at
	/// mPackIndex multiplies SellPrice in the prompt: price 50 and count 3 shows 150. The id and
	/// slot travel with the box as info1 and info2.
	/// </summary>
	void SellBtnOnClick() {
		if (UEGlobal.GetHostPackSet() != null) {
			IVTR_TYPE type;
			int index;
			UEGlobal.GetHostPackSet().FindItem(mItem.Tid, out type, out index);
			if (UEGlobal.GetHostPack(type) != null) {
				int slot = UEGlobal.GetHostPack(type).GetItemNumBySlot(mPackIndex);
				UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL,
				                     string.Format(UEGlobal.GetString("ITEM_HOVER_SELL"), mItem.SellPrice * slot, mItem.Name, (int)slot),
				                     string.Empty,
				                     OnConfirmSell, mItem.Tid, mPackIndex);
			}
		}
	}

	/// <summary>
	/// On OK, sends the sell command with the slot from info2, the id from info1 and the slot's
	/// current count. Equipment always sells from the equip pack. Other items use whichever of the
	/// minion, normal or equip packs FindItem reports; any other pack sends nothing. Both hover
	/// dialogs close on OK.
	/// </summary>
	void OnConfirmSell(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null) {
		if (btn == DlgMsgBox.MB_BUTTON.OK) {
			if (mItem.IsEquipment()) {
				UEC2SCmd.CmdItemToMoney(IVTR_TYPE.IVTR_EQUIP_PACK, (int)info2, (uint)info1, UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK).GetItemNumBySlot((int)info2));
			} else {
				IVTR_TYPE type;
				int index;
				UEGlobal.GetHostPackSet().FindItem((uint)info1, out type, out index);
				if(type == IVTR_TYPE.IVTR_MINION_PACK){
					UEC2SCmd.CmdItemToMoney(IVTR_TYPE.IVTR_MINION_PACK, (int)info2, (uint)info1, UEGlobal.GetHostPack(IVTR_TYPE.IVTR_MINION_PACK).GetItemNumBySlot((int)info2));
				}else if(type == IVTR_TYPE.IVTR_NORMAL_PACK) {
					UEC2SCmd.CmdItemToMoney(IVTR_TYPE.IVTR_NORMAL_PACK, (int)info2, (uint)info1, UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetItemNumBySlot((int)info2));
				} else if (type == IVTR_TYPE.IVTR_EQUIP_PACK) {
					UEC2SCmd.CmdItemToMoney(IVTR_TYPE.IVTR_EQUIP_PACK, (int)info2, (uint)info1, UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK).GetItemNumBySlot((int)info2));
				}
			}

			UEGlobal.GetUIMan().CloseDialog<DlgItemHover>();
			UEGlobal.GetUIMan().CloseDialog<DlgEquipHover>();
		}
	}
	
	/// <summary>
	/// Opens the auction dialog on the tab SelectTabView(true) picks; the item itself is not passed
	/// along.
	/// </summary>
	void AuctionBtnOnClick() 
	{
		DlgAuctionMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgAuctionMain>(false);
		if (dlg != null) {
			dlg.SelectTabView(true);
		}
	}
	/// <summary>
	/// Needs a valid slot and an open inventory. Pack type and slot are boxed as byte and ushort,
	/// and CallbackBuy unboxes them with exactly those types.
	/// </summary>
	void BindButtonOnClick() {
		if (mPackIndex >= 0){
			DlgInventory inventory = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
			if (inventory != null) {
				UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO,
				                     string.Format(UEGlobal.GetString("BIND_CHECK")),
				                     string.Empty,
				                     CallbackBuy, (byte)inventory.CurPackType, (ushort)mPackIndex);
			}
		}
	}
	
	/// <summary>
	/// The casts must match the boxing in BindButtonOnClick, or unboxing throws. Sends the bind
	/// command only on OK with both values present.
	/// </summary>
	protected void CallbackBuy(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null) {
		if(btn == DlgMsgBox.MB_BUTTON.OK && info1 != null && info2 != null){
			byte packtype = (byte)info1;
			ushort index = (ushort)info2;
			if(index >= 0){
				UEC2SCmd.BindItem(packtype, index);
			}
		}
	}

	/// <summary>
	/// Does nothing when no soul hover is open.
	/// </summary>
	void PreviewBtnOnClick(){
		DlgEquipSoulHover dlgEquipSoulhover = UEGlobal.GetUIMan().GetDialog<DlgEquipSoulHover>();
		if (dlgEquipSoulhover) {
			dlgEquipSoulhover.ShowPreview ();
		}

	}
}
