/*
 * Shows one horcrux in the grid. Init stores its UI data and shows the name, and RefreshHorState
 * then sets the lock, unlock and active marks from the host's horcrux manager, so it does nothing
 * until Init has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgHorcruxCell : DlgGridCell
{
    public UILabel _nameLabel;
    public GameObject LockNode;         // not unlocked yet
    public GameObject UnlockNode;
    public GameObject ActiveNode;       // the horcrux the host wields

    private UIDataHorcrux mData;

    public uint GetHorId()
    {
        // 0 when the cell has no data yet.
        return mData != null ? mData.tid : 0;
    }

    public UIDataHorcrux GetUIData()
    {
        return mData;
    }

    /// <summary>
    /// Locked until the host unlocked it; the active mark on the one the host wields.
    /// </summary>
    public void RefreshHorState()
    {
        UEHostHorcrux horMan = UEGlobal.GetHostHorcruxMan();
        // Without data or the manager, the marks keep whatever state they last had.
        if (mData == null || horMan == null)
        {
            return;
        }
        bool unlocked = horMan.GetUnlockHorInfoById(mData.tid) != null;
        if (LockNode != null)
        {
            LockNode.SetActive(!unlocked);
        }
        if (UnlockNode != null)
        {
            UnlockNode.SetActive(unlocked);
        }
        if (ActiveNode != null)
        {
            // A horcrux that is still locked never gets the active mark, even if its id matches
            // the wielded one.
            ActiveNode.SetActive(unlocked && horMan.GetActiveHorcruxId() == mData.tid);
        }
    }

    public void Init(UIDataHorcrux data)
    {
        mData = data;
        if (_nameLabel != null)
        {
            _nameLabel.text = data != null ? data.name : string.Empty;
        }
    }
}
