using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgConsole: the members the code calls on it.
/// </summary>
public class DlgConsole : DlgPanel
{
}
