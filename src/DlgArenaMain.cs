using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgArenaMain: the members the code calls on it.
/// </summary>
public class DlgArenaMain : DlgPanel
{
}
