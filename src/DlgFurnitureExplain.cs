using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgFurnitureExplain: the members the code calls on it.
/// </summary>
public class DlgFurnitureExplain : DlgPanel
{
}
