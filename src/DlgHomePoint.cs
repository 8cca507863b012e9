using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomePoint: the members the code calls on it.
/// </summary>
public class DlgHomePoint : DlgPanel
{
}
