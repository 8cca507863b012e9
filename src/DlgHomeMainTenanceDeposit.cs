using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeMainTenanceDeposit: the members the code calls on it.
/// </summary>
public class DlgHomeMainTenanceDeposit : DlgPanel
{
}
