using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgArenaChoice: the members the code calls on it.
/// </summary>
public class DlgArenaChoice : DlgActivityBase
{
}
