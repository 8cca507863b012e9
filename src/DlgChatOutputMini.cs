/*
 * Builds its rows from a copy of the chat manager's full message list, then scrolls to the bottom
 * so the newest line is visible; each row is a DlgChatOutputCell initialised from one message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main screen's mini chat: the latest lines of all channels; a click opens the chat on the
/// last channel used.
/// </summary>
public class DlgChatOutputMini : DlgChild
{
    public DlgScrollView _msgList;
    public DlgButton _openChatBtn;

    private List<ChatMsg> mMsgs = new List<ChatMsg>();

    public override void OnInit()
    {
        base.OnInit();
        if (_openChatBtn != null)
        {
            _openChatBtn.SetOnClickCallback(OnOpenChatClick);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        Refresh();
    }

    public void Refresh()
    {
        UEChatMan chatMan = UEGlobal.GetChatMan();
        // A snapshot, so the cell indexes stay valid until the next Refresh; with no chat manager
        // it is empty.
        mMsgs = chatMan != null ? new List<ChatMsg>(chatMan.GetAllMsgs()) : new List<ChatMsg>();
        if (_msgList != null)
        {
            _msgList.Init(mMsgs.Count, OnCreateMsgCell, null);
            _msgList.UpdateView();
            // Runs after UpdateView so the scroll uses the rebuilt content; passing false is kept
            // as the scroll view's option.
            _msgList.ScrollToBottom(false);
        }
    }

    private void OnCreateMsgCell(DlgGridCell cell, int index)
    {
        // A cell that is not a DlgChatOutputCell, or an index outside the snapshot, is left as it
        // is.
        DlgChatOutputCell output = cell as DlgChatOutputCell;
        if (output != null && index >= 0 && index < mMsgs.Count)
        {
            output.Init(mMsgs[index]);
        }
    }

    private void OnOpenChatClick()
    {
        if (UEGlobal.GetChatMan() != null)
        {
            // Opening the chat is left to the chat manager, which picks the channel itself.
            UEGlobal.GetChatMan().OpenLastSelectChannel();
        }
    }
}
