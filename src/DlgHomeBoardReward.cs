using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeBoardReward: the members the code calls on it.
/// </summary>
public class DlgHomeBoardReward : DlgPanel
{
}
