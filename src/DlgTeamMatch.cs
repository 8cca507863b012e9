/*
 * Shows a team dungeon match found by the team dungeon manager and lets the host accept or refuse
 * it. Every refresh reads the match afresh through GetMatch, so the panel keeps no copy of it
 * beyond the member list. OnShow runs RefreshDungeonInfo, which sets the dungeon name and then
 * refreshes the members and the buttons. The accept and refuse buttons both go through Answer,
 * which sends the choice to the manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GNET.Rpcdata;

/// <summary>
/// A team dungeon matched (the team platform's MatchOkInfo): the dungeon, each matched member and
/// whether they accepted, and the accept/refuse buttons while the host has not answered.
/// </summary>
public class DlgTeamMatch : DlgPanel
{
    public UILabel _dungeonName;
    public DlgScrollView _memberList;
    public DlgButton _agreeBtn;
    public DlgButton _refuseBtn;

    /// <summary>
    /// Snapshot of the match's members, read by index when each list cell is built.
    /// </summary>
    private List<PlatformMemberInfo> mMembers = new List<PlatformMemberInfo>();

    public override void OnInit()
    {
        base.OnInit();
        if (_agreeBtn != null)
        {
            _agreeBtn.SetOnClickCallback(OnAgreeClick);
        }
        if (_refuseBtn != null)
        {
            _refuseBtn.SetOnClickCallback(OnRefuseClick);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        RefreshDungeonInfo();
    }

    /// <summary>
    /// Null when the team dungeon manager is missing or has no matched info.
    /// </summary>
    private static UETeamPlatformBaseMan.RegisterInfo GetMatch()
    {
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        return man != null ? man.MatchOkInfo : null;
    }

    public void RefreshDungeonInfo()
    {
        UETeamPlatformBaseMan.RegisterInfo info = GetMatch();
        if (info == null)
        {
            return;
        }
        if (_dungeonName != null)
        {
            // A dungeon with no config shows an empty name.
            DYNAMIC_INSTANCE_CONFIG conf = UEDataUtil.GetDungeonConfig(info.instanceId);
            _dungeonName.text = conf != null ? conf.name : string.Empty;
        }
        RefreshMemberState();
        RefreshBtnState();
    }

    /// <summary>The matched members, each marked accepted or waiting.</summary>
    public void RefreshMemberState()
    {
        UETeamPlatformBaseMan.RegisterInfo info = GetMatch();
        mMembers = new List<PlatformMemberInfo>();
        if (info != null && info.Memberlist != null)
        {
            mMembers.AddRange(info.Memberlist);
        }
        if (_memberList != null)
        {
            // The list is rebuilt with one cell a member; an empty or missing member list gives
            // zero cells.
            _memberList.Init(mMembers.Count, OnCreateMemberCell, null);
            _memberList.UpdateView();
        }
    }

    /// <summary>Whether the member accepted the match.</summary>
    public bool IsAccepted(long roleId)
    {
        UETeamPlatformBaseMan.RegisterInfo info = GetMatch();
        if (info == null || info.Acceptlist == null)
        {
            return false;
        }
        for (int i = 0; i < info.Acceptlist.Count; i++)
        {
            if (info.Acceptlist[i] != null && info.Acceptlist[i].roleid == roleId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>The buttons show until the host has answered.</summary>
    public void RefreshBtnState()
    {
        UETeamPlatformBaseMan.RegisterInfo info = GetMatch();
        // True only while the match is in the MatchOk state and the host's id is not in the accept
        // list; both buttons show or hide together.
        bool answer = info != null && info.state == UETeamPlatformBaseMan.TeamPlatform_STATE.MatchOk
            && !IsAccepted(UEGlobal.GetHostPlayerID());
        if (_agreeBtn != null)
        {
            _agreeBtn.Show(answer);
        }
        if (_refuseBtn != null)
        {
            _refuseBtn.Show(answer);
        }
    }

    private void OnCreateMemberCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mMembers.Count)
        {
            return;
        }
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            PlatformMemberInfo member = mMembers[index];
            // A row shows the member's name and level, separated by a space.
            label.text = UEDataUtil.UnmarshalString(member.name) + " " + member.level;
        }
    }

    private void Answer(bool agree)
    {
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        UETeamPlatformBaseMan.RegisterInfo info = GetMatch();
        if (man == null || info == null)
        {
            return;
        }
        // The dungeon, team and pool ids come from the current match.
        man.DoMatchEnter(agree, info.instanceId, info.TeamId, info.PoolId);
        // Only an agreement refreshes the buttons here; a refusal leaves them as they are.
        if (agree)
        {
            RefreshBtnState();
        }
    }

    private void OnAgreeClick()
    {
        Answer(true);
    }

    private void OnRefuseClick()
    {
        Answer(false);
    }
}
