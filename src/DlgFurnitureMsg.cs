using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgFurnitureMsg: the members the code calls on it.
/// </summary>
public class DlgFurnitureMsg : DlgPanel
{
}
