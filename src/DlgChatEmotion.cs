using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgChatEmotion: the members the code calls on it.
/// </summary>
public class DlgChatEmotion : DlgPanel
{
}
