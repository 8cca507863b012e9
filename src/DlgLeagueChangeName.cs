using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueChangeName: the members the code calls on it.
/// </summary>
public class DlgLeagueChangeName : DlgPanel
{
}
