using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgChatInput: the members the code calls on it.
/// </summary>
public class DlgChatInput : DlgChild
{
    public object UnifiedBtn;

    public object ChatSkinBtn;

    public object RedPacketBtn;

    public void StopRecording()
    {
        throw new NotImplementedException();
    }
}
