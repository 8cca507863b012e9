using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One unlock requirement of a locked mount (the cell's index picks which): its text and how far
/// the host got.
/// </summary>
public class DlgMountUnlockCell : DlgGridCell
{
    public UILabel DesLabel;
    public UILabel NumLabel;

    public void Init(int mountID)
    {
        UEMountMan mountMan = UEGlobal.GetMountMan();
        if (mountMan == null || !mountMan.mMountDesDict.ContainsKey(mountID) || Index < 0 || Index >= mountMan.mMountDesDict[mountID].Count)
        {
            return;
        }
        if (DesLabel != null)
        {
            DesLabel.text = mountMan.GetDes(mountID, Index);
        }
        if (NumLabel != null)
        {
            NumLabel.text = mountMan.GetUnlockNumDes(mountID, Index);
        }
    }
}
