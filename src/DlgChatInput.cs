using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The input part of the chat dialogs: its buttons open the chat skins and the red packets.
/// </summary>
public class DlgChatInput : DlgChild
{
    public DlgButton UnifiedBtn;

    public DlgButton ChatSkinBtn;

    public DlgButton RedPacketBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (ChatSkinBtn != null)
        {
            ChatSkinBtn.SetOnClickCallback(OnChatSkinClick);
        }
        if (RedPacketBtn != null)
        {
            RedPacketBtn.SetOnClickCallback(OnRedPacketClick);
        }
    }

    private void OnChatSkinClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgChatSkin>(false);
    }

    private void OnRedPacketClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgRedPacketMain>(false);
    }

    /// <summary>
    /// Forced stop of a voice recording (leaving the chat, a call coming in ...): the voice
    /// service stops with no callback, so the clip is discarded rather than sent.
    /// </summary>
    public void StopRecording()
    {
        YunvaMan._instance.StopAudioRecord(null);
    }
}
