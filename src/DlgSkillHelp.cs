using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgSkillHelp: the members the code calls on it.
/// </summary>
public class DlgSkillHelp : DlgPanel
{
}
