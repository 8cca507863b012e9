using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgCampAwardInfo: the members the code calls on it.
/// </summary>
public class DlgCampAwardInfo : DlgPanel
{
}
