using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgJoinTheCamp: the members the code calls on it.
/// </summary>
public class DlgJoinTheCamp : DlgPanel
{
}
