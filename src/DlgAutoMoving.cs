using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgAutoMoving: the members the code calls on it.
/// </summary>
public class DlgAutoMoving : DlgChild
{
}
