/*
 * A panel listing players the host has chatted with temporarily. It opens empty, and on each show
 * it calls GetTempFriendList and then rebuilds its scroll view from the friend manager's sorted
 * list. Picking a player closes this panel, opens the normal chat dialog for that player and
 * rebuilds that friend's chat content.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 临时记录的玩家聊天
/// </summary>
public class DlgChatTempFriend : DlgPanel
{
    public DlgScrollView ChatTempFriendView;


    List<UEFriendMan.TEMP_FRIEND> mTempFriends;

    public override void OnInit()
    {
        base.OnInit();
        if (ChatTempFriendView != null)
        {
            // Initialised with zero cells and no callbacks so the view is empty until UpdateView
            // supplies data.
            ChatTempFriendView.Init(0,null,null);
            ChatTempFriendView.UpdateView(-1);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UEC2SDlv.GetTempFriendList();
        UpdateView();
    }

	protected override void BackButtonOnClick()
	{
		base.BackButtonOnClick();
        UEGlobal.GetUIMan().OpenDialog<DlgChatFriend>(false);
	}
    public void UpdateView()
    {
        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        if (friendMan != null)
        {
            // The list is kept in a field so OnCreateCell indexes the same snapshot whose Count
            // sized the view.
            mTempFriends = friendMan.GetTempFriendSortList();
            ChatTempFriendView.Init(mTempFriends.Count, OnCreateCell, OnSelectCell);
            ChatTempFriendView.UpdateView(-1);
        }
    }

    void OnCreateCell(DlgGridCell cell, int index)
    {
        DlgChatTempFriendCell displayCell = cell as DlgChatTempFriendCell;
        if(displayCell != null)
        {
            displayCell.Init(mTempFriends[index]);
        }
    }

    void OnSelectCell(DlgGridCell cell, int index)
    {
        DlgChatTempFriendCell selectedCell = cell as DlgChatTempFriendCell;
        if (selectedCell != null)
        {
            // Closes this panel before opening the chat dialog, then initialises that dialog with
            // the chosen role and rebuilds the chat content for the role's id.
            Close();
            DlgChatNormal chatDlg = UEGlobal.GetUIMan().OpenDialog<DlgChatNormal>(false);
            if (chatDlg != null)
            {
                chatDlg.Init(selectedCell.RoleBase);
            }
            if (UEGlobal.GetChatMan() != null)
            {
                UEGlobal.GetChatMan().RebuildFriendChatContent(selectedCell.RoleBase.id);
            }

        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mTempFriends = null;
    }
}
