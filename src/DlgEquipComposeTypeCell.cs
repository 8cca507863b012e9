using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgEquipComposeTypeCell: the members the code calls on it.
/// </summary>
public class DlgEquipComposeTypeCell : DlgGridCell
{
    public enum DlgComponentType
    {
        Label = 0,
    }
}
