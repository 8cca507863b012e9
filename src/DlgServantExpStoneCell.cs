using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgServantExpStoneCell: the members the code calls on it.
/// </summary>
public class DlgServantExpStoneCell : DlgGridCell
{
    public UEHostServant.ServantItem Item;
}
