using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gem slot refine page: the refine button asks the server to refine the gem-slot property
/// (PROPERTY_GEM_MAX_NUM) of the worn piece chosen; a piece without it is refused.
/// </summary>
public class DlgGemSlotRefine : DlgPanel
{
    public DlgButton _refineBtn;

    // the piece the last refine was for
    public IVTR_TYPE RefinedPack = IVTR_TYPE.IVTR_INVALID;
    public int RefinedIndex = -1;

    // the worn piece chosen (its equipment slot)
    private int mEquipSlot = (int)EQUIPMENT_SLOT.WEAPON;

    public override void OnInit()
    {
        base.OnInit();
        if (_refineBtn != null)
        {
            _refineBtn.SetOnClickCallback(OnRefineClick);
        }
    }

    public void SelectEquip(int slotEquipment)
    {
        if (slotEquipment >= 0 && slotEquipment < (int)EQUIPMENT_SLOT.SIZE)
        {
            mEquipSlot = slotEquipment;
        }
    }

    private void OnRefineClick()
    {
        UEIvtrEquip equip = UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIPMENT, mEquipSlot) as UEIvtrEquip;
        int index = equip != null ? equip.GetRefineIndex((int)PropType.PROPERTY_GEM_MAX_NUM) : -1;
        if (index < 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GEM_INLAY_NO_SLOT"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEC2SCmd.RefineEquip(IVTR_TYPE.IVTR_EQUIPMENT, mEquipSlot, index, 1);
    }

    /// <summary>
    /// The server refined the gem slots of the piece at item.index of pack item.packType (the
    /// piece comes with its own item command): the page keeps it and the player is told.
    /// </summary>
    public void RefineResult(UEGSS2CRefineResult item)
    {
        RefinedPack = (IVTR_TYPE)item.packType;
        RefinedIndex = item.index;
        UEGlobal.ShowNotify(UEGlobal.GetString("GEM_REFINE_SUCCESS"), DlgTipMan.MessageType.SUCCES);
    }
}
