/*
 * Fills a scroll view from the friend manager's black list, then sends a removal request by role
 * id when a row is chosen; the list is rebuilt on each UpdateView call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GNET.Rpcdata;

/// <summary>
/// The black list of the chat window, asked of the server when shown; choosing a role takes it
/// off the list.
/// </summary>
public class DlgChatBlack : DlgPanel
{
    public DlgScrollView _blackList;

    /// <summary>
    /// The list the cell callbacks index into; it is replaced on each UpdateView, and cells are
    /// only valid for the list they were built from.
    /// </summary>
    private List<BlackInfo> mBlacks = new List<BlackInfo>();

    public override void OnShow()
    {
        base.OnShow();
        UEC2SDlv.GetBlackList();
        // Shows whatever the friend manager holds right now; the server's answer to the request
        // above is not waited for.
        UpdateView();
    }

    public void UpdateView()
    {
        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        mBlacks = friendMan != null ? friendMan.GetBlackList() : new List<BlackInfo>();
        if (_blackList != null)
        {
            _blackList.Init(mBlacks.Count, OnCreateCell, OnSelectCell);
            _blackList.UpdateView();
        }
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        // Indexes outside the current list leave the cell's label unchanged.
        if (label != null && index >= 0 && index < mBlacks.Count)
        {
            label.text = UEDataUtil.UnmarshalString(mBlacks[index].name);
        }
    }

    private void OnSelectCell(DlgGridCell cell, int index)
    {
        if (index >= 0 && index < mBlacks.Count)
        {
            // Only the request is sent; this list is not changed here, so the row stays until the
            // next UpdateView.
            UEC2SDlv.DelFromBlackList(mBlacks[index].roleid);
        }
    }
}
