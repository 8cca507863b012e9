using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgChatInput: the members the code calls on it.
/// </summary>
public class DlgChatInput : DlgChild
{
    public DlgButton UnifiedBtn;

    public DlgButton ChatSkinBtn;

    public DlgButton RedPacketBtn;

    public void StopRecording()
    {
        throw new NotImplementedException();
    }
}
