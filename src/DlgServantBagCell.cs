/*
 * Shows one servant equipment choice in a scroll list: its item icon, its power and a selected
 * background. Refresh reapplies the last stored choice.
 */
using UnityEngine;

public class DlgServantBagCell : DlgScrollCell 
{
	public DlgInventoryItem InventoryItem;
	public UILabel FightPower;
	public DlgContainer SelectBg;
	
	private UEHostServant.ServantEquipSelectInfo mSelectInfo;
	
	/**
	 * 设置装备选项信息
	 **/
	public void SetItem(UEHostServant.ServantEquipSelectInfo selectInfo)
	{
		if (selectInfo == null)
		{
			// A null choice clears the display but leaves mSelectInfo unchanged, so a later
			// Refresh shows the earlier item again.
			if(InventoryItem != null)
			{
				InventoryItem.SetItem((UEIvtrItem)null, -1);
			}
			if (FightPower != null)
			{
				FightPower.text = string.Empty;
			}
			return;
		}
		mSelectInfo = selectInfo;
		if(InventoryItem != null)
		{
			InventoryItem.SetItem(mSelectInfo.ServantEquip, -1);
		}
		if (FightPower != null)
		{
			FightPower.text = mSelectInfo.ServantEquip.GetPower().ToString();
		}
	}
	
	/**
	 * 刷新
	 **/
	public void Refresh()
	{
		SetItem(mSelectInfo);
	}
	
	/**
	 * 显示被选中底图
	 **/
	public void ShowSelectBg(bool isShow)
	{
		if(SelectBg != null)
		{
			SelectBg.Show(isShow);
		}
	}
}
