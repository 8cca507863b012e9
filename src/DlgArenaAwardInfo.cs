using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgArenaAwardInfo: the members the code calls on it.
/// </summary>
public class DlgArenaAwardInfo : DlgPanel
{
}
