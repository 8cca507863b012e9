using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgWaiting: the members the code calls on it.
/// </summary>
public class DlgWaiting : DlgPanel
{
}
