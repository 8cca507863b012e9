using GNET.Rpcdata;

/// <summary>
/// One league (guild) as the client knows it: its brief data (id, name, level) from any league
/// reply, and for the host's league the detail (members, applicants, rights) from LeagueGet_Re.
/// </summary>
public class UELeague
{
    public enum LeagueDataState
    {
        DATA_NONE = 0,
        DATA_BRIEF = 1,
        DATA_DETAILED = 2,
    }

    public long mID;
    private string mName = string.Empty;
    private int mLevel;
    private uint mStatus;
    private string mAnnounceInner = string.Empty;
    private LeagueDataState mDataState = LeagueDataState.DATA_NONE;
    private UELeagueDetail mDetail;
    private LeagueMemberInfo mHostInfo;

    public int MemberCount { get; set; }
    public uint MemberPageNow { get; set; }
    public uint MemberPageTotal { get; set; }
    public uint ApplyPageNow { get; set; }
    public uint ApplyPageTotal { get; set; }
    /// <summary>A join request came that the leaders have not looked at yet.</summary>
    public bool NewRequestJoin { get; set; }
    /// <summary>Funds and reputation given with the last level-up.</summary>
    public int LevelUpParam1 { get; private set; }
    public int LevelUpParam2 { get; private set; }

    public UELeague(long id)
    {
        mID = id;
    }

    public long GetId()
    {
        return mID;
    }

    public string GetName()
    {
        return mName;
    }

    public void SetName(string name)
    {
        mName = name ?? string.Empty;
    }

    public int GetLevel()
    {
        return mLevel;
    }

    public uint GetLeagueStatus()
    {
        return mStatus;
    }

    public void SetLeagueStatus(uint status)
    {
        mStatus = status;
    }

    public string GetAnnounce_Inner()
    {
        return mAnnounceInner;
    }

    public void SetAnnounce_Inner(string announce)
    {
        mAnnounceInner = announce ?? string.Empty;
    }

    public LeagueDataState GetDataState()
    {
        return mDataState;
    }

    public bool IsBriefReady()
    {
        return mDataState != LeagueDataState.DATA_NONE;
    }

    public UELeagueDetail GetDetail()
    {
        return mDetail;
    }

    public LeagueMemberInfo GetHostInfo()
    {
        return mHostInfo;
    }

    public void SetHostInfo(LeagueMemberInfo info)
    {
        mHostInfo = info;
    }

    public void LeagueLevelUp(short level, int param1, int param2)
    {
        mLevel = level;
        LevelUpParam1 = param1;
        LevelUpParam2 = param2;
    }

    /// <summary>The red point of the apply list shows for a new request to a leader who may recruit.</summary>
    public bool IsShowRedPointLeagueApply()
    {
        return NewRequestJoin && UELeagueUtils.DoHostHaveRight(LEAGUE_RIGHTS.LEAGUE_PR_RECRUIT);
    }

    public void SetBrief(string name, int level)
    {
        SetName(name);
        mLevel = level;
        if (mDataState == LeagueDataState.DATA_NONE)
        {
            mDataState = LeagueDataState.DATA_BRIEF;
        }
    }

    public void SetDetail(LeagueInfo info)
    {
        SetBrief(UEDataUtil.UnmarshalString(info.name), info.level);
        if (mDetail == null)
        {
            mDetail = new UELeagueDetail(this);
        }
        mDetail.SetLeagueInfo(info);
        MemberCount = info.members != null ? info.members.Count : 0;
        mDataState = LeagueDataState.DATA_DETAILED;
    }

    /// <summary>The league is gone (recycled): everything but the id is forgotten.</summary>
    public void ClearData()
    {
        mName = string.Empty;
        mLevel = 0;
        mStatus = 0;
        mAnnounceInner = string.Empty;
        mDetail = null;
        mHostInfo = null;
        NewRequestJoin = false;
        mDataState = LeagueDataState.DATA_NONE;
    }
}
