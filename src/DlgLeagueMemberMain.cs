using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueMemberMain: the members the code calls on it.
/// </summary>
public class DlgLeagueMemberMain : DlgPanel
{
    public DlgTabView _gridViewTab;
}
