using System.Collections.Generic;
using GNET.Common;
using GNET.Rpcdata;

/// <summary>
/// One team as the client knows it: id, leader, type and the member list given by the team protocols.
/// </summary>
public class UETeam
{
    /// <summary>Team type sent in TeamListNotify.team_type.</summary>
    public enum Team_Type
    {
        NORMAL = 0,
    }

    private long mTeamId;
    private long mLeaderId;
    private Team_Type mType = Team_Type.NORMAL;
    public List<TeamMember> memberList = new List<TeamMember>();

    public UETeam(long teamId)
    {
        mTeamId = teamId;
    }

    public long GetTeamId()
    {
        return mTeamId;
    }

    public long GetLeaderId()
    {
        return mLeaderId;
    }

    public void SetLeaderId(long leaderId)
    {
        mLeaderId = leaderId;
    }

    public Team_Type GetTeamType()
    {
        return mType;
    }

    public bool IsContainMember(long roleId)
    {
        return GetMemberById(roleId) != null;
    }

    public TeamMember GetMemberById(long roleId)
    {
        for (int i = 0; i < memberList.Count; i++)
        {
            if (memberList[i].roleid == roleId)
            {
                return memberList[i];
            }
        }
        return null;
    }

    /// <summary>Adds a member; one already in the list is replaced.</summary>
    public void AddMember(TeamMember member)
    {
        if (member == null)
        {
            return;
        }
        RemoveMember(member.roleid);
        memberList.Add(member);
    }

    /// <summary>Removes a member; its loaded player is in no team then.</summary>
    public void RemoveMember(long roleId)
    {
        memberList.RemoveAll(m => m.roleid == roleId);
        UEPlayer player = UEGlobal.GetPlayer(roleId);
        if (player != null && player.Team == this)
        {
            player.Team = null;
        }
    }

    /// <summary>The team is gone: no members (their loaded players in no team), no leader.</summary>
    public void Dismiss()
    {
        while (memberList.Count > 0)
        {
            RemoveMember(memberList[0].roleid);
        }
        mLeaderId = 0;
    }

    /// <summary>Replaces the whole team data with the full list of a TeamListNotify.</summary>
    public void TeamUpdata(long teamId, long leaderId, Team_Type type, RpcDataVector<TeamMember> members)
    {
        mTeamId = teamId;
        mLeaderId = leaderId;
        mType = type;
        memberList.Clear();
        if (members != null)
        {
            for (int i = 0; i < members.Count; i++)
            {
                memberList.Add(members[i]);
            }
        }
    }

    /// <summary>Level, league and profession of a member changed (TeamMemberNotify).</summary>
    public void RefreshMember(long roleId, byte level, long leagueId, byte prof)
    {
        UEPlayer player = UEGlobal.GetPlayer(roleId);
        if (player != null)
        {
            player.Level = level;
            player.Profession = prof;
        }
    }
}
