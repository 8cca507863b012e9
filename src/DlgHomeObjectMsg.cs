using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeObjectMsg: the members the code calls on it.
/// </summary>
public class DlgHomeObjectMsg : DlgPanel
{
}
