using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgCampAwardDesc: the members the code calls on it.
/// </summary>
public class DlgCampAwardDesc : DlgPanel
{
}
