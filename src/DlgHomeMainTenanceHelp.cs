using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeMainTenanceHelp: the members the code calls on it.
/// </summary>
public class DlgHomeMainTenanceHelp : DlgPanel
{
}
