using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeBoardPush: the members the code calls on it.
/// </summary>
public class DlgHomeBoardPush : DlgPanel
{
}
