using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMessageCenterList: the members the code calls on it.
/// </summary>
public class DlgMessageCenterList : DlgPanel
{
}
