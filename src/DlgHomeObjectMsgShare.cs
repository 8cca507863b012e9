using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeObjectMsgShare: the members the code calls on it.
/// </summary>
public class DlgHomeObjectMsgShare : DlgPanel
{
}
