using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgCameraMove: the members the code calls on it.
/// </summary>
public class DlgCameraMove : DlgPanel
{
}
