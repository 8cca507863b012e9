using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgTeamNearPlayer: the members the code calls on it.
/// </summary>
public class DlgTeamNearPlayer : DlgPanel
{
}
