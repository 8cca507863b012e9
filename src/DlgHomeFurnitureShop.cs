using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeFurnitureShop: the members the code calls on it.
/// </summary>
public class DlgHomeFurnitureShop : DlgPanel
{
}
