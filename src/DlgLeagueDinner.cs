using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueDinner: the members the code calls on it.
/// </summary>
public class DlgLeagueDinner : DlgPanel
{
}
