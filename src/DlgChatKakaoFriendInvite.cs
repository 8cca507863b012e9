/*
 * Lists the account invites held by the friend manager in a scroll view and sends an invite for
 * the account id typed into the input field.
 */
using System.Collections.Generic;
using GNET.Rpcdata;

/// <summary>
/// The account-friend invites of the chat: the accounts invited (asked of the server when shown),
/// and an account id typed in to invite.
/// </summary>
public class DlgChatKakaoFriendInvite : DlgPanel
{
    public DlgScrollView _inviteList;
    public UIInput _accountInput;
    public DlgButton _inviteBtn;

    /// <summary>
    /// A copy of the manager's invites that the cells index into, rebuilt on each UpdateView.
    /// </summary>
    private List<HestiaAccountInviteInfo> mInvites = new List<HestiaAccountInviteInfo>();

    public override void OnInit()
    {
        base.OnInit();
        if (_inviteBtn != null)
        {
            _inviteBtn.SetOnClickCallback(OnInviteClick);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UEC2SDlv.GetAccountInviteInfo();
        // Shows the invites held now, without waiting for the answer to the request just sent.
        UpdateView();
    }

    public void UpdateView()
    {
        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        mInvites = friendMan != null ? new List<HestiaAccountInviteInfo>(friendMan.GetAccountInvites()) : new List<HestiaAccountInviteInfo>();
        if (_inviteList != null)
        {
            _inviteList.Init(mInvites.Count, OnCreateCell, null);
            _inviteList.UpdateView();
        }
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        // A cell outside the current list keeps its old label text.
        if (label != null && index >= 0 && index < mInvites.Count)
        {
            label.text = UEDataUtil.UnmarshalString(mInvites[index].name);
        }
    }

    private void OnInviteClick()
    {
        // An empty input sends nothing; the text is sent exactly as typed, without trimming.
        if (_accountInput != null && !string.IsNullOrEmpty(_accountInput.value))
        {
            UEC2SDlv.SendInviteKakaoFriend(_accountInput.value);
            // The field is cleared as soon as the invite is sent, before any server answer.
            _accountInput.value = string.Empty;
        }
    }
}
