using System.Collections.Generic;

/// <summary>
/// The chat window: one tab per channel (tab index = the channel's value; whispers show in the
/// friend tab), the messages of the selected channel, an input that sends to it, and the mail
/// list.
/// </summary>
public class DlgChatMain : DlgPanel
{
    public DlgTabView _gridViewTab;
    public DlgScrollView _msgList;
    public UIInput _input;
    public DlgButton _sendBtn;
    public DlgButton _mailBtn;

    /// <summary>
    /// The selected tab; the tab index equals the ChatChannel value.
    /// </summary>
    private int mUserChannel = (int)UENetDef.ChatChannel.WORLD;
    private List<ChatMsg> mMsgs = new List<ChatMsg>();
    /// <summary>
    /// 0 means no friend is chosen. The friend tab then lists nothing and sends nothing.
    /// </summary>
    private long mFriendRoleId = 0;

    public override void OnInit()
    {
        base.OnInit();
        if (_sendBtn != null)
        {
            _sendBtn.SetOnClickCallback(OnSendClick);
        }
        if (_mailBtn != null)
        {
            _mailBtn.SetOnClickCallback(ShowMailList);
        }
        if (_gridViewTab != null)
        {
            // One tab per channel value below COUNT, named in channel order, so tab i is channel
            // i.
            string[] names = new string[(int)UENetDef.ChatChannel.COUNT];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = UEChatMan.GetChannelName((UENetDef.ChatChannel)i);
            }
            _gridViewTab.Init(names, OnSelectTab);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        // Showing the chat also shows its input dialog.
        DlgChatInput input = GetDialog<DlgChatInput>();
        if (input != null)
        {
            input.Show();
        }
        RefreshMsgs();
    }

    public override void OnClose()
    {
        base.OnClose();
        if (UEGlobal.GetChatMan() != null)
        {
            // Closing ends the private talk in the chat manager. mFriendRoleId is kept.
            UEGlobal.GetChatMan().CloseFriendChat();
        }
    }

    private void OnSelectTab(DlgGridCell cell, int index)
    {
        // Choosing the friend tab by hand also opens the friend list. ChatWithFriend does not.
        if (index == (int)UENetDef.ChatChannel.FRIEND)
        {
            SelectFriendTab(true);
        }
        else
        {
            SelectUserChannel(index);
        }
    }

    /// <summary>
    /// Opens the chat on the friend tab with the private talk to this role.
    /// </summary>
    public static void ChatWithFriend(long roleid)
    {
        DlgChatMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgChatMain>(false);
        if (dlg != null)
        {
            // The tab switch refreshes with the previous friend's id. The refresh below shows the
            // new talk once the id is set and the content rebuilt.
            dlg.SelectFriendTab(false);
            dlg.mFriendRoleId = roleid;
            if (UEGlobal.GetChatMan() != null)
            {
                UEGlobal.GetChatMan().RebuildFriendChatContent(roleid);
            }
            dlg.RefreshMsgs();
            // the talk's history: GetMessage_Re rebuilds it
            UEC2SDlv.GetMessage(roleid);
        }
    }


    public void SelectUserChannel(int userChannel)
    {
        mUserChannel = userChannel;
        // A channel value outside the tabs still becomes the channel, but no tab is selected.
        if (_gridViewTab != null && userChannel >= 0 && userChannel < _gridViewTab.GetCellCount())
        {
            _gridViewTab.SelectCell(userChannel, false);
        }
        RefreshMsgs();
    }

    /// <summary>
    /// The friend tab; showFriendList also opens the friend list.
    /// </summary>
    public void SelectFriendTab(bool showFriendList)
    {
        SelectUserChannel((int)UENetDef.ChatChannel.FRIEND);
        if (showFriendList)
        {
            DlgChatFriend friend = UEGlobal.GetUIMan().OpenDialog<DlgChatFriend>(false);
            if (friend != null)
            {
                friend.UpdateView();
            }
        }
    }

    /// <summary>
    /// Only opens the mail list. The selected channel stays as it is.
    /// </summary>
    public void SelectMailTab()
    {
        ShowMailList();
    }

    public void ShowMailList()
    {
        DlgChatMail mail = UEGlobal.GetUIMan().OpenDialog<DlgChatMail>(false);
        if (mail != null)
        {
            mail.UpdateView();
        }
    }

    /// <summary>
    /// Lists the messages of the selected channel (the private talk on the friend tab).
    /// </summary>
    public void RefreshMsgs()
    {
        UEChatMan chatMan = UEGlobal.GetChatMan();
        // This is a fresh list each time. The manager must return lists, not null, because
        // AddRange throws on null.
        mMsgs = new List<ChatMsg>();
        if (chatMan != null)
        {
            if (mUserChannel == (int)UENetDef.ChatChannel.FRIEND)
            {
                if (mFriendRoleId != 0)
                {
                    mMsgs.AddRange(chatMan.GetFriendMsgs(mFriendRoleId));
                }
            }
            else
            {
                mMsgs.AddRange(chatMan.GetChannelMsgs((UENetDef.ChatChannel)mUserChannel));
            }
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
        // A DlgChatOutputCell draws the whole message. Any other cell gets a plain "name:text"
        // label.
        DlgChatOutputCell output = cell as DlgChatOutputCell;
        if (output != null)
        {
            output.Init(mMsgs[index]);
            return;
        }
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            ChatMsg msg = mMsgs[index];
            label.text = msg.playerName + ":" + UEChatMan.ChangeMsgToText(msg.msg);
        }
    }

    /// <summary>
    /// Sends the typed text to the selected channel (privately on the friend tab).
    /// </summary>
    private void OnSendClick()
    {
        UEChatMan chatMan = UEGlobal.GetChatMan();
        if (chatMan == null || _input == null || string.IsNullOrEmpty(_input.value))
        {
            return;
        }
        // On the friend tab with no friend chosen, nothing is sent and the typed text stays.
        bool sent = mUserChannel == (int)UENetDef.ChatChannel.FRIEND
            ? mFriendRoleId != 0 && chatMan.SendPrivateMsg(_input.value, mFriendRoleId)
            : chatMan.SendMsg(_input.value, (UENetDef.ChatChannel)mUserChannel);
        // The input is cleared and the list refreshed only when the send reports success.
        if (sent)
        {
            _input.value = string.Empty;
            RefreshMsgs();
        }
    }
}
