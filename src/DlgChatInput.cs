using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgChatInput : DlgChild
{
    public DlgButton UnifiedBtn;

    public DlgButton ChatSkinBtn;

    public DlgButton RedPacketBtn;

    /// <summary>
    /// Forced stop of a voice recording (leaving the chat, a call coming in ...): the voice
    /// service stops with no callback, so the clip is discarded rather than sent.
    /// </summary>
    public void StopRecording()
    {
        YunvaMan._instance.StopAudioRecord(null);
    }
}
