using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgCampAwardExpain: the members the code calls on it.
/// </summary>
public class DlgCampAwardExpain : DlgPanel
{
}
