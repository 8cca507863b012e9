using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgArenaStart: the members the code calls on it.
/// </summary>
public class DlgArenaStart : DlgPanel
{
}
