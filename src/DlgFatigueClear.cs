using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgFatigueClear: the members the code calls on it.
/// </summary>
public class DlgFatigueClear : DlgPanel
{
}
