using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgSkillSequence: the members the code calls on it.
/// </summary>
public class DlgSkillSequence : DlgChild
{
}
