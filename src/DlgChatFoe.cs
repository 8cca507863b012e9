/*
 * Shows the host's enemies by name in a scroll view, built from a copy of the friend manager's
 * enemy list; the rows have no select action.
 */
using System.Collections.Generic;
using GNET.Rpcdata;

/// <summary>
/// The enemy list of the chat window, asked of the server when shown.
/// </summary>
public class DlgChatFoe : DlgPanel
{
    public DlgScrollView _foeList;

    /// <summary>
    /// A snapshot the cells index into, replaced wholesale on each UpdateView.
    /// </summary>
    private List<EnemyInfo> mFoes = new List<EnemyInfo>();

    public List<EnemyInfo> GetFoes()
    {
        // Returns the snapshot itself, so a caller's edits to it change what later cell builds
        // read.
        return mFoes;
    }

    public override void OnShow()
    {
        base.OnShow();
        UEC2SDlv.GetEnemyInfo(UEGlobal.GetHostPlayerID());
        UpdateView();
    }

    public void UpdateView()
    {
        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        List<EnemyInfo> foes = friendMan != null ? friendMan.GetEnemyList() : null;
        // Copying keeps the cell indexes fixed until the next UpdateView; with no manager or no
        // list, the snapshot is empty.
        mFoes = foes != null ? new List<EnemyInfo>(foes) : new List<EnemyInfo>();
        if (_foeList != null)
        {
            // Passing null for the select callback leaves rows with no click action.
            _foeList.Init(mFoes.Count, OnCreateFoeCell, null);
            _foeList.UpdateView();
        }
    }

    private void OnCreateFoeCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mFoes.Count)
        {
            return;
        }
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            label.text = UEDataUtil.UnmarshalString(mFoes[index].name);
        }
    }
}
