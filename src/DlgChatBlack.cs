using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgChatBlack: the members the code calls on it.
/// </summary>
public class DlgChatBlack : DlgPanel
{
}
