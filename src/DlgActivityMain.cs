using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgActivityMain: the members the code calls on it.
/// </summary>
public class DlgActivityMain : DlgPanel
{
}
