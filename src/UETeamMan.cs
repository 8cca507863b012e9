using System.Collections.Generic;
using GNET.Rpcdata;

/// <summary>
/// Teams known to the host: the teams by id, the pending team requests (apply, invite, invite
/// notice) kept with their RPC ids until answered, and the last member infos (hp) received.
/// </summary>
public class UETeamMan
{
    /// <summary>A team request waiting for the host's answer; sid is the RPC id in the session.</summary>
    public class PendingRequest
    {
        public int sid;
        public long roleid;
        public string name;
        public object data;
    }

    private Dictionary<long, UETeam> mTeams = new Dictionary<long, UETeam>();
    private List<PendingRequest> mApplies = new List<PendingRequest>();
    private List<PendingRequest> mInvites = new List<PendingRequest>();
    private Dictionary<long, TeamMemberInfo> mMemberInfos = new Dictionary<long, TeamMemberInfo>();

    public List<PendingRequest> Applies { get { return mApplies; } }
    public List<PendingRequest> Invites { get { return mInvites; } }

    /// <summary>The team of that id; when missing it is created only if bCreate.</summary>
    public UETeam GetTeam(long teamId, bool bCreate = false)
    {
        UETeam team;
        if (mTeams.TryGetValue(teamId, out team))
        {
            return team;
        }
        if (!bCreate)
        {
            return null;
        }
        team = new UETeam(teamId);
        mTeams[teamId] = team;
        return team;
    }

    /// <summary>Someone asks to join the host's team: the host is asked (yes takes them in, no refuses).</summary>
    public void TeamApply(TeamApplyRqstReq data, int sid)
    {
        mApplies.RemoveAll(r => r.roleid == data.applyer_id);
        PendingRequest apply = new PendingRequest { sid = sid, roleid = data.applyer_id, name = UEDataUtil.UnmarshalString(data.name), data = data };
        mApplies.Add(apply);
        string text = string.Format(UEGlobal.GetString("TEAM_APPLY1"), apply.name);
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, text, string.Empty, OnApplyAnswered, apply);
    }

    private void OnApplyAnswered(DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
    {
        PendingRequest apply = info1 as PendingRequest;
        if (apply != null && mApplies.Remove(apply))
        {
            UEC2SDlv.TeamApplyRqst(whichBtn == DlgMsgBox.MB_BUTTON.OK ? (int)GNET.NET_ERROR.ERR_SUCCESS : (int)GNET.NET_ERROR.ERR_TEAM_INVITE_FAILED, apply.sid);
        }
    }

    /// <summary>
    /// Someone invites the host into a team: the host is asked (yes joins, no refuses); a host
    /// already in a team refuses at once.
    /// </summary>
    public void TeamInvited(TeamInviteRqstReq data, int sid)
    {
        mInvites.RemoveAll(r => r.roleid == data.inviter_id);
        PendingRequest invite = new PendingRequest { sid = sid, roleid = data.inviter_id, name = UEDataUtil.UnmarshalString(data.name), data = data };
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && host.Team != null)
        {
            UEC2SDlv.TeamInviteRqst((int)GNET.NET_ERROR.ERR_TEAM_INVITE_FAILED, sid);
            return;
        }
        mInvites.Add(invite);
        string text = string.Format(UEGlobal.GetString("TEAM_INVITE1"), invite.name, UEGlobal.GetHostPlayerName());
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, text, string.Empty, OnInviteAnswered, invite);
    }

    private void OnInviteAnswered(DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
    {
        AnswerInvite(info1 as PendingRequest, whichBtn == DlgMsgBox.MB_BUTTON.OK);
    }

    /// <summary>The host's answer to an invite goes back on its RPC (a refusal as the invite failed).</summary>
    public void AnswerInvite(PendingRequest invite, bool agree)
    {
        if (invite == null || !mInvites.Remove(invite))
        {
            return;
        }
        UEC2SDlv.TeamInviteRqst(agree ? (int)GNET.NET_ERROR.ERR_SUCCESS : (int)GNET.NET_ERROR.ERR_TEAM_INVITE_FAILED, invite.sid);
    }

    /// <summary>A member of the host's team asks the leader to invite someone.</summary>
    public void TeamRequireInvite(TeamInviteNotifyReq data, int sid)
    {
        mInvites.RemoveAll(r => r.sid == sid);
        PendingRequest notice = new PendingRequest { sid = sid, roleid = data.inviter_id, name = UEDataUtil.UnmarshalString(data.name), data = data };
        mInvites.Add(notice);
        string text = string.Format(UEGlobal.GetString("TEAM_INVITE1"), notice.name, UEGlobal.GetHostPlayerName());
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, text, string.Empty, OnRequireInviteAnswered, notice);
    }

    private void OnRequireInviteAnswered(DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
    {
        PendingRequest notice = info1 as PendingRequest;
        if (notice != null && mInvites.Remove(notice))
        {
            UEC2SDlv.TeamInviteNotify(whichBtn == DlgMsgBox.MB_BUTTON.OK ? (int)GNET.NET_ERROR.ERR_SUCCESS : (int)GNET.NET_ERROR.ERR_TEAM_INVITE_FAILED, notice.sid);
        }
    }

    /// <summary>The team the host is in (also before the host's player knows it), else null.</summary>
    public UETeam GetHostTeam()
    {
        long hostId = UEGlobal.GetHostPlayerID();
        foreach (UETeam team in mTeams.Values)
        {
            if (team.IsContainMember(hostId))
            {
                return team;
            }
        }
        return null;
    }

    // the team page is open while the host is in a team
    private void RefreshTeamDlg()
    {
        if (GetHostTeam() != null)
        {
            DlgTeamMate dlg = UEGlobal.GetUIMan().OpenDialog<DlgTeamMate>(false);
            if (dlg != null)
            {
                dlg.Refresh();
            }
        }
        else
        {
            UEGlobal.GetUIMan().CloseDialog<DlgTeamMate>();
        }
    }

    /// <summary>A member joined: a pending apply or invite of that role is answered by it.</summary>
    public void JoinMember(TeamMember member)
    {
        mApplies.RemoveAll(r => r.roleid == member.roleid);
        if (member.roleid == UEGlobal.GetHostPlayerID())
        {
            mInvites.Clear();
        }
        RefreshTeamDlg();
    }

    /// <summary>The team changed (join, leave, list): a team left with no member is dropped.</summary>
    public void TeamInfoUpdata()
    {
        List<long> empty = new List<long>();
        foreach (KeyValuePair<long, UETeam> kv in mTeams)
        {
            if (kv.Value.memberList.Count == 0)
            {
                empty.Add(kv.Key);
            }
        }
        for (int i = 0; i < empty.Count; i++)
        {
            mTeams.Remove(empty[i]);
        }
        RefreshTeamDlg();
    }

    /// <summary>The host's team has a new leader: requests to the old leader are void.</summary>
    public void TeamAbdicate(long newLeaderId)
    {
        if (newLeaderId != UEGlobal.GetHostPlayerID())
        {
            mApplies.Clear();
        }
    }

    public void RefreshMemberInfo(GNET.TeamMemberInfoNotify rqst)
    {
        for (int i = 0; i < rqst.infos.Count; i++)
        {
            TeamMemberInfo info = rqst.infos[i];
            mMemberInfos[info.roleid] = info;
        }
    }

    public TeamMemberInfo GetMemberInfo(long roleId)
    {
        TeamMemberInfo info;
        return mMemberInfos.TryGetValue(roleId, out info) ? info : null;
    }

    public void RefreshMember(long roleId)
    {
        UEPlayer player = UEGlobal.GetPlayer(roleId);
        if (player != null)
        {
            player.UpdateHeadTeamFlag();
        }
    }

    public void TeamOnOffLine(long roleId, int lineId)
    {
        if (lineId == UEGlobal.INVALID_LINE_ID)
        {
            mMemberInfos.Remove(roleId);
        }
    }

    public void Release()
    {
        mTeams.Clear();
        mApplies.Clear();
        mInvites.Clear();
        mMemberInfos.Clear();
    }
}
