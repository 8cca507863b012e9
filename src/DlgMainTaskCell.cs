using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMainTaskCell: the members the code calls on it.
/// </summary>
public class DlgMainTaskCell : DlgGridCell
{
    public uint _taskID;
}
