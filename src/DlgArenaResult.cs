using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgArenaResult: the members the code calls on it.
/// </summary>
public class DlgArenaResult : DlgPanel
{
}
