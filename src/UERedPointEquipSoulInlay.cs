/// <summary>
/// Shows the equip-soul inlay point when a worn piece accepts a soul, has none inlaid yet, and a
/// soul in the bag fits it. CanShow filters the equipment inventory and calls HaveInalySoul for
/// each piece. HaveInalySoul scans the equip bag for soul items and asks each one whether it can be
/// inlaid, and the first match ends both loops. Buttons go on the main open button, the equip-soul
/// tab and the inlay cell.
/// </summary>
public class UERedPointEquipSoulInlay : UERedPointBase
{
	public UERedPointEquipSoulInlay() : base() { }

    public override bool CanShow()
    {
        UEInventory packInventory = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIPMENT);
        if (packInventory!=null) {
            for (int i=0;i<packInventory.GetSize();++i) {
                UEIvtrEquip equip = packInventory.GetItem(i, false) as UEIvtrEquip;
                if (equip == null) {
                    continue;
                }
                if (equip.GetInlayEquipSoul()!=null) {
                    continue;
                }
                // Missing essence data, or an equipsoul_limit_star of 0, means the piece takes no
                // soul at all.
                if (equip.DBEssence == null || equip.DBEssence.equipsoul_limit_star == 0) {
                    continue;
                }
                if (HaveInalySoul(equip)) {
                    return true;
                }
            }
        }
        return false;
    }

    private bool HaveInalySoul(UEIvtrEquip equip) {
        UEInventory packInventory = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
        if (packInventory != null)
        {
            for (int i = 0; i < packInventory.GetSize(); ++i)
            {
                UEIvtrItem item = packInventory.GetItem(i, false);
                // Only items of class ICID_EQUIPSOUL are tried, and the cast below relies on that
                // class check.
                if ( item!=null && item.ClassID == IVTR_ITEMCLASS.ICID_EQUIPSOUL)
                {
                    UEIvtrEquipSoul equipSoul = item as UEIvtrEquipSoul;
                    if (equipSoul.CheckInlay(equip,false))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }


    protected override void SetRedPointBtns()
    {
        DlgMain main = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (main != null)
        {
            AddBtn(main._openMainButtons);
        }

        DlgEquipMain dlgEquip = UEGlobal.GetUIMan().GetDialog<DlgEquipMain>();
        if (dlgEquip != null) {
            DlgGridCell cell = dlgEquip.GetTabCell(DlgEquipMain.ChildPanelEnum.equipSoul);
            if (cell != null) {
                AddBtn(cell);
            }
        }

        DlgEquipSoul equipSoulUI = UEGlobal.GetUIMan().GetDialog<DlgEquipSoul>();
        if (equipSoulUI != null) {
            DlgGridCell cell = equipSoulUI.GetCell(DlgEquipSoul.CHILD_TYPE.EQUIP_SOUL_INLAY);
            if (cell != null)
            {
                AddBtn(cell);
            }
        }

    }

}
