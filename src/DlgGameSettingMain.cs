using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgGameSettingMain: the members the code calls on it.
/// </summary>
public class DlgGameSettingMain : DlgPanel
{
}
