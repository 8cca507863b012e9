using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gem inlay page: a worn piece of equipment is chosen, then a gem of the bag, and the inlay
/// button asks the server to set the gem into the piece's first empty hole. The server's answer
/// (UEGSCmdHost) comes back through InlayResult / UnlayResult.
/// </summary>
public class DlgGemInlay : DlgPanel
{
    public DlgButton _inlayBtn;

    // the worn piece chosen (its equipment slot) and the gem chosen (its bag slot, -1: none)
    private int mEquipSlot = (int)EQUIPMENT_SLOT.WEAPON;
    private int mGemSlot = -1;

    public override void OnInit()
    {
        base.OnInit();
        if (_inlayBtn != null)
        {
            _inlayBtn.SetOnClickCallback(OnInlayClick);
        }
    }

    public int SelectedEquip
    {
        get { return mEquipSlot; }
    }

    public void SelectEquip(int slotEquipment)
    {
        if (slotEquipment >= 0 && slotEquipment < (int)EQUIPMENT_SLOT.SIZE)
        {
            mEquipSlot = slotEquipment;
        }
    }

    public void SelectGem(int packSlot)
    {
        mGemSlot = packSlot;
    }

    /// <summary>
    /// Whether the gem can go into the piece: the host's level reaches the gem's, the piece has an
    /// empty open hole, the gem fits the piece's slot and the piece holds no gem of its type.
    /// With notify the player is told why not.
    /// </summary>
    public static bool CheckInlayCondition(object arg0, object arg1, bool arg2)
    {
        UEIvtrEquip equip = arg0 as UEIvtrEquip;
        UEIvtrGem gem = arg1 as UEIvtrGem;
        string error = null;
        if (equip == null || gem == null || equip.DynaData == null)
        {
            return false;
        }
        if (UEGlobal.GetHostPlayerLevel() < gem.InlayLvLimit)
        {
            error = "GEM_INLAY_LEVEL";
        }
        else if (equip.CheckCanInlay() != UI_ERROR_CODE.ERRORCODE_SUCCESS)
        {
            error = "GEM_INLAY_NO_SLOT";
        }
        else if ((gem.GemPos & equip.EquipMask) == 0)
        {
            error = "GEM_INLAY_POS";
        }
        else if ((equip.GemTypeMask & (1 << gem.GemType)) != 0)
        {
            error = "GEM_INLAY_SAME_TYPE";
        }
        if (error != null && arg2)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString(error), DlgTipMan.MessageType.ERROR);
        }
        return error == null;
    }

    private void OnInlayClick()
    {
        UEIvtrEquip equip = UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIPMENT, mEquipSlot) as UEIvtrEquip;
        UEIvtrGem gem = mGemSlot >= 0 ? UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, mGemSlot) as UEIvtrGem : null;
        if (gem == null)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GEM_CHANGE_NOGEM"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (!CheckInlayCondition(equip, gem, true))
        {
            return;
        }
        uint[] holes = equip.GetInlayGem();
        int hole = holes != null ? Array.IndexOf(holes, 0u) : -1;
        if (hole < 0)
        {
            hole = equip.GetNowGemNum();
        }
        UEC2SCmd.GemInlay(mEquipSlot, mGemSlot, hole);
    }

    /// <summary>
    /// The server set the gem of bag slot gemIndex into hole slot of worn piece equipIndex (the
    /// pieces themselves come with their item commands): that piece stays chosen, the gem is used.
    /// </summary>
    public void InlayResult(int arg0, int arg1, object slot)
    {
        SelectEquip(arg0);
        if (mGemSlot == arg1 && UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, arg1) == null)
        {
            mGemSlot = -1;
        }
        UEGlobal.ShowNotify(UEGlobal.GetString("GEM_INLAY_SUCCESS"), DlgTipMan.MessageType.SUCCES);
    }

    /// <summary>
    /// The server took the gem of hole arg1 out of worn piece arg0 into bag slot arg2.
    /// </summary>
    public void UnlayResult(int arg0, int arg1, int arg2)
    {
        SelectEquip(arg0);
        mGemSlot = arg2;
        UEGlobal.ShowNotify(UEGlobal.GetString("GEM_UNLAY_SUCCESS"), DlgTipMan.MessageType.SUCCES);
    }
}
