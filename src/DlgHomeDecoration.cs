using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeDecoration: the members the code calls on it.
/// </summary>
public class DlgHomeDecoration : DlgPanel
{
    public DlgButton shopBtn;

    public DlgButton storeBtn;
}
