using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeShoppingCart: the members the code calls on it.
/// </summary>
public class DlgHomeShoppingCart : DlgPanel
{
}
