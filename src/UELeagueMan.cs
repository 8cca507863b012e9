using System.Collections.Generic;
using GNET.Rpcdata;

/// <summary>
/// The leagues the client knows, by id: the host's league in full and the others from brief
/// replies and league list pages, plus the league requests the dialogs send.
/// </summary>
public class UELeagueMan
{
    private Dictionary<long, UELeague> mLeagues = new Dictionary<long, UELeague>();

    /// <summary>Page of the league list shown, and the number of pages.</summary>
    public uint PageNum { get; set; }
    public uint PageTotal { get; set; }

    public bool Init()
    {
        return true;
    }

    public void Tick(uint delTime)
    {
    }

    public UELeague GetLeague(long leagueId)
    {
        UELeague league;
        return mLeagues.TryGetValue(leagueId, out league) ? league : null;
    }

    private UELeague GetOrCreate(long leagueId)
    {
        UELeague league = GetLeague(leagueId);
        if (league == null)
        {
            league = new UELeague(leagueId);
            mLeagues[leagueId] = league;
        }
        return league;
    }

    public string GetLeagueName(long leagueId)
    {
        UELeague league = GetLeague(leagueId);
        return league != null ? league.GetName() : string.Empty;
    }

    /// <summary>Forgets the listed leagues; the host's league stays.</summary>
    public void Clear()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        long hostLeagueId = host != null ? host.GetLeagueID() : 0;
        UELeague hostLeague = GetLeague(hostLeagueId);
        mLeagues.Clear();
        if (hostLeague != null)
        {
            mLeagues[hostLeagueId] = hostLeague;
        }
    }

    public void OnLeagueDataReceived(LeagueInfo info)
    {
        if (info != null)
        {
            GetOrCreate(info.league_id).SetDetail(info);
        }
    }

    public void OnLeagueDataReceived(LeagueBasicInfo info)
    {
        if (info != null)
        {
            UELeague league = GetOrCreate(info.league_id);
            league.SetBrief(UEDataUtil.UnmarshalString(info.name), info.level);
            league.MemberCount = info.member_count;
        }
    }

    public void OnLeagueDataReceived(LeagueBriefInfo info)
    {
        if (info != null)
        {
            GetOrCreate(info.league_id).SetBrief(UEDataUtil.UnmarshalString(info.name), info.level);
        }
    }

    public void RequestHostPlayerLeague()
    {
        UEC2SDlv.GetLeague();
    }

    /// <summary>Brief data of another player's league.</summary>
    public void RequestElsePlayerLeague(long leagueId)
    {
        GetOrCreate(leagueId);
        UEC2SDlv.GetLeagueBriefInfo(leagueId);
    }

    /// <summary>A page of the apply list.</summary>
    public void RequestLeagueApplyList(uint page)
    {
        UEC2SDlv.GetLeagueApplyList(page);
    }

    // the dialogs keep their page as an int
    public void RequestLeagueApplyList(int page)
    {
        RequestLeagueApplyList((uint)page);
    }

    public void RequestLeagueMemberList(uint page)
    {
        UEC2SDlv.GetLeagueMemberList(page);
    }

    public void RequestLeagueMemberList(int page)
    {
        RequestLeagueMemberList((uint)page);
    }

    public void RequestLeagueInvite(long roleId)
    {
        UEC2SDlv.LeagueInvite(roleId);
    }

    public void RequestAgreeJoinLeague(long leagueId, long inviterId, bool agree)
    {
        UEC2SDlv.AgreeJoinLeague(leagueId, inviterId, agree);
    }
}
