using System.Collections.Generic;

/// <summary>
/// The friend list of the chat window; choosing a friend opens the private talk with them.
/// </summary>
public class DlgChatFriend : DlgPanel
{
    public DlgScrollView _friendList;

    private List<UEFriendMan.FRIEND> mFriends = new List<UEFriendMan.FRIEND>();

    public List<UEFriendMan.FRIEND> GetFriends()
    {
        return mFriends;
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    public void UpdateView()
    {
        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        List<UEFriendMan.FRIEND> friends = friendMan != null ? friendMan.GetFriendList() : null;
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
        if (index >= 0 && index < mFriends.Count)
        {
            DlgChatMain.ChatWithFriend(mFriends[index].id);
        }
    }
}
