/*
 * Fills one mount-list cell from a MountCell. Init stores the data, then sets each label and mark
 * that is wired in the inspector. Unassigned widgets are skipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A mount in the mount list: name, stage, and marks for locked, full, active (ridden) and
/// time-limited.
/// </summary>
public class DlgMountCell : DlgGridCell
{
    public MountCell Data;

    public UILabel NameLabel;
    public UILabel LevelLabel;
    public GameObject LockNode;
    public GameObject FullNode;
    public GameObject ActiveNode;
    public GameObject TimeActiveNode;

    public void Init(int index, MountCell data)
    {
        // Data is stored even when it is null, but the widgets then keep whatever they showed
        // before.
        Data = data;
        if (data == null)
        {
            return;
        }
        if (NameLabel != null)
        {
            NameLabel.text = data.name;
            UIUtility.AppendDebugID(NameLabel, data.mountID);
        }
        if (LevelLabel != null)
        {
            // A locked mount shows an empty stage text.
            LevelLabel.text = data.islock ? string.Empty : UIUtility.GetLevelText(data.level);
        }
        if (LockNode != null)
        {
            // A time-limited mount hides the lock mark even while it is still locked.
            LockNode.SetActive(data.islock && !data.isTimeActive);
        }
        if (FullNode != null)
        {
            FullNode.SetActive(data.isMaxStage);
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
