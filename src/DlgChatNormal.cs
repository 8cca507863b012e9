using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The private talk with one role (a friend or a temporary friend): its name, the lines of the
/// conversation, and the input (DlgChatInput's text) that sends to them; the flower button opens
/// the flowers to give them.
/// </summary>
public class DlgChatNormal : DlgPanel
{
    public UILabel _nameLabel;
    public DlgScrollView _msgList;
    public UIInput _input;
    public DlgButton _sendBtn;
    public DlgButton _flowerBtn;

    private long mPlayerID;
    private List<ChatMsg> mMsgs = new List<ChatMsg>();

    public long PlayerID
    {
        get { return mPlayerID; }
    }

    public override void OnInit()
    {
        base.OnInit();
        if (_sendBtn != null)
        {
            _sendBtn.SetOnClickCallback(OnSendClick);
        }
        if (_flowerBtn != null)
        {
            _flowerBtn.SetOnClickCallback(OnFlowerClick);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        DlgChatInput input = GetDialog<DlgChatInput>();
        if (input != null)
        {
            input.Show();
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        if (UEGlobal.GetChatMan() != null)
        {
            UEGlobal.GetChatMan().CloseFriendChat();
        }
    }

    /// <summary>Opens the talk with a role of the friend lists, and the actions on them.</summary>
    public static void OpenTalk(UEFriendMan.ROLE_BASE roleBase)
    {
        DlgChatNormal chatDlg = UEGlobal.GetUIMan().OpenDialog<DlgChatNormal>(false);
        if (chatDlg != null)
        {
            chatDlg.Init(roleBase);
        }
    }

    public void Init(UEFriendMan.ROLE_BASE roleBase)
    {
        if (roleBase == null)
        {
            return;
        }
        if (_nameLabel != null)
        {
            _nameLabel.text = roleBase.GetName();
        }
        SelectPlayer(roleBase.id);
        DlgFriendOperation operation = GetDialog<DlgFriendOperation>();
        if (operation != null)
        {
            operation.Show();
            operation.Init(roleBase.IsGameFriend() ? DlgFriendOperation.OperType.Friend
                : roleBase is UEFriendMan.TEMP_FRIEND ? DlgFriendOperation.OperType.TempFriend : DlgFriendOperation.OperType.Normal,
                roleBase.id, roleBase.GetName());
        }
    }

    /// <summary>The talk with that role becomes the open one, its lines show and its history is asked for.</summary>
    public void SelectPlayer(long playerID)
    {
        mPlayerID = playerID;
        if (UEGlobal.GetChatMan() != null && playerID > 0)
        {
            UEGlobal.GetChatMan().RebuildFriendChatContent(playerID);
            UEC2SDlv.GetMessage(playerID);
        }
        RefreshMsgs();
    }

    /// <summary>Shows the lines of the open talk.</summary>
    public void RefreshMsgs()
    {
        UEChatMan chatMan = UEGlobal.GetChatMan();
        mMsgs = new List<ChatMsg>();
        if (chatMan != null && mPlayerID > 0)
        {
            mMsgs.AddRange(chatMan.GetFriendMsgs(mPlayerID));
        }
        if (_msgList != null)
        {
            _msgList.Init(mMsgs.Count, OnCreateMsgCell, null);
            _msgList.UpdateView();
        }
    }

    private void OnCreateMsgCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mMsgs.Count)
        {
            return;
        }
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            label.text = mMsgs[index].GetShowPlayerName(false, true) + ":" + UEChatMan.ChangeMsgToText(mMsgs[index].msg);
        }
    }

    private void OnFlowerClick()
    {
        DlgFlowerGive flower = UEGlobal.GetUIMan().OpenDialog<DlgFlowerGive>(false);
        if (flower != null && mPlayerID > 0)
        {
            flower.SetTarget(mPlayerID, _nameLabel != null ? _nameLabel.text : string.Empty);
        }
    }

    private void OnSendClick()
    {
        UEChatMan chatMan = UEGlobal.GetChatMan();
        if (chatMan == null || _input == null || string.IsNullOrEmpty(_input.value) || mPlayerID <= 0)
        {
            return;
        }
        if (chatMan.SendPrivateMsg(_input.value, mPlayerID))
        {
            _input.value = string.Empty;
            RefreshMsgs();
        }
    }
}
