using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueCreate: the members the code calls on it.
/// </summary>
public class DlgLeagueCreate : DlgPanel
{
}
