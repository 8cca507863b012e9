using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgChatOutputMini: the members the code calls on it.
/// </summary>
public class DlgChatOutputMini : DlgChild
{
}
