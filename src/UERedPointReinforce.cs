/*
 * Shows a red point when an equipped item can be reinforced right now. The item must be below its
 * max reinforce level, with enough of the required item in the equip pack and enough money.
 */
using UnityEngine;
using System.Collections.Generic;

public class UERedPointReinforce : UERedPointBase
{
    public UERedPointReinforce() : base()
    {
    }

    public override bool CanShow()
    {
        List<UIDataRedPointLevel> list = UIDataUtil.GetLstRedPointLevel();
        // Skipped when the level table is null or empty or there is no host player; only the first
        // row is read.
        if (list != null && list.Count > 0 && UEGlobal.GetHostPlayer() != null && UEGlobal.IsLimited(list[0].equip_reinforce_limit))
        {
            return false;    
        }
        UEInventory hostEquip = UEGlobal.GetHostEquipment();
        UEInventory hostPack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
        int equipSize = hostEquip != null ? hostEquip.GetSize() : 0;
        // At most the first ten equipment slots are checked, fewer when the equipment inventory is
        // smaller; with no equipment inventory no slot is checked.
        for (int i = 0; i < equipSize && i < 10; i++)
        {
            UEIvtrEquip _equip = hostEquip.GetItem(i) as UEIvtrEquip;

            // A missing equip pack rules out every slot, so the result is false.
            if (_equip != null && hostPack != null)
            {
                int count = hostPack.GetItemTotalNum(_equip.EquipProp.reinforceNeedTid);
                int needNum = (int)_equip.EquipProp.reinforceNeedCount;
                bool isHaveMoney = false;
                // Without a host treasure the money check stays false and no item qualifies.
                if (UEGlobal.GetHostTreasure() != null)
                {
                    isHaveMoney = UEGlobal.GetHostTreasure().CheckMoney(_equip.EquipProp.reinforceNeedMoney);
                }
                if (_equip.EquipProp.reinforceLv < _equip.EquipProp.reinforceMaxLv && needNum <= count && isHaveMoney)
                {
                    return true;
                }
            }
        }
        
        return false;
    }

    protected override void SetRedPointBtns()
    {
        int curPlayerLevel = UEGlobal.GetHostPlayerLevel();
        UEClientSpecialConf clientSpecial = UEGlobal.GetClientSpecialConf();
        if (clientSpecial != null)
        {
            // The menu equip button is marked only up to EquipRefinceLevel inclusive: with 40,
            // level 40 marks it and 41 does not. The reinforce tab is marked at any level.
            if (curPlayerLevel <= clientSpecial.EquipRefinceLevel)
            {
                DlgMainMenu menuDlg = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
                if (menuDlg != null)
                {
                    AddBtn(menuDlg._equipButton);
                }
            }
            DlgEquipMain euqipMain = UEGlobal.GetUIMan().GetDialog<DlgEquipMain>();
            if (euqipMain != null)
            {
                AddBtn(euqipMain.GetTabCell(DlgEquipMain.ChildPanelEnum.reinfore));
            }
        }
    }
}
