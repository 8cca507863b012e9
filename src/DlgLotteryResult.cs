using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLotteryResult: the members the code calls on it.
/// </summary>
public class DlgLotteryResult : DlgPanel
{
}
