using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeFurnitureStore: the members the code calls on it.
/// </summary>
public class DlgHomeFurnitureStore : DlgPanel
{
}
