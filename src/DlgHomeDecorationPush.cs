using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeDecorationPush: the members the code calls on it.
/// </summary>
public class DlgHomeDecorationPush : DlgPanel
{
    public DlgButton decorationBtn;
}
