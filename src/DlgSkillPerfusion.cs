using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgSkillPerfusion: the members the code calls on it.
/// </summary>
public class DlgSkillPerfusion : DlgPanel
{
}
