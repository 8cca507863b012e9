using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgChatOfflineFriend: the members the code calls on it.
/// </summary>
public class DlgChatOfflineFriend : DlgPanel
{
}
