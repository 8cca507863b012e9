using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgSkillPerfusionTab: the members the code calls on it.
/// </summary>
public class DlgSkillPerfusionTab : DlgPanel
{
}
