using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueJoinOrCreate: the members the code calls on it.
/// </summary>
public class DlgLeagueJoinOrCreate : DlgPanel
{
}
