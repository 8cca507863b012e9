/*
 * Fills the message part of a servant equipment hover: icon, description, reinforce level, addon
 * text and the suit bonus list. When a servant id is given, it counts how many of that servant's
 * equipped items share this item's suit id. Each suit bonus row is grayed unless that count
 * reaches the number the bonus requires.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgServantEquipHoverMsg : DlgChild
{
    public DlgInventoryItem ServantEquipItem;
    public UISprite LockIcon;
    public UILabel ReinforceLv;
    public UILabel IntroduceTitle;
    public UILabel IntroduceLabel;
    public UILabel AddonPropLabel;
    public DlgGridView SuitInfoView;

    private int mSuiteNum = 0;
    private List<UEIvtrServantEquip.SuitAddon> mSuiteLst;
    public void Init(UEIvtrServantEquip servantEquip, uint servantId = 0)
    {
        if (null != ServantEquipItem)
        {
            ServantEquipItem.SetItem(servantEquip, -1);
        }

        List<UIDataIvtrItem> itemLst = UIDataUtil.GetLstIvtrItem();
        UIDataIvtrItem curItemData = null;
        // Stops at the first entry whose tid matches; the description is left unchanged when no
        // entry matches.
        for (int i = 0; i < itemLst.Count; ++i)
        {
            if (itemLst[i].tid == servantEquip.Tid)
            {
                curItemData = itemLst[i];
                break;
            }
        }
        if(curItemData != null && null != IntroduceLabel)
        {
            IntroduceLabel.text = UIUtility.ParseText(curItemData.desc);
        }
        if(null != IntroduceTitle)
        {
            IntroduceTitle.text = UEGlobal.GetString("ITEM_INTRODUCE");
        }
        
		if (servantEquip != null)
        {
            if (null != ReinforceLv)
            {
                ReinforceLv.text = string.Format(UEGlobal.GetString("EQUIP_PROP_REINFORCE_LV"), servantEquip.ReinforceLv);
            }
        }
        else if (null != ReinforceLv)
        {
            ReinforceLv.text = string.Empty;
        }

        if (servantEquip.ServantAddons != null)
        {
            string addonStr = servantEquip.GetAddonDesc();
            if (null != AddonPropLabel)
            {
                AddonPropLabel.text = addonStr;
            }
        }
                
        // 计算当前数量
        mSuiteNum = 0;
        // With servantId 0 the count stays 0, so every bonus row with a positive requirement shows
        // gray.
        if (servantEquip != null && servantId != 0)
        {
            uint suiteId = servantEquip.SuitId;
            UEHostServant hostServant = UEGlobal.GetHostServant();
            if (hostServant != null)
            {
                UEHostServant.ServantItem servantItem = hostServant.GetServantItem(servantId);
                if (servantItem != null)
                {
                    // Every non-null equipped item with the same suit id counts, including this
                    // item itself if the servant is wearing it.
                    for (int i = 0; i < servantItem.Equips.Length; ++i)
                    {
                        if (servantItem.Equips[i] != null && servantItem.Equips[i].SuitId == suiteId)
                        {
                            mSuiteNum++;
                        }
                    }
                }
            }
        }
        // 加载套装信息
        mSuiteLst = servantEquip.SuitAddons;
        int num = 0;
        if (mSuiteLst != null)
        {
            num = mSuiteLst.Count;
        }
        if (null != SuitInfoView)
        {
			SuitInfoView.Init(num , SuiteCellCreate);
			SuitInfoView.UpdateView();
        }
    }

    private void SuiteCellCreate(DlgGridCell cell, int index)
    {
		UEIvtrServantEquip.SuitAddon suiteAddon = mSuiteLst[index];
        string desc = suiteAddon.GetDesc();        
        // The localized format receives the required count first and the bonus description second.
        string fullDesc = string.Format(UEGlobal.GetString("SERVANT_EQUIP_SUITE_PROP"), suiteAddon.ActiveNeedNum, desc);
        
		UILabel label = cell.GetCellComponent<UILabel>(0);
        if (null != label)
        {
            label.text = fullDesc;
        }
        // Example: with three matching pieces worn, a bonus needing 2 shows normally and a bonus
        // needing 4 shows gray.
        if (mSuiteNum >= suiteAddon.ActiveNeedNum)
        {
			cell.SetGray(false);
        }
        else
        {
			cell.SetGray(true);
        }
    }
}
