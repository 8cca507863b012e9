using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgObservePlayerProp: the members the code calls on it.
/// </summary>
public class DlgObservePlayerProp : DlgPanel
{
}
