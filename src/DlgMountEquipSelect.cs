using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The picker of mount equipment for one slot: the whole pieces in the normal pack (those that
/// fit the slot first); the equip button puts the chosen one in.
/// </summary>
public class DlgMountEquipSelect : DlgChild
{
    public TweenPosition TweenPos;
    public UILabel NameLabel;           // the equipment chosen
    public DlgButton NextBtn;           // chooses the next piece
    public DlgButton EquipBtn;

    private int mSlot;
    private int mMountID;
    private int mSel;

    public override void OnInit()
    {
        base.OnInit();
        if (NextBtn != null)
        {
            NextBtn.SetOnClickCallback(OnNextClick);
        }
        if (EquipBtn != null)
        {
            EquipBtn.SetOnClickCallback(OnEquipClick);
        }
    }

    public void Init(int index, int mountID)
    {
        mSlot = index;
        mMountID = mountID;
        mSel = 0;
        UEMountMan mountMan = UEGlobal.GetMountMan();
        if (mountMan != null)
        {
            mountMan.SetMountEquipInPackList(mountID, index);
        }
        ShowSelected();
    }

    // the piece chosen now; null with none in the pack
    MOUNTEQUIP_INFO GetSelected()
    {
        UEMountMan mountMan = UEGlobal.GetMountMan();
        List<MOUNTEQUIP_INFO> list = mountMan != null ? mountMan.mMountEquipInPackList : null;
        return list != null && mSel >= 0 && mSel < list.Count ? list[mSel] : null;
    }

    void ShowSelected()
    {
        MOUNTEQUIP_INFO info = GetSelected();
        if (NameLabel != null)
        {
            NameLabel.text = info != null && info.MountEquip != null ? info.MountEquip.Name : string.Empty;
        }
        if (EquipBtn != null)
        {
            EquipBtn.SetEnable(info != null, true);
        }
    }

    void OnNextClick()
    {
        UEMountMan mountMan = UEGlobal.GetMountMan();
        int count = mountMan != null ? mountMan.mMountEquipInPackList.Count : 0;
        mSel = count > 0 ? (mSel + 1) % count : 0;
        ShowSelected();
    }

    void OnEquipClick()
    {
        MOUNTEQUIP_INFO info = GetSelected();
        if (info == null)
        {
            return;
        }
        UEC2SCmd.CmdMountEquip(mMountID, mSlot, info.Index);
        Hide();
    }
}
