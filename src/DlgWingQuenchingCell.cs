/*
 * Shows one wing in the quenching list. Init stores the WingCell and fetches the host's unlock
 * record for the wing. Both then drive the name, the stage text and the three marks, and any
 * widget left unassigned is skipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A wing in the quenching list: name, stage state and marks for locked, active (worn) and
/// time-limited.
/// </summary>
public class DlgWingQuenchingCell : DlgGridCell
{
    public WingCell Data;

    public UILabel NameLabel;
    public UILabel StateLabel;
    public GameObject LockNode;
    public GameObject ActiveNode;
    public GameObject TimeActiveNode;

    public void Init(int index, WingCell data)
    {
        Data = data;
        // On null data, Data becomes null and the method returns before any widget changes, so the
        // previous cell content stays on screen.
        if (data == null)
        {
            return;
        }
        // A missing host user or missing wing data leaves unlock null, which the lock mark below
        // treats as not unlocked.
        UEHostWing hostWing = UEGlobal.GetHostUser() != null ? UEGlobal.GetHostUser().HostWing : null;
        UEHostWing.WingInfo.UnLock unlock = hostWing != null ? hostWing.GetUnlockInfo(data.wingID) : null;
        if (NameLabel != null)
        {
            NameLabel.text = data.name;
            UIUtility.AppendDebugID(NameLabel, data.wingID);
        }
        if (StateLabel != null)
        {
            // Math.Max stops a negative stage from wrapping in the uint cast; a stage of -2 is
            // shown as stage 0.
            StateLabel.text = unlock != null ? UEHostWing.GetWingStageString((uint)Math.Max(0, unlock.stage)) : string.Empty;
        }
        if (LockNode != null)
        {
            // A time-limited wing never shows the lock, even without an unlock record; any other
            // wing shows it exactly when it has no record.
            LockNode.SetActive(unlock == null && !data.isTimeActive);
        }
        if (ActiveNode != null)
        {
            ActiveNode.SetActive(data.isActive);
        }
        if (TimeActiveNode != null)
        {
            TimeActiveNode.SetActive(data.isTimeActive);
        }
    }
}
