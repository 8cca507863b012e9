/*
 * Shared base for equip soul panels that builds the star and type filter grids plus a soul grid,
 * and turns filter-cell clicks into soul selections. Subclasses fill mPackSoulLst in
 * GetPackEquipSoul, which OnPostInit calls before sizing SoulView. They react to selection changes
 * in RefreshResult, which RefreshSoulCheck calls after updating every soul. Filter flags live in
 * mFilterInfo, and mFilterType picks the active grid.
 */
using UnityEngine;
using System.Collections.Generic;
using UEngine;

public class DlgEquipSoulFilterBase : DlgPanel 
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

	public DlgCheckBox StarCheckBox;
	public DlgCheckBox TypeCheckBox;
	public DlgGridView StarView;
	public DlgGridView TypeView;
	public DlgScrollView SoulView;

	protected filter_type mFilterType;
	protected List<EquipSoulInfo> mPackSoulLst = new List<EquipSoulInfo>();
	protected List<bool> mFilterInfo = new List<bool>();

	public override void OnPostInit()
	{
		base.OnPostInit();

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
			StarView.Init(UEIvtrEquipSoul.MAX_STAR, StarCellCreate, StarCellSelect);
			StarView.UpdateView();
		}

		if(TypeView != null)
		{
			// The type grid takes the same MAX_STAR cell count as the star grid.
			TypeView.Init(UEIvtrEquipSoul.MAX_STAR, TypeCellCreate, TypeCellSelect);
			TypeView.UpdateView();
		}

		// Must run before SoulView.Init so that the cell count matches the list.
		GetPackEquipSoul();

		if(SoulView != null)
		{
            SoulView.Init(mPackSoulLst.Count, SoulCellCreate, SoulCellSelect);
			SoulView.UpdateView();
		}
	}

	protected virtual void GetPackEquipSoul()
	{}
	
	protected virtual void StarCheckCallBack (bool check)
	{
		// Sets star mode and shows the star grid whatever the check argument is, while the type
		// box is set to the opposite of check.
		if(TypeCheckBox != null)
		{
			TypeCheckBox.SetChecked(!check, false);
		}
		
		if(TypeView != null)
		{
			TypeView.Show(false);
		}
		
		if(StarView != null)
		{
			StarView.Show(true);
		}
		
		mFilterType = filter_type.star;
	}
	
	protected virtual void TypeCheckCallBack (bool check)
	{
		if(StarCheckBox != null)
		{
			StarCheckBox.SetChecked(!check, false);
		}
		
		if(StarView != null)
		{
			StarView.Show(false);
		}
		
		if(TypeView != null)
		{
			TypeView.Show(true);
		}
		
		mFilterType = filter_type.type;
	}

	private void StarCellCreate(DlgGridCell cell, int index)
	{
	}

	private void StarCellSelect(DlgGridCell cell, int index)
	{
		DlgCheckBox check = cell.GetCellComponent<DlgCheckBox>(0);
		if(check != null)
		{
			check.SetChecked(!check.IsChecked(), false);
            // Flags are stored only for indices already present in mFilterInfo.
            if(index < mFilterInfo.Count)
            {
                mFilterInfo[index] = check.IsChecked();
            }
		}
		RefreshSoulCheck();
	}

	private void TypeCellCreate(DlgGridCell cell, int index)
	{
	}

	private void TypeCellSelect(DlgGridCell cell, int index)
	{
		DlgCheckBox check = cell.GetCellComponent<DlgCheckBox>(0);
		if(check != null)
		{
			check.SetChecked(!check.IsChecked(), false);
            if (index < mFilterInfo.Count)
            {
                mFilterInfo[index] = check.IsChecked();
            }
		}
		RefreshSoulCheck();
	}

	private void SoulCellCreate(DlgGridCell cell, int index)
	{
		DlgEquipSoulItem soulItem = cell.GetCellComponent<DlgEquipSoulItem>(0);
		if(soulItem != null)
		{
			soulItem.SetItem(mPackSoulLst[index].EquipSoul);
		}
	}
	
	private void SoulCellSelect(DlgGridCell cell, int index)
	{
		DlgCheckBox check = cell.GetCellComponent<DlgCheckBox>(1);
		if(check != null)
		{
			// Toggling a soul updates its IsChecked but does not call RefreshResult.
			check.SetChecked(!check.IsChecked(), false);

            if (index < mPackSoulLst.Count)
            {
                EquipSoulInfo soulInfo = mPackSoulLst[index];
                if(soulInfo != null)
                {
                    soulInfo.IsChecked = check.IsChecked();
                }
            }
		}
	}

	// 通过选择的星级或部位来筛选魂装
	protected void RefreshSoulCheck()
	{
		// Rebuilds every soul's check state from all filter flags, not just the one clicked.
		for(int i = 0; i < mPackSoulLst.Count; i++)
		{
			bool ischeck = false;
			if(mFilterType == filter_type.star)
			{
				// The flag index is star minus one, so a 1-star soul reads mFilterInfo[0].
				int star = (int)mPackSoulLst[i].EquipSoul.Star - 1;
				if(star >= 0 && star < mFilterInfo.Count && mFilterInfo[star])
				{
					ischeck = true;
				}
			}
			else if(mFilterType == filter_type.type)
			{
				// A soul is checked when any set slot flag shares a bit with its inlay mask; only
				// slot values below 10 are tested.
				for(EQUIPMENT_SLOT index = EQUIPMENT_SLOT.WEAPON; (int)index < 10; index++)
				{
					if((int)index < mFilterInfo.Count && mFilterInfo[(int)index] && (mPackSoulLst[i].EquipSoul.GetInlayMask() & (1 << (int)index)) != 0)
					{
						ischeck = true;
						break;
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
		RefreshResult();
	}

	protected virtual void RefreshResult()
	{}
}
