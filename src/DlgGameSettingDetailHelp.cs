using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgGameSettingDetailHelp: the members the code calls on it.
/// </summary>
public class DlgGameSettingDetailHelp : DlgPanel
{
}
