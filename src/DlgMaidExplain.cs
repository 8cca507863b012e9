using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMaidExplain: the members the code calls on it.
/// </summary>
public class DlgMaidExplain : DlgPanel
{
}
