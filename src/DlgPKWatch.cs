/*
 * Fills two scroll lists, one per PK team, from UEPKWatchMan's member lists, and reads those lists
 * again each time a cell is drawn. RefreshMember redraws one member's row when it can and
 * otherwise rebuilds that team's list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Watching a PK: both teams' members with their hp, as the PK watch manager keeps them.
/// </summary>
public class DlgPKWatch : DlgPanel
{
    public DlgScrollView _leftList;
    public DlgScrollView _rightList;

    DlgScrollView ListOf(UEPKWatchMan.PK_TEAM team)
    {
        // Every team value other than LEFT maps to the right list.
        return team == UEPKWatchMan.PK_TEAM.LEFT ? _leftList : _rightList;
    }

    static List<UEPKMemberInfo> MembersOf(UEPKWatchMan.PK_TEAM team)
    {
        UEPKWatchMan man = UEGlobal.GetPKWatchMan();
        // Null when there is no PK watch manager; callers treat that as an empty team.
        return man != null ? man.GetPKTeamMembers(team) : null;
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateTeamList(UEPKWatchMan.PK_TEAM.LEFT);
        UpdateTeamList(UEPKWatchMan.PK_TEAM.RIGHT);
    }

    public void UpdateTeamList(UEPKWatchMan.PK_TEAM team)
    {
        DlgScrollView list = ListOf(team);
        List<UEPKMemberInfo> members = MembersOf(team);
        if (list != null)
        {
            // The callback captures the team and looks the members up again for each cell, so
            // cells show the manager's current list. The lists get no select callback.
            list.Init(members != null ? members.Count : 0, (cell, index) => ShowMember(cell, team, index), null);
            list.UpdateView();
        }
    }

    void ShowMember(DlgGridCell cell, UEPKWatchMan.PK_TEAM team, int index)
    {
        List<UEPKMemberInfo> members = MembersOf(team);
        if (cell == null || members == null || index < 0 || index >= members.Count)
        {
            return;
        }
        UEPKMemberInfo info = members[index];
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            // A member at 800 of 1000 hp shows as the name, then 800/1000.
            label.text = string.Format("{0} {1}/{2}", UEGlobal.GetPlayerName(info.PlayerID, true), info.CurHp, info.MaxHp);
        }
    }

    public void RefreshMember(UEPKWatchMan.PK_TEAM team, long roleid)
    {
        DlgScrollView list = ListOf(team);
        List<UEPKMemberInfo> members = MembersOf(team);
        if (list == null || members == null)
        {
            return;
        }
        int index = members.FindIndex(m => m.PlayerID == roleid);
        // A missing member (index -1) or a row with no cell falls through to a rebuild of the
        // whole list.
        DlgGridCell cell = index >= 0 ? list.GetCell(index) : null;
        if (cell != null)
        {
            ShowMember(cell, team, index);
        }
        else
        {
            UpdateTeamList(team);
        }
    }

    public void Clear()
    {
        if (_leftList != null)
        {
            // A count of zero with no callbacks empties the list.
            _leftList.Init(0, null, null);
            _leftList.UpdateView();
        }
        if (_rightList != null)
        {
            _rightList.Init(0, null, null);
            _rightList.UpdateView();
        }
    }
}
