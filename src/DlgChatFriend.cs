/*
 * Shows the friend manager's list as a scroll view. OnShow asks the server for mail and friend
 * data and draws at once from what the manager already holds, so the reply's list appears only
 * once UpdateView runs again. UpdateView snapshots that list into mFriends, and the scroll view's
 * create and select callbacks both index into that snapshot.
 */
using System.Collections.Generic;

/// <summary>
/// The friend list of the chat window (asked of the server when shown); choosing a friend opens
/// the private talk with them and the actions on them. Its buttons open the temporary friends,
/// the black list, the enemies and (where the district opens them) the account-friend invites.
/// </summary>
public class DlgChatFriend : DlgPanel
{
    public DlgScrollView _friendList;
    public DlgButton _tempFriendBtn;
    public DlgButton _blackBtn;
    public DlgButton _foeBtn;
    public DlgButton _inviteBtn;

    private List<UEFriendMan.FRIEND> mFriends = new List<UEFriendMan.FRIEND>();

    public override void OnInit()
    {
        base.OnInit();
        if (_tempFriendBtn != null)
        {
            _tempFriendBtn.SetOnClickCallback(() => UEGlobal.GetUIMan().OpenDialog<DlgChatTempFriend>(false));
        }
        if (_blackBtn != null)
        {
            _blackBtn.SetOnClickCallback(() => UEGlobal.GetUIMan().OpenDialog<DlgChatBlack>(false));
        }
        if (_foeBtn != null)
        {
            _foeBtn.SetOnClickCallback(() => UEGlobal.GetUIMan().OpenDialog<DlgChatFoe>(false));
        }
        if (_inviteBtn != null)
        {
            _inviteBtn.SetOnClickCallback(() => UEGlobal.GetUIMan().OpenDialog<DlgChatKakaoFriendInvite>(false));
            // The invite button keeps its click callback but is visible only where the district
            // config opens account friends.
            _inviteBtn.Show(UEDistrictConf.IsAccountFriendFuncOpen());
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        // The request is not awaited, so the next line draws the list from before the reply.
        UEC2SDlv.GetMailAndFriendData();
        UpdateView();
    }

    public void UpdateView()
    {
        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        List<UEFriendMan.FRIEND> friends = friendMan != null ? friendMan.GetFriendList() : null;
        // A copy keeps the cell count and the indexes in step even if the manager's list changes
        // later; a missing manager or list gives zero cells.
        mFriends = friends != null ? new List<UEFriendMan.FRIEND>(friends) : new List<UEFriendMan.FRIEND>();
        if (_friendList != null)
        {
            _friendList.Init(mFriends.Count, OnCreateFriendCell, OnSelectFriendCell);
            _friendList.UpdateView();
        }
    }

    private void OnCreateFriendCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mFriends.Count)
        {
            return;
        }
        // Cells of the chat-role kind fill themselves from the whole friend record; any other cell
        // shows only the name in its first label.
        DlgChatRoleCellBase roleCell = cell as DlgChatRoleCellBase;
        if (roleCell != null)
        {
            roleCell.Init(mFriends[index]);
            return;
        }
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            label.text = mFriends[index].name;
        }
    }

    private void OnSelectFriendCell(DlgGridCell cell, int index)
    {
        // Out-of-range indexes, such as those from a stale cell after a smaller refresh, are
        // ignored.
        if (index >= 0 && index < mFriends.Count)
        {
            DlgChatNormal.OpenTalk(mFriends[index]);
        }
    }
}
