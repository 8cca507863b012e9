using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgVoiceRecording: the members the code calls on it.
/// </summary>
public class DlgVoiceRecording : DlgPanel
{
}
