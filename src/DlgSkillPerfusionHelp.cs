using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgSkillPerfusionHelp: the members the code calls on it.
/// </summary>
public class DlgSkillPerfusionHelp : DlgPanel
{
}
