using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLotteryServant: the members the code calls on it.
/// </summary>
public class DlgLotteryServant : DlgPanel
{
}
