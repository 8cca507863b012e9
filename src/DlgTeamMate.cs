/*
 * Lists the members of the host's team and sends team commands through UEC2SDlv. Refresh copies
 * the team's member list and rebuilds the rows; choosing a row stores that member's role id, which
 * the kick and hand-over buttons send.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GNET.Rpcdata;

/// <summary>
/// The host's team: its members (a row picks one); leave, and for the leader kick out, hand over
/// the lead to the member picked, or dismiss the team.
/// </summary>
public class DlgTeamMate : DlgPanel
{
    public DlgScrollView _memberList;
    public DlgButton _leaveBtn;
    public DlgButton _kickBtn;
    public DlgButton _abdicateBtn;
    public DlgButton _dismissBtn;

    private List<TeamMember> mMembers = new List<TeamMember>();
    /// <summary>
    /// Role id of the picked member; 0 when none is picked.
    /// </summary>
    private long mSelectedID;

    public override void OnInit()
    {
        base.OnInit();
        if (_leaveBtn != null)
        {
            _leaveBtn.SetOnClickCallback(UEC2SDlv.TeamLeave);
        }
        if (_kickBtn != null)
        {
            // Kick and hand-over do nothing until a member with a positive id is picked.
            _kickBtn.SetOnClickCallback(() => { if (mSelectedID > 0) UEC2SDlv.TeamKickOut(mSelectedID); });
        }
        if (_abdicateBtn != null)
        {
            _abdicateBtn.SetOnClickCallback(() => { if (mSelectedID > 0) UEC2SDlv.TeamAbdicate(mSelectedID); });
        }
        if (_dismissBtn != null)
        {
            _dismissBtn.SetOnClickCallback(UEC2SDlv.TeamDismiss);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        Refresh();
    }

    public void Refresh()
    {
        UETeam team = UEGlobal.GetTeamMan() != null ? UEGlobal.GetTeamMan().GetHostTeam() : null;
        // With no team manager or no team the list is empty.
        mMembers = team != null ? new List<TeamMember>(team.memberList) : new List<TeamMember>();
        // A picked member no longer in the team is forgotten, so no command goes to a stale id.
        if (mMembers.Find(m => m.roleid == mSelectedID) == null)
        {
            mSelectedID = 0;
        }
        if (_memberList != null)
        {
            _memberList.Init(mMembers.Count, OnCreateCell, OnSelectCell);
            _memberList.UpdateView();
        }
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null && index >= 0 && index < mMembers.Count)
        {
            label.text = UEDataUtil.UnmarshalString(mMembers[index].name);
        }
    }

    private void OnSelectCell(DlgGridCell cell, int index)
    {
        if (index >= 0 && index < mMembers.Count)
        {
            // Stores the id only; no command is sent on selection.
            mSelectedID = mMembers[index].roleid;
        }
    }
}
