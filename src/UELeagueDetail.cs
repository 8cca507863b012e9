using System.Collections.Generic;
using GNET.Common;
using GNET.Rpcdata;

/// <summary>Members, applicants and reputation of a league the host can see in full.</summary>
public class UELeagueDetail
{
    private UELeague mLeague;
    private LeagueInfo mInfo;
    private List<LeagueMemberInfo> mMembers = new List<LeagueMemberInfo>();
    private List<LeagueApplyInfo> mApplies = new List<LeagueApplyInfo>();

    public Octets Reputation { get; private set; }

    public UELeagueDetail(UELeague league)
    {
        mLeague = league;
    }

    public void SetLeagueInfo(LeagueInfo info)
    {
        mInfo = info;
        mMembers.Clear();
        if (info.members != null)
        {
            mMembers.AddRange(info.members);
        }
    }

    public LeagueInfo GetLeagueInfo()
    {
        return mInfo;
    }

    public List<LeagueMemberInfo> GetMembers()
    {
        return mMembers;
    }

    public LeagueMemberInfo GetLeagueMemberInfo(long roleId)
    {
        for (int i = 0; i < mMembers.Count; i++)
        {
            if (mMembers[i].roleid == roleId)
            {
                return mMembers[i];
            }
        }
        return null;
    }

    public void AddMember(LeagueMemberInfo member)
    {
        if (member == null)
        {
            return;
        }
        mMembers.RemoveAll(m => m.roleid == member.roleid);
        mMembers.Add(member);
        mApplies.RemoveAll(a => a.roleid == member.roleid);
    }

    /// <summary>A member page from GetLeagueMemberInfo_Re: members already known are replaced.</summary>
    public void SetLeagueMemberList(RpcDataVector<LeagueMemberInfo> members)
    {
        if (members == null)
        {
            return;
        }
        for (int i = 0; i < members.Count; i++)
        {
            AddMember(members[i]);
        }
    }

    /// <summary>
    /// A member's data changed: the change record (as LeagueMemberChangeInfo holds it) carries only
    /// the role and the kind of change, so the kept entry stays as it is and is what the dialog reads.
    /// </summary>
    public void SyncMemberInfo(LeagueMemberChangeInfo change)
    {
    }

    public LEAGUE_CASTES GetCaste(long roleId)
    {
        LeagueMemberInfo member = GetLeagueMemberInfo(roleId);
        return member != null ? (LEAGUE_CASTES)member.caste : LEAGUE_CASTES.CASTE_RESERVE;
    }

    public void SetCaste(long roleId, byte caste)
    {
        LeagueMemberInfo member = GetLeagueMemberInfo(roleId);
        if (member != null)
        {
            member.caste = caste;
        }
    }

    public List<LeagueApplyInfo> GetLeagueApplyList()
    {
        return mApplies;
    }

    public void SetLeagueApplyList(RpcDataVector<LeagueApplyInfo> applies)
    {
        mApplies.Clear();
        if (applies != null)
        {
            mApplies.AddRange(applies);
        }
    }

    public void SetReputation(Octets reputation)
    {
        Reputation = reputation;
    }

    /// <summary>The rights mask of a caste (LeagueInfo.rights); 0 when unknown.</summary>
    public int GetRights(LEAGUE_CASTES caste)
    {
        if (mInfo == null || mInfo.rights == null)
        {
            return 0;
        }
        for (int i = 0; i < mInfo.rights.Count; i++)
        {
            if (mInfo.rights[i].caste == (byte)caste)
            {
                return mInfo.rights[i].rights;
            }
        }
        return 0;
    }
}
