using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgGameSettingDetail: the members the code calls on it.
/// </summary>
public class DlgGameSettingDetail : DlgPanel
{
}
