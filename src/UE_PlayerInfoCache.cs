/*
 * Caches profession, gender, level and league data in UEPlayerInfo records and player names in
 * NameInfo records, both keyed by character id. The CachePlayerInfo overloads take several server
 * structures and each ends in CachePlayerName. A name lookup with bAutoGen adds a ToRequest
 * placeholder. Once its counter period passes, Tick sends a brief info request for each such id
 * and marks it Requesting. Names cached with overwrite are stored as Done.
 */
using GNET.Rpcdata;
using System.Collections.Generic;
using BelraVex;

public class UEPlayerInfo
{
    public int prof = 0;
    public int gender = 0;
    public int level = 0;
    /// <summary>
    /// Starts at -2, meaning unknown; no method of the cache class sets it.
    /// </summary>
    public int line = OnlineState.ONLINE_STATE_UNKNOWN;
    public long leagueID = 0;

    public bool IsOnline()
    {
        // Any non-negative line counts as online, including ONLINE_STATE_ONLINE and ordinary line
        // numbers; the offline and unknown states are negative.
        return line >= 0;
    }

    public class OnlineState
    {
        public const int ONLINE_STATE_UNKNOWN = -2;   // 玩家在线状态未知
        public const int ONLINE_STATE_OFFLINE = -1;   // 玩家不在线
        public const int ONLINE_STATE_ONLINE = 0xFFFF;
    }
}

public class UEPlayerInfoCache
{
    private Dictionary<long, UEPlayerInfo> mInfoMap = new Dictionary<long, UEPlayerInfo>();
    private Dictionary<long, NameInfo> mId2NameMap = new Dictionary<long, NameInfo>();
    private Dictionary<string, long> mName2IdMap = new Dictionary<string, long>();// 这个现在没什么用, 因为还没有前缀, 如果有的话, 也可以在缓存名称的同时缓存cid2name
    private UECounter mCounter = new UECounter();

    public UEPlayerInfoCache()
    {
        // Tick's request pass runs when mCounter reports that this period has elapsed, counted
        // with the deltime values passed to Tick.
        mCounter.period = 1000;
    }

    public bool Init()
    {
        return true;
    }

    /// <summary>
    /// 缓存玩家名字, 指定cid
    /// </summary>
    /// <param name="cid"></param>
    /// <param name="playerName"></param>
    /// <param name="bOverwrite"></param>
    public void CachePlayerName(long cid, string playerName, bool bOverwrite = false)
    {
        // Null or empty names are ignored. An existing entry for cid is kept unless bOverwrite is
        // set; with bOverwrite, even a ToRequest or Requesting placeholder is replaced. Every
        // stored entry is marked Done, so Tick never requests it.
        if (string.IsNullOrEmpty(playerName))
        {
            return;
        }

        NameInfo exsit;
        if (mId2NameMap.TryGetValue(cid, out exsit))
        {
            if (!bOverwrite)
            {
                return;
            }
            mName2IdMap.Remove(playerName);
            mId2NameMap.Remove(cid);
        }

        NameInfo nameInfo = new NameInfo();
        nameInfo.name = playerName;
        nameInfo.state = NameInfo.InfoState.Done;
        mName2IdMap[playerName] = cid;
        mId2NameMap[cid] = nameInfo;
    }

    /// <summary>
    /// 缓存玩家的基本数据（含名称）
    /// </summary>
    /// <param name="baseInfo"></param>
    public void CachePlayerInfo(GNET.Rpcdata.ElsePlayerBaseInfo baseInfo)
    {
        if (baseInfo == null)
        {
            return;
        }

        UEPlayerInfo exsit;
        // An existing record only gets prof and gender updated and keeps its level and leagueID;
        // league_id is copied only when the record is new.
        if (mInfoMap.TryGetValue(baseInfo.id, out exsit))// replace it
        {
            exsit.prof = baseInfo.prof;
            exsit.gender = baseInfo.gender;
        }
        else// new one add to
        {
            UEPlayerInfo info = new UEPlayerInfo();
            info.prof = baseInfo.prof;
            info.gender = baseInfo.gender;
            info.leagueID = baseInfo.league_id;

            mInfoMap[baseInfo.id] = info;
        }
        // The unmarshalled name replaces any cached name for this id.
        CachePlayerName(baseInfo.id, UEDataUtil.UnmarshalString(baseInfo.name), true);
    }

    /// <summary>
    /// 缓存服务器响应的基本数据结构
    /// </summary>
    /// <param name="info"></param>
    public void CachePlayerInfo(GNET.GetPlayerBriefInfo_Re info)
    {
        // For each brief entry, updates prof, level and gender, leaving leagueID and line alone,
        // then overwrites the name. A null or empty list does nothing.
        if (info.playerlist != null && info.playerlist.Count > 0)
        {
            for (int i = 0; i < info.playerlist.Count; ++i)
            {
                PlayerBriefInfo brief = (PlayerBriefInfo)info.playerlist[i];

                UEPlayerInfo exsit;
                if (mInfoMap.TryGetValue(brief.roleid, out exsit))
                {
                    exsit.prof = brief.prof;
                    exsit.level = brief.level;
                    exsit.gender = brief.gender;
                }
                else
                {
                    UEPlayerInfo info_ = new UEPlayerInfo();
                    info_.prof = brief.prof;
                    info_.level = brief.level;
                    info_.gender = brief.gender;
                    
                    mInfoMap[brief.roleid] = info_;
                }
                CachePlayerName(brief.roleid, UEDataUtil.UnmarshalString(brief.name), true);
            }
        }
    }

    private void CachePlayerInfo(UEPlayer pPlayer)
    {
        if (pPlayer == null)
        {
            return;
        }
        // Builds a fresh record that replaces any existing one, so leagueID and line go back to
        // their defaults.
        UEPlayerInfo info = new UEPlayerInfo();
        info.prof = pPlayer.Profession;
        info.level = pPlayer.Level;
        info.gender = pPlayer.Gender;
        mInfoMap[pPlayer.CID] = info;

        CachePlayerName(pPlayer.CID, pPlayer.Name, true);
    }

    public UEPlayerInfo GetPlayerInfo(long cid)
    {
        // Returns the same cached object as GetWritablePlayerInfo, so changes made through it
        // alter the cache; it returns null for an unknown id.
        return GetWritablePlayerInfo(cid);
    }

    public UEPlayerInfo GetWritablePlayerInfo(long cid)
    {
        UEPlayerInfo result = null;
        mInfoMap.TryGetValue(cid, out result);
        return result;
    }

    public string GetPlayerName(long cid, bool bAutoGen = false)
    {
        NameInfo nameInfo;
        // With bAutoGen, an unknown id gets a placeholder whose name is null and whose state is
        // ToRequest. This call still returns null, and the next Tick pass requests the name.
        if (!mId2NameMap.TryGetValue(cid, out nameInfo))
        {
            if (bAutoGen)
            {
                nameInfo = new NameInfo();
                mId2NameMap.Add(cid, nameInfo);
            }
        }

        return nameInfo != null ? nameInfo.name : null;
    }

    public void CachePlayerInfo(FriendInfo friendInfo)
    {
        // Friend, blacklist, temporary friend and league member records supply only an id and a
        // name, so these overloads cache the name alone, overwriting any earlier one.
        CachePlayerName(friendInfo.roleid, UEDataUtil.UnmarshalString(friendInfo.name), true);
    }

    public void CachePlayerInfo(BlackInfo blackInfo)
    {
        CachePlayerName(blackInfo.roleid, UEDataUtil.UnmarshalString(blackInfo.name), true);
    }

    public void CachePlayerInfo(TempFriendInfo tempFriendInfo)
    {
        CachePlayerName(tempFriendInfo.roleid, UEDataUtil.UnmarshalString(tempFriendInfo.name), true);
    }

    public void CachePlayerInfo(LeagueMemberInfo leagueMemberInfo)
    {
        CachePlayerName(leagueMemberInfo.roleid, UEDataUtil.UnmarshalString(leagueMemberInfo.name), true);
    }

    /// <summary>
    /// 定时清理一些数据（主要是根据map请求一次数据）
    /// </summary>
    /// <param name="deltime"></param>
    public void Tick(uint deltime)
    {
        SyraTix game = UEGlobal.GetGame();

        // 定期清理
        if (mCounter.IncCounter(deltime))
        {
            // Changing a NameInfo's state does not change the dictionary itself, so the
            // enumeration can continue. Marking an entry Requesting before sending means each
            // placeholder is requested in one pass rather than in every period.
            Dictionary<long, NameInfo>.Enumerator iter = mId2NameMap.GetEnumerator();
            while(iter.MoveNext())
            {
                if (iter.Current.Value.state == NameInfo.InfoState.ToRequest)
                {
                    iter.Current.Value.state = NameInfo.InfoState.Requesting;
                    UEGlobal.GetSession().RequestPlayerBriefInfo(iter.Current.Key);
                }
            }
            mCounter.Reset(false);
        }
    }

    /// <summary>
    /// 名字缓存的类（玩家ID和玩家的名字对应）
    /// </summary>
    public class NameInfo
    {
        public NameInfo()
        {
            // New entries start as ToRequest, the state Tick looks for; CachePlayerName sets Done
            // instead.
            state = InfoState.ToRequest;
        }

        public enum InfoState
        {
            ToRequest,
            Requesting,
            Done,
        }

        public InfoState state;
        public string name;
    }
}
