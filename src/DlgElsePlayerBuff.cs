using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgElsePlayerBuff: the members the code calls on it.
/// </summary>
public class DlgElsePlayerBuff : DlgChild
{
}
