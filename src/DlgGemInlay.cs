using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gem inlay page: a worn piece of equipment is chosen, then a gem of the bag from the gem
/// list, and the inlay button asks the server to set the gem into the piece's first empty hole;
/// a hole's unlay button asks it to take that hole's gem out. The server's answer (UEGSCmdHost)
/// comes back through InlayResult / UnlayResult.
/// </summary>
public class DlgGemInlay : DlgPanel
{
    public DlgButton _inlayBtn;
    public DlgGridView _gemView;        // the bag's gems, one a cell
    public DlgButton[] _unlayBtns;      // by hole of the chosen piece

    // the worn piece chosen (its equipment slot) and the gem chosen (its bag slot, -1: none)
    private int mEquipSlot = (int)EQUIPMENT_SLOT.WEAPON;
    private int mGemSlot = -1;
    // the bag slots of the gems listed
    private List<int> mGemSlots = new List<int>();

    public override void OnInit()
    {
        base.OnInit();
        if (_inlayBtn != null)
        {
            _inlayBtn.SetOnClickCallback(OnInlayClick);
        }
        for (int i = 0; _unlayBtns != null && i < _unlayBtns.Length; i++)
        {
            int hole = i;
            if (_unlayBtns[i] != null)
            {
                _unlayBtns[i].SetOnClickCallback(() => OnUnlayClick(hole));
            }
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateGemList();
    }

    // lists the gems of the bag; a tap on one chooses it
    private void UpdateGemList()
    {
        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
        List<UEIvtrItem> gems = pack != null ? pack.GetAllItemsByIDClassWithItemIndexs(IVTR_ITEMCLASS.ICID_GEM, out mGemSlots) : new List<UEIvtrItem>();
        if (_gemView != null)
        {
            _gemView.Init(gems.Count, (cell, index) =>
            {
                DlgInventoryItem item = cell.GetComponent<DlgInventoryItem>();
                if (item != null)
                {
                    item.SetItem(gems[index]);
                }
            }, (cell, index) => SelectGem(mGemSlots[index]));
            _gemView.UpdateView();
        }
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
    public static bool CheckInlayCondition(object equipItem, object gemItem, bool notify)
    {
        UEIvtrEquip equip = equipItem as UEIvtrEquip;
        UEIvtrGem gem = gemItem as UEIvtrGem;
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
        if (error != null && notify)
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

    private void OnUnlayClick(int hole)
    {
        UEIvtrEquip equip = UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIPMENT, mEquipSlot) as UEIvtrEquip;
        uint[] holes = equip != null && equip.DynaData != null ? equip.GetInlayGem() : null;
        if (holes == null || hole >= holes.Length || holes[hole] == 0 || equip.CheckCanUninlay() != UI_ERROR_CODE.ERRORCODE_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GEM_CHANGE_NOGEM"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEC2SCmd.GemUnlay(mEquipSlot, hole);
    }

    /// <summary>
    /// The server set the gem of bag slot gemIndex into hole slot of worn piece equipIndex (the
    /// pieces themselves come with their item commands): that piece stays chosen, the gem is used.
    /// </summary>
    public void InlayResult(int equipIndex, int gemIndex, object slot)
    {
        SelectEquip(equipIndex);
        if (mGemSlot == gemIndex && UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, gemIndex) == null)
        {
            mGemSlot = -1;
        }
        UpdateGemList();
        UEGlobal.ShowNotify(UEGlobal.GetString("GEM_INLAY_SUCCESS"), DlgTipMan.MessageType.SUCCES);
    }

    /// <summary>
    /// The server took the gem of hole holeIndex out of worn piece equipIndex into bag slot packSlot.
    /// </summary>
    public void UnlayResult(int equipIndex, int holeIndex, int packSlot)
    {
        SelectEquip(equipIndex);
        mGemSlot = packSlot;
        UpdateGemList();
        UEGlobal.ShowNotify(UEGlobal.GetString("GEM_UNLAY_SUCCESS"), DlgTipMan.MessageType.SUCCES);
    }
}
