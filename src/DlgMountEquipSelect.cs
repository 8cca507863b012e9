using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMountEquipSelect: the members the code calls on it.
/// </summary>
public class DlgMountEquipSelect : DlgChild
{
    public bool TweenPos;
}
