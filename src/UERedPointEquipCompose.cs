/*
 * Shows a point on the forge tab when a composable equipment piece would beat what the player
 * wears. CanShow walks each compose match type and runs every candidate essence through
 * CheckComposeCondition, which fills the three flags by reference. IsBetterEquipment then confirms
 * the gain, and it is static so it can be called without an instance.
 */
using System.Collections.Generic;

public class UERedPointEquipCompose : UERedPointBase
{
	public UERedPointEquipCompose() : base() { }

    public override bool CanShow()
    {
        bool have_materials = false;
        bool have_money = false;
        //是否可以比现在装备更好
        bool can_better = false;
        List<UEEqiupForgeMan.EQUIP_LEVEL_ID> type_keys = UEEqiupForgeMan.GetInstance().GetComposeMatchTypes();
        for (int i = 0; i < type_keys.Count; i++)
        {
            List<EQUIPMENT_ESSENCE> day_equip_essence = UEEqiupForgeMan.GetInstance().GetProfessionEquip(type_keys[i]);
            if (day_equip_essence == null)
            {
                // A null list for one type ends the whole search, not just that type, so later
                // types are never checked.
                break;
            }
            // 防止重复创建，这里不能构造new，后面引用该类型时只在条件满足情况下才会创建数组
            List<UEEqiupForgeMan.COMPOSE_MATERIAL> compose_materials = null;
            for (int j = 0; j < day_equip_essence.Count; j++)
            {
                UEEqiupForgeMan.GetInstance().CheckComposeCondition(day_equip_essence[j], true, false, ref compose_materials, ref have_materials, ref have_money, ref can_better);

                // A candidate counts when materials or money suffice and the compose check says it
                // can improve on current gear. Only then are the worn items compared directly.
                if (have_materials || have_money)
                {
                    if (can_better)
                    {
                        bool better = IsBetterEquipment(day_equip_essence[j]);

                        if (better)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    protected override void SetRedPointBtns()
    {
        DlgEquipMain dlgEquip = UEGlobal.GetUIMan().GetDialog<DlgEquipMain>();
        if (dlgEquip != null)
        {
            AddBtn(dlgEquip.GetTabCell(DlgEquipMain.ChildPanelEnum.forge));
        }
    }

    /// <summary>
    /// Starts from true and clears it when any worn item with the same slot mask is at a higher
    /// level, or at the same level with equal or higher quality. Example: a worn level 40 quality 3
    /// piece against a level 40 quality 4 essence keeps true, while quality 4 or level 45 makes it
    /// false. With no equipment inventory the result is true.
    /// </summary>
    public static bool IsBetterEquipment(EQUIPMENT_ESSENCE essence)
    {
        bool better = true;
        UEInventory equip_pack = UEGlobal.GetHostEquipment();
        if (equip_pack != null)
        {
            for (int i = 0; i < equip_pack.GetSize(); ++i)
            {
                UEIvtrItem item = equip_pack.GetItem(i, false);
                if (item != null)
                {
                    UEIvtrEquip equip = item as UEIvtrEquip;
                    if (equip != null && equip.EquipMask == essence.equip_mask)
                    {
                        if (equip.GetEquipmentLevel() > essence.level)
                        {
                            better = false;
                        }
                        if (equip.GetEquipmentLevel() == essence.level && equip.Quality >= essence.item_prop.item_quality)
                        {
                            better = false;
                        }
                    }
                }
            }
        }
        return better;
    }
}
