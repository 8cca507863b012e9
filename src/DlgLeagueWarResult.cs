using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueWarResult: the members the code calls on it.
/// </summary>
public class DlgLeagueWarResult : DlgPanel
{
}
