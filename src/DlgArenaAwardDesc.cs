using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgArenaAwardDesc: the members the code calls on it.
/// </summary>
public class DlgArenaAwardDesc : DlgPanel
{
}
