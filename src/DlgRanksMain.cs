using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgRanksMain: the members the code calls on it.
/// </summary>
public class DlgRanksMain : DlgPanel
{
    public DlgTabView TabView;
}
