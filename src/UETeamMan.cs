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

    /// <summary>Someone asks to join the host's team.</summary>
    public void TeamApply(TeamApplyRqstReq data, int sid)
    {
        mApplies.RemoveAll(r => r.roleid == data.applyer_id);
        mApplies.Add(new PendingRequest { sid = sid, roleid = data.applyer_id, name = UEDataUtil.UnmarshalString(data.name), data = data });
    }

    /// <summary>Someone invites the host into a team.</summary>
    public void TeamInvited(TeamInviteRqstReq data, int sid)
    {
        mInvites.RemoveAll(r => r.roleid == data.inviter_id);
        mInvites.Add(new PendingRequest { sid = sid, roleid = data.inviter_id, name = UEDataUtil.UnmarshalString(data.name), data = data });
    }

    /// <summary>A member of the host's team asks the leader to invite someone.</summary>
    public void TeamRequireInvite(TeamInviteNotifyReq data, int sid)
    {
        mInvites.RemoveAll(r => r.sid == sid);
        mInvites.Add(new PendingRequest { sid = sid, roleid = data.inviter_id, name = UEDataUtil.UnmarshalString(data.name), data = data });
    }

    /// <summary>A member joined: a pending apply or invite of that role is answered by it.</summary>
    public void JoinMember(TeamMember member)
    {
        mApplies.RemoveAll(r => r.roleid == member.roleid);
        if (member.roleid == UEGlobal.GetHostPlayerID())
        {
            mInvites.Clear();
        }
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
