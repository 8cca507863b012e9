using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgCampReveal: the members the code calls on it.
/// </summary>
public class DlgCampReveal : DlgPanel
{
}
