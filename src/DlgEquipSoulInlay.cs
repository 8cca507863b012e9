/*
 * Drives the equip-soul inlay panel: a grid of worn equipment and, for the selected piece, its
 * inlaid soul, property and suit lists, and the pack souls that fit it. Selecting an equipment
 * cell stores its index and item. ShowSoulInfo then fills the detail area and ShowPackSouls
 * rebuilds the sorted candidate list. The slot checkbox switches to inlay mode, where tapping a
 * soul sends the inlay command instead of opening its hover. InlayRe and RemoveRe redraw the
 * affected equipment cell, and the whole detail area when that cell is the selected one.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DlgEquipSoulInlay : DlgPanel
{
	public DlgSimpleGridView EquipView;
	public DlgScrollView SoulView;
	public DlgEquipSoulItem SoulItem;

	public GameObject LockNode;
	public DlgCheckBox SlotCheckBox;
	public UISprite SoulBg;
	public UILabel NameLabel;
	public UILabel InlayLimitLabel;
	public DlgButton UnlayBtn;
	public DlgEquipSoulPropCell BaseProp;
	public DlgGridView AddonPropView;
	public DlgGridView SuitInfoView;

	public DlgButton HelpBtn;
	public GameObject ExplainNode;

	/// <summary>
	/// Pairs a candidate soul with its equip-pack slot in solt, which the inlay command sends with
	/// the equipment index.
	/// </summary>
	public class EquipSoulInfo
	{
		public UEIvtrEquipSoul EquipSoul;
		public int solt;
	}
	
	/// <summary>
	/// SoulView cell i shows entry i, so ShowPackSouls rebuilds this list and the view's count
	/// together.
	/// </summary>
	List<EquipSoulInfo> EquipSoulLst = new List<EquipSoulInfo>();

	/// <summary>
	/// Selected equipment slot; sent with the inlay and remove commands and compared in
	/// RefreshEquipCell.
	/// </summary>
	int mCurEquipIndex = 0;
	UEIvtrEquip mCurEquip = null;
	/// <summary>
	/// True while the slot checkbox is checked. Every new selection and every ShowSoulInfo resets
	/// it to false.
	/// </summary>
	bool mInlayState = false;

	/// <summary>
	/// Number of worn equipment pieces whose inlaid soul shares id_suit with the selected soul;
	/// used to grey suit tiers.
	/// </summary>
	int mEquipSuitNum = 0;

	/// <summary>
	/// Suit tiers of the selected soul, or null when no soul is inlaid; SuiteCellCreate indexes
	/// into it.
	/// </summary>
	List<SuiteInfo> mSuiteLst = null;

	/// <summary>
	/// Wires the callbacks. The explain node starts hidden and is visible only while the help
	/// button is held down.
	/// </summary>
	public override void OnPostInit()
	{
		base.OnPostInit();

		if(SlotCheckBox != null)
		{
			SlotCheckBox.SetOnCheckCallback(SlotOnCheck);
		}

		if(EquipView != null)
		{
			EquipView.Init(EquipCellCreate, EquipCellSelect);
			EquipView.UpdateView(0);
		}

		if(UnlayBtn != null)
		{
			UnlayBtn.SetOnClickCallback(UnLayBtnOnClick);
		}

		if(HelpBtn != null)
		{
			HelpBtn.SetOnPressDownCallback(HelpPressDown);
			HelpBtn.SetOnPressUpCallback(HelpPressUp);
		}
		if(ExplainNode != null)
		{
			ExplainNode.SetActive(false);
		}
	}

	void HelpPressDown()
	{
		if (ExplainNode != null) {
			ExplainNode.SetActive(true);
		}
	}

	void HelpPressUp()
	{
		if (ExplainNode != null) {
			ExplainNode.SetActive(false);
		}
	}

	/// <summary>
	/// Only redraws the markers on existing soul cells; entries past EquipSoulLst or without a soul
	/// are skipped. Uses the same CheckInlay(…, false) call as SoulCellCreate, so markers match
	/// freshly built cells.
	/// </summary>
	void SlotOnCheck(bool Checked)
	{
		mInlayState = Checked;
		if(SoulView != null)
		{
			for(int i = 0; i < SoulView.GetCellCount(); i++)
			{
				DlgEquipSoulInlayCell cell = SoulView.GetCell(i) as DlgEquipSoulInlayCell;
				if(cell != null)
				{
					if(EquipSoulLst == null || i >= EquipSoulLst.Count || EquipSoulLst[i].EquipSoul == null)
					{
						continue;
					}
					bool CanInlay = EquipSoulLst[i].EquipSoul.CheckInlay(mCurEquip, false);
					cell.SetInlayState(CanInlay, mInlayState);
				}
			}
		}
	}

	/// <summary>
	/// The cell index is the equipment slot; whatever GetItem returns, possibly null, goes to
	/// SetItem.
	/// </summary>
	void EquipCellCreate(DlgGridCell cell, int index)
	{
		UEIvtrItem item = null;
		DlgEquipWithSoulItem EquipItem = null;
		UEInventory Equipment = UEGlobal.GetHostEquipment();
		if(Equipment != null)
		{
			item = Equipment.GetItem(index);
			EquipItem = cell.GetComponent<DlgEquipWithSoulItem>();
			if(EquipItem != null)
			{
				EquipItem.SetItem(item);
			}
		}
	}


	/// <summary>
	/// mCurEquip must be set before ShowSoulInfo and ShowPackSouls, since both read it. The
	/// background sprite takes the bit mask 1 &lt;&lt; index: index 3 gives 8.
	/// </summary>
	void EquipCellSelect(DlgGridCell cell, int index)
	{
		UEInventory equipMent = UEGlobal.GetHostEquipment();
		if(equipMent == null)
		{
			return;
		}
		mCurEquipIndex = index;
		mCurEquip = equipMent.GetItem(index) as UEIvtrEquip;

		if(SoulBg != null)
		{
			string idleIcon = UIUtility.GetEquipDefaultIcon (1u << index);
			UEUITools.SetSpriteName(SoulBg, idleIcon, UEUITools.SpriteSetType.None);
		}

		// A new selection always starts in browse mode, not inlay mode.
		mInlayState = false;
		ShowSoulInfo();
		ShowPackSouls();

	}

	/// <summary>
	/// Has three states. With no equipment or an equipsoul_limit_star of 0, it shows the lock and
	/// hides the checkbox and unlay button. With a limit but no soul, it shows the checkbox
	/// unchecked. With an inlaid soul, it shows the name, item, base prop and unlay button and
	/// hides the checkbox. It then rebuilds the addon and suit grids.
	/// </summary>
	void ShowSoulInfo()
	{
		mSuiteLst = null;
		UEIvtrEquipSoul inlaySoul = mCurEquip == null ? null : mCurEquip.GetInlayEquipSoul();
		if(mCurEquip == null || mCurEquip.DBEssence == null || mCurEquip.DBEssence.equipsoul_limit_star == 0)
		{
			if(InlayLimitLabel != null)
			{
				// An empty slot leaves the label blank; equipment that takes no soul gets its own
				// message.
				if(mCurEquip != null)
				{
					InlayLimitLabel.text = UEGlobal.GetString("EQUIP_SOUL_PART_NOSOUL");
				}
				else
				{
					InlayLimitLabel.text = string.Empty;
				}
			}

			if(SlotCheckBox != null)
			{
				SlotCheckBox.Show(false);
			}
			if(LockNode != null)
			{
				LockNode.SetActive(true);
			}

			if(NameLabel != null)
			{
				NameLabel.text = UEGlobal.GetString("EQUIP_SOUL_INLAY_NO_SOUL_NAME");
			}
			if(BaseProp != null)
			{
				BaseProp.SetPropInfo(null);
			}
			if(SoulItem != null)
			{
				SoulItem.SetItem(null);
			}
			if(UnlayBtn != null)
			{
				UnlayBtn.Show(false);
			}
		}
		else
		{
			if(InlayLimitLabel != null)
			{
				InlayLimitLabel.text = string.Format(UEGlobal.GetString("EQUIP_SOUL_INLAY_STAR_LIMIT"), mCurEquip.DBEssence.equipsoul_limit_star);
			}
			if(LockNode != null)
			{
				LockNode.SetActive(false);
			}
			if(inlaySoul == null)
			{
				if(NameLabel != null)
				{
					NameLabel.text = UEGlobal.GetString("EQUIP_SOUL_INLAY_NO_SOUL_NAME");
				}
				if(SoulItem != null)
				{
					SoulItem.SetItem(null);
				}

				// The flag and the checkbox are cleared together so they stay in step.
				mInlayState = false;
				if(SlotCheckBox != null)
				{
					SlotCheckBox.Show(true);
					SlotCheckBox.SetChecked(false, false);
				}
				if(UnlayBtn != null)
				{
					UnlayBtn.Show(false);
				}
				if(BaseProp != null)
				{
					BaseProp.SetPropInfo(null);
				}
			}
			else
			{
				if(NameLabel != null)
				{
					// Level 0 shows the plain name; otherwise the level is formatted in.
					if(inlaySoul.GetReinforceLv() == 0)
					{
						NameLabel.text = inlaySoul.Name;
					}
					else
					{
						NameLabel.text = string.Format(UEGlobal.GetString("EQUIP_SOUL_INLAY_SOUL_NAME"), inlaySoul.Name, inlaySoul.GetReinforceLv());
					}
				}
				if(SoulItem != null)
				{
					SoulItem.SetItem(inlaySoul);
				}
				if(UnlayBtn != null)
				{
					UnlayBtn.Show(true);
				}
				
				mInlayState = false;
				if(SlotCheckBox != null)
				{
					SlotCheckBox.Show(false);
					SlotCheckBox.SetChecked(false, false);
				}

				if(BaseProp != null)
				{
					BaseProp.SetPropInfo(inlaySoul.BaseAddonProp);
				}
			}
		}

		// addon props
		int propcount = 4;
		// With no soul or no addons there are four blank rows; otherwise one row per addon, so two
		// addons give two rows.
		if(inlaySoul != null && inlaySoul.AddonPropLst.Count > 0)
		{
			propcount = inlaySoul.AddonPropLst.Count;
		}
		if(AddonPropView != null)
		{
			AddonPropView.Init(propcount, AddonPropCellCreate);
			AddonPropView.UpdateView();
		}		

		// suite
		if(inlaySoul != null)
		{
			mSuiteLst = inlaySoul.GetSuitProp();
			
			// calc suite equip
			mEquipSuitNum = 0;
			// Counts worn equipment whose inlaid soul has this soul's id_suit. SuiteCellCreate
			// compares the count with each tier's SoulNum.
			if(inlaySoul.DBEssence != null)
			{
				uint SuitMask = inlaySoul.DBEssence.id_suit;
				UEInventory equip = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIPMENT);
				if(equip != null)
				{
					for(int i = 0; i < equip.GetSize(); i++)
					{
						UEIvtrItem item = equip.GetItem(i);
						if(item != null && item.ClassID == IVTR_ITEMCLASS.ICID_EQUIP)
						{
							UEIvtrEquip eq = item as UEIvtrEquip;
							if(eq != null)
							{
								UEIvtrEquipSoul soul = eq.GetInlayEquipSoul();
								if(soul != null && soul.DBEssence != null && soul.DBEssence.id_suit == SuitMask)
								{
									mEquipSuitNum++;
								}
							}
						}
					}
				}

			}
		}
		// With no soul, the suit grid is built with zero cells.
		int suitcount = 0;
		if(mSuiteLst != null)
		{
			suitcount = mSuiteLst.Count;
		}
		// suite props
		if(SuitInfoView != null)
		{
			SuitInfoView.Init(suitcount, SuiteCellCreate);
			SuitInfoView.UpdateView();
		}		
	}

	/// <summary>
	/// Joins the tier's addon descriptions one per line, with no trailing break. A tier needing 3
	/// souls stays greyed while mEquipSuitNum is 2 and lights up at 3 or more.
	/// </summary>
	void SuiteCellCreate(DlgGridCell cell, int index)
	{
		SuiteInfo suite = mSuiteLst[index];
		
		StringBuilder builder = new StringBuilder();
		for(int i = 0; i < suite.addonLst.Count; i++)
		{
			builder.Append(suite.addonLst[i].GetDesc());
			if(i < suite.addonLst.Count - 1)
			{
				builder.AppendLine();
			}
		}
		string desc = string.Format(UEGlobal.GetString("EQUIP_SOUL_SUITE_PROP"), suite.SoulNum, builder.ToString());		
		UILabel label = cell.GetCellComponent<UILabel>(0);
		if(label != null)
		{
			label.text = desc;
		}
		if (mEquipSuitNum >= suite.SoulNum) {
			cell.SetGray(false);	
		}
		else{
			cell.SetGray(true);		
		}
	}
	
	/// <summary>
	/// Reads the inlaid soul again. Rows past its addon count, including the four default rows when
	/// it has none, get null.
	/// </summary>
	void AddonPropCellCreate(DlgGridCell cell, int index)
	{
		DlgEquipSoulPropCell Cell = cell.GetCellComponent<DlgEquipSoulPropCell>(0);
		if(Cell == null)
		{
			return;
		}
		UEIvtrEquipSoul inlaySoul = mCurEquip == null ? null : mCurEquip.GetInlayEquipSoul();
		if(inlaySoul == null || index >= inlaySoul.AddonPropLst.Count)
		{
			Cell.SetPropInfo(null);
		}
		else
		{
			Cell.SetPropInfo(inlaySoul.AddonPropLst[index]);
		}
	}

	
	// Soul
	void ShowPackSouls()
	{
		// With no selection it empties the list and hides the view. Otherwise it collects each
		// equip-pack soul that CheckInlayType accepts for mCurEquip, with its slot, then sorts and
		// reinitialises SoulView. If the equip pack is missing, the old list and view stay.
		if(mCurEquip == null)
		{
			EquipSoulLst.Clear();
			if(SoulView != null)
			{
				SoulView.Show(false);
			}
			return;
		}
		
		UEInventory equipPack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
		UEIvtrItem item = null;
		UEIvtrEquipSoul soul = null;

		if(equipPack != null)
		{
			EquipSoulLst.Clear();
			for(int i = 0; i < equipPack.GetSize(); i++)
			{
				item = equipPack.GetItem(i);
				if(item != null)
				{
					if(item.ClassID == IVTR_ITEMCLASS.ICID_EQUIPSOUL)
					{
						soul = item as UEIvtrEquipSoul;
						if(soul.CheckInlayType(mCurEquip))
						{
							EquipSoulInfo info = new EquipSoulInfo();
							info.EquipSoul = soul;
							info.solt = i;
							EquipSoulLst.Add(info);
						}
					}
				}
			}
			// Best candidates come first so the list opens on them.
			EquipSoulLst.Sort(new System.Comparison<EquipSoulInfo>(SoulSort));

			if(SoulView != null)
			{
				SoulView.Show(true);
				SoulView.Init(EquipSoulLst.Count, SoulCellCreate, SoulCellSelect);
				SoulView.UpdateView();
			}
		}
	}

	/// <summary>
	/// Descending by star, then score, then reinforce level, then template id. Two 5-star souls
	/// with equal score put the higher reinforce level first. A null soul compares equal to
	/// anything.
	/// </summary>
	int SoulSort(EquipSoulInfo soulA, EquipSoulInfo soulB)
	{
		if(soulA.EquipSoul == null || soulB.EquipSoul == null)
		{
			return 0;
		}

		if(soulA.EquipSoul.Star > soulB.EquipSoul.Star)
		{      
			return -1;
		}
		else if(soulA.EquipSoul.Star < soulB.EquipSoul.Star)
		{
			return 1;
		}
		else
		{
			if(soulA.EquipSoul.GetScore() > soulB.EquipSoul.GetScore())
			{      
				return -1;
			}
			else if(soulA.EquipSoul.GetScore() < soulB.EquipSoul.GetScore())
			{
				return 1;
			}
			else
			{
				if(soulA.EquipSoul.GetReinforceLv() > soulB.EquipSoul.GetReinforceLv())
					{      
						return -1;
					}
					else if(soulA.EquipSoul.GetReinforceLv() < soulB.EquipSoul.GetReinforceLv())
					{
						return 1;
					}
					else
					{
						if(soulA.EquipSoul.Tid > soulB.EquipSoul.Tid)
						{      
							return -1;
						}
						else if(soulA.EquipSoul.Tid < soulB.EquipSoul.Tid)
						{
							return 1;
						}
						else
						{
							return 0;
						}
					}
			}
		}
	}

	void SoulCellCreate(DlgGridCell cell, int index)
	{
		DlgEquipSoulInlayCell Cell = cell as DlgEquipSoulInlayCell;
		if(Cell != null)
		{
			Cell.SetItem(EquipSoulLst[index].EquipSoul);
			bool CanInlay = EquipSoulLst[index].EquipSoul.CheckInlay(mCurEquip, false);
			Cell.SetInlayState(CanInlay, mInlayState);
		}
	}
	
	/// <summary>
	/// In inlay mode, CheckInlay(…, true) must pass before the command sends the equipment index,
	/// pack slot and soul id; InlayRe then redraws. Otherwise it clears the soul's new tag,
	/// refreshes the cell's flag and opens its hover.
	/// </summary>
	void SoulCellSelect(DlgGridCell cell, int index)
	{
		if(EquipSoulLst[index] == null || EquipSoulLst[index].EquipSoul == null)
		{
			return;
		}
		if(mInlayState)
		{
			if(!EquipSoulLst[index].EquipSoul.CheckInlay(mCurEquip, true))
			{
				return;
			}
			//inlay
			UEC2SCmd.EquipSoulInlay(mCurEquipIndex, EquipSoulLst[index].solt, EquipSoulLst[index].EquipSoul.Tid);
		}
		else
		{
			EquipSoulLst[index].EquipSoul.ShowNewTag = false;
			DlgEquipSoulInlayCell eCell = cell as DlgEquipSoulInlayCell;
			if(cell != null)
			{
				eCell.RefreshNewTag();
			}
			UIUtility.ShowIvtrItemHover(EquipSoulLst[index].EquipSoul, DlgEquipHover.From.Other,EQUIPMENT_SLOT.INVALID, -1);
		}
	}

	/// <summary>
	/// Sends the equipment index and the soul's id; RemoveRe redraws after the reply.
	/// </summary>
	void UnLayBtnOnClick()
	{
		if(mCurEquip == null)
		{
			return;
		}
		UEIvtrEquipSoul inlaySoul = mCurEquip.GetInlayEquipSoul();
		if(inlaySoul == null)
		{
			return;
		}
		UEC2SCmd.EquipSoulRemove(mCurEquipIndex, inlaySoul.Tid);
	}

	/// <summary>
	/// Redraws one equipment cell. The detail area is rebuilt only when that cell is the selected
	/// one, so a reply for another slot leaves the current view alone.
	/// </summary>
	void RefreshEquipCell(int equipIndex)
	{
		UEIvtrItem item = null;
		DlgEquipWithSoulItem EquipItem = null;
		UEInventory Equipment = UEGlobal.GetHostEquipment();
		if(Equipment != null)
		{
			item = Equipment.GetItem(equipIndex);
			if(EquipView != null)
			{
				DlgGridCell cell = EquipView.GetCell(equipIndex);
				if(cell != null)
				{
					EquipItem = cell.GetComponent<DlgEquipWithSoulItem>();
				}
			}
			if(EquipItem != null)
			{
				EquipItem.SetItem(item);
			}
		}
		if(equipIndex == mCurEquipIndex)
		{
			ShowSoulInfo();
			ShowPackSouls();
		}
	}

	public void InlayRe(int equipIndex)
	{
		RefreshEquipCell(equipIndex);
	}

	public void RemoveRe(int equipIndex)
	{
		RefreshEquipCell(equipIndex);
	}

	/// <summary>
	/// Indexes outside the grid's cell count are ignored, so callers may pass any value.
	/// </summary>
	public void SelectEquip(int index)
	{
		if(EquipView != null)
		{
			if(index < 0 || index >= EquipView.GetCellCount()) 
			{
				return;
			}
			EquipView.SelectCell(index);
		}
	}
}
