/*
 * Lets the host pick mount equipment from the normal pack and turn it into power. OnShow clears
 * the three quality flags, has the seal manager rebuild its pack list, and draws the view. The
 * quality boxes tick or untick pieces through the manager, and single taps flip one piece. The
 * power label always reads the manager's total for the ticked pieces. The empower button sends the
 * pack slots the manager gathers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Empowering: the mount equipment in the normal pack (pieces start ticked) is ticked by hand or by
/// quality, the power the ticked pieces give is shown, and their pack slots are sent to be turned
/// into mount equipment power.
/// </summary>
public class DlgMountSealCompose : DlgPanel
{
    public DlgScrollView EquipView;
    public UILabel PowerLabel;
    public DlgCheckBox BlueCheckBox;
    public DlgCheckBox PurpleCheckBox;
    public DlgCheckBox OrangeCheckBox;
    public DlgButton EmpowerBtn;

    /// <summary>
    /// Only the first this many pieces are shown or ticked by quality.
    /// </summary>
    public int EquipMaxLimit = 150;

    /// <summary>
    /// Cached in OnShow. RefreshView and the cell callbacks use it without a null check, so they
    /// rely on OnShow having found the manager.
    /// </summary>
    private UEMountSealMan mSealMan;

    public override void OnInit()
    {
        base.OnInit();
        if (BlueCheckBox != null)
        {
            BlueCheckBox.SetOnCheckCallback((isCheck) => OnCheckColor(UEMountSealMan.SelectColor.Blue, isCheck));
        }
        if (PurpleCheckBox != null)
        {
            PurpleCheckBox.SetOnCheckCallback((isCheck) => OnCheckColor(UEMountSealMan.SelectColor.Purple, isCheck));
        }
        if (OrangeCheckBox != null)
        {
            OrangeCheckBox.SetOnCheckCallback((isCheck) => OnCheckColor(UEMountSealMan.SelectColor.Orange, isCheck));
        }
        if (EmpowerBtn != null)
        {
            EmpowerBtn.SetOnClickCallback(OnClickEmpowerBtn);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        mSealMan = UEGlobal.GetMountSealMan();
        if (mSealMan == null)
        {
            return;
        }
        // The quality boxes' flags start cleared each time the panel shows, before the pack list
        // is rebuilt.
        mSealMan.isBlueCheck = false;
        mSealMan.isPurpleCheck = false;
        mSealMan.isOrangeCheck = false;
        mSealMan.SetMountEquipInPackList();
        RefreshView();
    }

    private void OnCheckColor(UEMountSealMan.SelectColor color, bool isCheck)
    {
        if (mSealMan == null)
        {
            return;
        }
        if (color == UEMountSealMan.SelectColor.Blue)
        {
            mSealMan.isBlueCheck = isCheck;
        }
        else if (color == UEMountSealMan.SelectColor.Purple)
        {
            mSealMan.isPurpleCheck = isCheck;
        }
        else
        {
            mSealMan.isOrangeCheck = isCheck;
        }
        // The flag is set first. The manager then ticks or unticks the pieces of that quality
        // within the first EquipMaxLimit, and the view is redrawn to show the result.
        mSealMan.CheckByColor(color, isCheck, EquipMaxLimit);
        RefreshView();
    }

    private void RefreshView()
    {
        List<MOUNTEQUIP_SELECT_INFO> list = mSealMan.mMountEquipInPackList;
        if (EquipView != null)
        {
            // At most EquipMaxLimit cells are drawn: with 200 pieces and the default limit of 150,
            // only 150 cells appear.
            EquipView.Init(Mathf.Min(list.Count, EquipMaxLimit), OnCreateEquipCell, OnSelectEquipCell);
            EquipView.UpdateView();
        }
        if (PowerLabel != null)
        {
            PowerLabel.text = mSealMan.GetEmpowerNum().ToString();
        }
    }

    private void OnCreateEquipCell(DlgGridCell cell, int index)
    {
        DlgInventoryItem item = cell.GetComponent<DlgInventoryItem>();
        MOUNTEQUIP_SELECT_INFO info = mSealMan.mMountEquipInPackList[index];
        if (item != null)
        {
            item.SetItem(info.MountEquip, info.stackNum);
        }
        // Pieces that are not ticked are shown gray.
        cell.SetGray(!info.isCheck);
    }

    // a tap ticks or unticks the piece
    private void OnSelectEquipCell(DlgGridCell cell, int index)
    {
        MOUNTEQUIP_SELECT_INFO info = mSealMan.mMountEquipInPackList[index];
        // The flag is flipped on the manager's own list entry, so GetEmpowerNum counts it. Only
        // this cell and the power label are updated, not the whole view.
        info.isCheck = !info.isCheck;
        cell.SetGray(!info.isCheck);
        if (PowerLabel != null)
        {
            PowerLabel.text = mSealMan.GetEmpowerNum().ToString();
        }
    }

    private void OnClickEmpowerBtn()
    {
        if (mSealMan == null)
        {
            return;
        }
        bool isAllCannotEquip;
        ushort[] slots = mSealMan.GetCmdSlot(out isAllCannotEquip);
        // The command is sent only when GetCmdSlot returns at least one slot.
        if (slots.Length > 0)
        {
            UEC2SCmd.MountEquipEmpower(slots);
        }
    }
}
