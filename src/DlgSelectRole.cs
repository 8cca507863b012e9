using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgSelectRole: the members the code calls on it.
/// </summary>
public class DlgSelectRole : DlgPanel
{
    public bool _enterGame;
}
