using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMaidMain: the members the code calls on it.
/// </summary>
public class DlgMaidMain : DlgPanel
{
}
