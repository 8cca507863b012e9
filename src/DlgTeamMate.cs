using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgTeamMate: the members the code calls on it.
/// </summary>
public class DlgTeamMate : DlgPanel
{
}
