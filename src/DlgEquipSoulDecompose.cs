/*
 * Lets the player pick equip souls from the equipment pack, shows the combined items they would
 * decompose into, and sends the chosen pack slots to the server. A star or type checkbox picks one
 * of two filter grids. Clicking a filter cell checks or unchecks the matching souls in SoulView,
 * while clicking a soul toggles only that soul. mPackSoulLst holds each soul with its slot and
 * check state, and mFilterInfo mirrors the active filter grid's cells. DecomposeResult sums the
 * yield of every checked soul, and RefreshResultView copies it into mDeResLst for display. A 300
 * ms tick keeps the scroll arrows in step with the visible filter cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgEquipSoulDecompose : DlgPanel 
{
	public class EquipSoulInfo
	{
		public int Solt;
		public UEIvtrEquipSoul EquipSoul;
		public bool IsChecked;
		public IVTR_TYPE IvtrType;
	}
	
	public enum filter_type
	{
		star,
		type,
	}

	public class DecmoposeResultItem
	{
		public uint ItemId;
		public int Count;
	}

	public DlgCheckBox StarCheckBox;
	public DlgCheckBox TypeCheckBox;
	public DlgScrollView StarView;
	public DlgScrollView TypeView;
	public DlgScrollView SoulView;
	public DlgScrollView ResultView;
	public DlgButton DecomposeBtn;
	public GameObject FirstNode;
	public GameObject EndNode;

	private filter_type mFilterType;
	private List<EquipSoulInfo> mPackSoulLst = new List<EquipSoulInfo>();
	/// <summary>
	/// One flag per cell of the active filter grid, where index 0 is the "all" cell; FilterChange
	/// refills it whenever the mode changes.
	/// </summary>
	private List<bool> mFilterInfo = new List<bool>();

	/// <summary>
	/// Maps item id to total count over the checked souls; ChangeResultItem adjusts it one soul at
	/// a time and RefreshResult rebuilds it from scratch.
	/// </summary>
	private Dictionary<uint, int> DecomposeResult = new Dictionary<uint, int>();
	private List<DecmoposeResultItem> mDeResLst = new List<DecmoposeResultItem>();
	private UECounter mtickCounter;

	public override void OnPostInit()
	{
		base.OnPostInit();

		if(DecomposeBtn != null)
		{
			DecomposeBtn.SetOnClickCallback(DecomposeOnClick);
		}

		if(StarCheckBox != null)
		{
			StarCheckBox.SetOnCheckCallback(StarCheckCallBack);
		}
		
		if(TypeCheckBox != null)
		{
			TypeCheckBox.SetOnCheckCallback(TypeCheckCallBack);
		}

		if(StarView != null)
		{
			// One cell per star level plus cell 0 as an "all" cell, so a configured maximum of 5
			// gives 6 cells.
			StarView.Init((int)UEDataUtil.GetSpecialIDConfig().equip_soul_open_max_star + 1, StarCellCreate, StarCellSelect);
			StarView.UpdateView();
		}

		if(TypeView != null)
		{
			// Cell 0 is the "all" cell and cells 1 to 9 each stand for one inlay part.
			TypeView.Init(10, TypeCellCreate, TypeCellSelect);
			TypeView.UpdateView();
		}

		RefreshPackEquipSoul();

		if(StarCheckBox != null)
		{
			// Ticks the star checkbox so the panel opens with star filtering.
			StarCheckBox.SetChecked(true, true);
		}

		mtickCounter = new UECounter();
		// RefreshArrow runs once per 300 ms of accumulated frame time, counted in Tick.
		mtickCounter.period = 300;
		RefreshArrow();
	}

	void RefreshPackEquipSoul()
	{
		// Entries are rebuilt as new objects with IsChecked false, so every refresh drops the
		// current soul selection.
		mPackSoulLst.Clear();
		UEInventory eqPack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
		for(int i = 0; i < eqPack.GetSize(); i++)
		{
			UEIvtrItem eqItem = eqPack.GetItem(i, false);
			if(null != eqItem && eqItem.ClassID == IVTR_ITEMCLASS.ICID_EQUIPSOUL)
			{
				EquipSoulInfo info = new EquipSoulInfo();
				// Pack slot index; DecomposeOnClick sends it to the server together with the Tid.
				info.Solt = i;
				info.EquipSoul = eqItem as UEIvtrEquipSoul;
				info.IsChecked = false;
				info.IvtrType = IVTR_TYPE.IVTR_EQUIP_PACK;
				mPackSoulLst.Add(info);
			}
		}
		// The order depends on mFilterType, so a mode change has to call this again to re-sort.
		mPackSoulLst.Sort(SoulSort);

		if(SoulView != null)
		{
			// Re-inits with the new count so that grid cell indices line up with mPackSoulLst.
			SoulView.Init(mPackSoulLst.Count, SoulCellCreate, SoulCellSelect);
			SoulView.SetOnLongPressCallback(SoulCellLongPress);
			SoulView.UpdateView();
		}
	}
	
    /// <summary>
    /// In star mode souls sort by star and then by inlay part, both ascending, and type mode swaps
    /// those two keys. Ties fall to score, reinforce level and Tid, each descending. For example,
    /// two 3-star souls on the same part that score 500 and 400 list the 500 one first. A pair
    /// where either EquipSoul is null compares as equal.
    /// </summary>
    int SoulSort(EquipSoulInfo soulA, EquipSoulInfo soulB)
    {
		if(soulA.EquipSoul == null || soulB.EquipSoul == null)
		{
			return 0;
		}
		
		if(mFilterType == filter_type.star)
		{
			if(soulA.EquipSoul.Star > soulB.EquipSoul.Star)
			{
                return 1;
			}
			if(soulA.EquipSoul.Star < soulB.EquipSoul.Star)
			{
                return -1;
			}
			
			if(soulA.EquipSoul.GetInlayPartIndex() > soulB.EquipSoul.GetInlayPartIndex())
			{
				return 1;
			}
			if(soulA.EquipSoul.GetInlayPartIndex() < soulB.EquipSoul.GetInlayPartIndex())
			{
				return -1;
			}
		}
		else
		{
			if(soulA.EquipSoul.GetInlayPartIndex() > soulB.EquipSoul.GetInlayPartIndex())
			{
				return 1;
			}
			if(soulA.EquipSoul.GetInlayPartIndex() < soulB.EquipSoul.GetInlayPartIndex())
			{
				return -1;
			}
			
			if(soulA.EquipSoul.Star > soulB.EquipSoul.Star)
			{
                return 1;
			}
			if(soulA.EquipSoul.Star < soulB.EquipSoul.Star)
			{
                return -1;
			}			
		}
		
		// 评分
		if(soulA.EquipSoul.GetScore() > soulB.EquipSoul.GetScore())
		{
			return -1;
		}
		if(soulA.EquipSoul.GetScore() < soulB.EquipSoul.GetScore())
		{
			return 1;
		}
		
		// 精炼等级
		if(soulA.EquipSoul.GetReinforceLv() > soulB.EquipSoul.GetReinforceLv())
		{
			return -1;
		}
		if(soulA.EquipSoul.GetReinforceLv() < soulB.EquipSoul.GetReinforceLv())
		{
			return 1;
		}
		
        if (soulA.EquipSoul.Tid > soulB.EquipSoul.Tid)
        {
            return -1;
        }

        if (soulA.EquipSoul.Tid < soulB.EquipSoul.Tid)
        {
            return 1;
        }
        return 0;
    }
	
	void SoulCellCreate(DlgGridCell cell, int index)
	{
		DlgEquipSoulItem soulItem = cell.GetCellComponent<DlgEquipSoulItem>(0);
		if(soulItem != null)
		{
			soulItem.SetItem(mPackSoulLst[index].EquipSoul);
		}
		
		DlgCheckBox check = cell.GetCellComponent<DlgCheckBox>(1);
		if(check != null)
		{
			// Cells are reused, so a created cell shows the soul's stored IsChecked state.
			check.SetChecked(mPackSoulLst[index].IsChecked, false);
		}
	}
	
	void SoulCellSelect(DlgGridCell cell, int index)
	{
		// Flips the cell's checkbox and copies the new state into the soul. ChangeResultItem then
		// adds or subtracts only that soul's yield rather than rebuilding the whole result.
		DlgCheckBox check = cell.GetCellComponent<DlgCheckBox>(1);
		if(check != null)
		{
			check.SetChecked(!check.IsChecked(), false);
			
			bool isCheck =  check.IsChecked();
			if(index < mPackSoulLst.Count)
			{
				EquipSoulInfo soulInfo = mPackSoulLst[index];
				if(soulInfo != null)
				{
					soulInfo.IsChecked = isCheck;
				}

				ChangeResultItem(soulInfo);
				RefreshResultView();
			}
		}
	}

	void SoulCellLongPress(DlgGridCell cell, int index)
	{
		if(null != mPackSoulLst && index < mPackSoulLst.Count)
		{
			EquipSoulInfo info = mPackSoulLst[index];
			UIUtility.ShowIvtrItemHover(info.EquipSoul, DlgEquipHover.From.Other, EQUIPMENT_SLOT.INVALID);
		}
	}

	/// <summary>
	/// Keeps the two mode checkboxes opposite and shows only the grid for the chosen mode. The soul
	/// list is re-read so it re-sorts for the new mode, which also unchecks every soul, and
	/// FilterChange then clears the filter flags.
	/// </summary>
	void StarCheckCallBack (bool check)
	{
		if(TypeCheckBox != null)
		{
			TypeCheckBox.SetChecked(!check, false);
		}

		if(TypeView != null)
		{
			TypeView.Show(!check);
		}
		if(StarView != null)
		{
			StarView.Show(check);
		}
		if(check)
		{
			mFilterType = filter_type.star;
		}
		else
		{
			mFilterType = filter_type.type;
		}

		RefreshPackEquipSoul();
		FilterChange();
	}

	void TypeCheckCallBack (bool check)
	{
		if(StarCheckBox != null)
		{
			StarCheckBox.SetChecked(!check, false);
		}

		if(StarView != null)
		{
			StarView.Show(!check);
		}
		if(TypeView != null)
		{
			TypeView.Show(check);
		}
		if(check)
		{
			mFilterType = filter_type.type;
		}
		else
		{
			mFilterType = filter_type.star;
		}
		
		RefreshPackEquipSoul();
		FilterChange();
	}

	void FilterChange()
	{
		// Resets each filter cell of the active grid to unchecked and refills mFilterInfo with one
		// false per cell found. RefreshSoulCheck(0) then reads flag 0 as false, unchecks all souls
		// and empties the result.
		if(mFilterType == filter_type.star)
		{
			if (StarView != null)
			{
				int count = StarView.GetCellCount();
				mFilterInfo.Clear();
				for(int i = 0; i < count; i++)
				{
					DlgGridCell cell = StarView.GetCell(i);
					if(cell != null)
					{
						DlgCheckBox check = cell.GetCellComponent<DlgCheckBox>(0);
					
						if(check != null)
						{
							check.SetChecked(false, false);
						}
						mFilterInfo.Add(false);
					}	
				}
			}
		}
		else if(mFilterType == filter_type.type)
		{
			if(TypeView != null)
			{
				int count = TypeView.GetCellCount();
				mFilterInfo.Clear();
				for(int i = 0; i < count; i++)
				{
					DlgGridCell cell = TypeView.GetCell(i);
					if(cell != null)
					{
						DlgCheckBox check = cell.GetCellComponent<DlgCheckBox>(0);
					
						if(check != null)
						{
							check.SetChecked(false, false);
						}
						mFilterInfo.Add(false);
					}	
				}
			}
		}
		RefreshSoulCheck(0);
	}

	private void StarCellCreate(DlgGridCell cell, int index)
	{
		// 处理标题和星级
		UILabel title = cell.GetCellComponent<UILabel>(1);
		UISprite star = cell.GetCellComponent<UISprite>(2);
		// Cell 0 is the "all" cell and shows only the star sprite; cell n shows its star number in
		// the title, so index 3 formats the string with 3.
		if(index == 0)
		{
			if (title != null)
			{
				title.gameObject.SetActive(false);
			}
			if (star != null)
			{
				star.gameObject.SetActive(true);
			}
		}
		else
		{
			if (title != null)
			{
				title.gameObject.SetActive(true);
				title.text = string.Format(UEGlobal.GetString("EQUIP_SOUL_PROP_STAR"), index);
			}
			if (star != null)
			{
				star.gameObject.SetActive(false);
			}
		}
	}

	private void StarCellSelect(DlgGridCell cell, int index)
	{
		// Toggles the clicked flag. Clicking "all" copies its new state to every star cell, and
		// unchecking a single star also unchecks "all". Checking each star one by one still leaves
		// "all" unchecked.
		bool ischeck = false;
		if(index < mFilterInfo.Count)
		{
			ischeck = !mFilterInfo[index];
		}

		SetCellCheck(index, ischeck, filter_type.star);

		if(index == 0)
		{
			for(int i = 1; i < mFilterInfo.Count; i++)
			{
				SetCellCheck(i, mFilterInfo[0], filter_type.star);
			}
		}
		else 
		{
			if(!ischeck)
			{
				SetCellCheck(0, false, filter_type.star);
			}
		}
		// Applies only the clicked cell's flag to the souls; index 0 covers every soul.
		RefreshSoulCheck(index);
	}

	private void TypeCellCreate(DlgGridCell cell, int index)
	{
		UISprite typeImage = cell.GetCellComponent<UISprite>(1);
		if(index == 0)
		{
			UEUITools.SetSpriteName(typeImage, "Equip_Soul_All");
		}
		else
		{
			// Cell n maps to inlay mask bit n-1, so cell 3 asks for the default icon of mask 4.
			int partType = index - 1;
			UEUITools.SetSpriteName(typeImage, UIUtility.GetEquipDefaultIcon(1u << partType));
		}
	}

	private void TypeCellSelect(DlgGridCell cell, int index)
	{
		// Same toggle rules as StarCellSelect, applied to the type grid.
		bool ischeck = false;
		if(index < mFilterInfo.Count)
		{
			ischeck = !mFilterInfo[index];
		}

		SetCellCheck(index, ischeck, filter_type.type);
		
		if(index == 0)
		{
			for(int i = 1; i < mFilterInfo.Count; i++)
			{
				SetCellCheck(i, mFilterInfo[0], filter_type.type);
			}
		}
		else 
		{
			if(!ischeck)
			{
				SetCellCheck(0, false, filter_type.type);
			}
		}
		RefreshSoulCheck(index);
	}

	private void SetCellCheck(int index, bool ischeck, filter_type filterType)
	{
		// Looks up the cell in the grid that matches filterType; mFilterInfo changes only when
		// that cell exists and the index is in range.
		DlgGridCell cell = null;
		if(filterType == filter_type.star)
		{
			if(StarView != null)
			{
				cell = StarView.GetCell(index);
			}	
		}
		else if(filterType == filter_type.type)
		{
			if(TypeView != null)
			{
				cell = TypeView.GetCell(index);
			}
		}

		if (cell != null)
		{	
			DlgCheckBox check = cell.GetCellComponent<DlgCheckBox>(0);
			if(check != null)
			{
				check.SetChecked(ischeck, true);
			}
			if(index < mFilterInfo.Count)
			{
				mFilterInfo[index] = ischeck;
			}
		}
	}

	void RefreshSoulCheck(int checkIndex)
	{
		// Applies one filter cell to the souls. With checkIndex 0 every soul takes flag 0.
		// Otherwise only matching souls change and the rest keep their current state.
		for(int i = 0; i < mPackSoulLst.Count; i++)
		{
			bool ischeck = false;
			if(mFilterType == filter_type.star)
			{
				if(checkIndex > 0)
				{
					int index = checkIndex;
					// In star mode, cell n matches souls with exactly n stars.
					if(mPackSoulLst[i].EquipSoul.Star != index)
					{
						continue;
					}
					ischeck = mFilterInfo[checkIndex];
				}
				else
				{
					if (mFilterInfo.Count > 0)
					{
						ischeck = mFilterInfo[0];
					}
				}
			}
			else if(mFilterType == filter_type.type)
			{
				if(checkIndex > 0)
				{
					// Cell n tests inlay bit n-1, so cell 4 gives mask 8. Index 8 or 9 uses 768,
					// which is bits 8 and 9 together, so that cell matches a soul on either part.
					int index = checkIndex - 1;
					int partType = 0;
					if(index == 8 || index == 9)
					{
						partType = 768;
					}
					else
					{
						partType = 1 << (index);
					}
					if((mPackSoulLst[i].EquipSoul.GetInlayMask() & partType) == 0)
					{
						continue;
					}
					ischeck = mFilterInfo[checkIndex];
				}
				else
				{
					if (mFilterInfo.Count > 0)
					{
						ischeck = mFilterInfo[0];
					}
				}
			}

			mPackSoulLst[i].IsChecked = ischeck;
			
			if (SoulView != null)
			{
				DlgGridCell cell = SoulView.GetCell(i);
				if (cell != null)
				{
					DlgCheckBox check = cell.GetCellComponent<DlgCheckBox>(1);
					if(check != null)
					{
						check.SetChecked(ischeck, false);
					}
				}
			}
		}
		// Rebuilds the totals from all checked souls rather than adjusting them per soul, because
		// many souls may have changed.
		RefreshResult();
	}

	// 刷新分解结果
	void RefreshResult()
	{
		// Clearing first matters: ChangeResultItem adds for checked souls, so old totals would
		// otherwise be counted twice.
		DecomposeResult.Clear();
		for(int i = 0; i < mPackSoulLst.Count; i++)
		{
			if(!mPackSoulLst[i].IsChecked)
			{
				continue;
			}
			ChangeResultItem(mPackSoulLst[i]);
		}

		RefreshResultView();
	}

	// 改变输出列表
	void ChangeResultItem(EquipSoulInfo soulInfo)
	{
		if(soulInfo == null)
		{
			return;
		}

		DATA_TYPE dataType;
		// The soul's decompose config has one row per reinforce level, and a level outside those
		// rows yields nothing.
		uint confId = soulInfo.EquipSoul.DBEssence.id_decompose_conf;
		EQUIPSOUL_DECOMPOSE_CONFIG dc = UEGlobal.GetDataMan().GetData(confId, ID_SPACE.ID_SPACE_CONFIG, out dataType)
			as EQUIPSOUL_DECOMPOSE_CONFIG;
		if(dc != null)
		{
			int reinforceLv = soulInfo.EquipSoul.GetReinforceLv();
			if(reinforceLv >= 0 && reinforceLv < dc.decomposeInfos.Length)
			{
				for(int i = 0; i < dc.decomposeInfos[reinforceLv].items.Length; i ++)
				{
					uint itemId = (uint)dc.decomposeInfos[reinforceLv].items[i].decompose_item_id;
					int count = (int)dc.decomposeInfos[reinforceLv].items[i].decompose_item_num;
					
					// Entries with item id 0 or count 0 are skipped.
					if(itemId == 0 || count == 0)
					{
						continue;
					}

					int result = 0;
					// Checked souls add their counts and unchecked ones subtract them. For
					// example, a soul yielding 3 of item 5 raises a total of 2 to 5 when checked
					// and takes it back to 2 when unchecked. A total that reaches 0 removes the
					// key, so the item no longer shows.
					if (soulInfo.IsChecked)
					{
						if(!DecomposeResult.ContainsKey(itemId))
						{
							DecomposeResult[itemId] = 0;
						}
						result = count + DecomposeResult[itemId];
						DecomposeResult[itemId] = result;
					}
					else
					{
						if(DecomposeResult.ContainsKey(itemId))
						{
							result = DecomposeResult[itemId] - count;
							if(result <= 0)
							{
								DecomposeResult.Remove(itemId);
								if(result < 0)
								{
									BelraVex.UELogMan.LogWarning("reduce equipSoulDecompose result, final < 0", BelraVex.LoggerFile.LF_DEFAULT);
								}
							}
							else
							{
								DecomposeResult[itemId] = result;
							}
						}
						else
						{
							BelraVex.UELogMan.LogWarning("reduce equipSoulDecompose result, why no result", BelraVex.LoggerFile.LF_DEFAULT);
						}
					}
				}
			}
		}
	}

	// 更新分解结果UI
	void RefreshResultView()
	{
		// mDeResLst is rebuilt from the dictionary so the result grid can read entries by
		// position.
		mDeResLst.Clear();
		foreach(var item in DecomposeResult)
		{
			DecmoposeResultItem res = new DecmoposeResultItem();
			res.ItemId = item.Key;
			res.Count = item.Value;
			mDeResLst.Add(res);
		}

		if(ResultView != null)
		{
			ResultView.Init(mDeResLst.Count, ResultCellCreate, ResultCellSelect);
			ResultView.UpdateView();
		}
	}

	void ResultCellCreate(DlgGridCell cell, int index)
	{
		DlgInventoryItem ivrtItem = cell.GetCellComponent<DlgInventoryItem>(0);
		if(ivrtItem != null)
		{
			ivrtItem.SetItem(UEDataUtil.GetIvrtInfo(mDeResLst[index].ItemId), mDeResLst[index].Count);
		}
	}

	void ResultCellSelect(DlgGridCell cell, int index)
	{
		// do nothing now
	}

	void DecomposeOnClick()
	{
		List<UEGSC2SEquipSoulDecompose.decompose_info> decInfo = new List<UEGSC2SEquipSoulDecompose.decompose_info>();
		// Only checked souls are sent, each as its pack slot cast to short plus its Tid.
		for(int i = 0; i < mPackSoulLst.Count; i++)
		{
			if(mPackSoulLst[i] != null && mPackSoulLst[i].IsChecked)
			{
				UEGSC2SEquipSoulDecompose.decompose_info temp = new UEGSC2SEquipSoulDecompose.decompose_info();
				temp.index = (short)mPackSoulLst[i].Solt;
				temp.tid = mPackSoulLst[i].EquipSoul.Tid;
				decInfo.Add(temp);
			}
		}

		// With nothing selected, an error notice is shown and no request is sent.
		if(decInfo.Count == 0)
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_SOUL_DECOMPOSE_ERR_NO"), DlgTipMan.MessageType.ERROR, false);
			return;
		}

		UEC2SCmd.EquipSoulDecompose(decInfo);
	}

	/// <summary>
	/// Public reset: unchecks every filter cell and re-reads the pack, which leaves all souls
	/// unchecked. The result then comes out empty.
	/// </summary>
	public void DecomposeRe()
	{
		for(int i = 0; i < mFilterInfo.Count; i++)
		{
			SetCellCheck(i, false, mFilterType);
		}
		RefreshPackEquipSoul();
		RefreshResult();
	}

	protected override void Tick()
	{
		base.Tick();
		if(mtickCounter != null)
		{
			// Converts frame time from seconds to whole milliseconds, so 0.016 s becomes 16.
			uint msec = (uint)(Time.deltaTime * 1000);

			if (mtickCounter.IncCounter(msec))
			{
				// Reset after firing so the next refresh waits another full period.
				mtickCounter.Reset(false);
				RefreshArrow();
			}
		}
	}

	void RefreshArrow()
	{
		// Shows FirstNode while the first filter cell is out of view and EndNode while the last
		// one is, for whichever grid is shown; the star grid is checked first.
		bool firstVisible = false;
		bool endVisible = false;
		if(StarView != null && StarView.IsShow())
		{
			DlgGridCell firstCell = StarView.GetCell(0);
			if(firstCell != null)
			{
				firstVisible = StarView.IsCellInView(firstCell);
			}
			DlgGridCell endCell = StarView.GetCell(StarView.GetCellCount() - 1);
			if(endCell != null)
			{
				endVisible = StarView.IsCellInView(endCell);
			}
		}
		else if(TypeView != null && TypeView.IsShow())
		{
			DlgGridCell firstCell = TypeView.GetCell(0);
			if(firstCell != null)
			{
				firstVisible = TypeView.IsCellInView(firstCell);
			}
			DlgGridCell endCell = TypeView.GetCell(TypeView.GetCellCount() - 1);
			if(endCell != null)
			{
				endVisible = TypeView.IsCellInView(endCell);
			}
		}

		if(FirstNode != null)
		{
			FirstNode.SetActive(!firstVisible);
		}

		if(EndNode != null)
		{
			EndNode.SetActive(!endVisible);
		}
	}
}
