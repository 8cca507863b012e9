using System.Collections.Generic;
using GNET;
using GNET.Common;
using GNET.Rpcdata;

/// <summary>
/// The host's social lists as the friend protocols give them: friends, temporary friends (recent
/// private chats with non-friends), black list, enemies, account invites and third-party friends.
/// </summary>
public class UEFriendMan
{
    /// <summary>Most roles kept in the temporary list; the oldest is dropped past it.</summary>
    public const int MAX_TEMP_FRIEND = 50;

    /// <summary>What every role row of the chat lists shows.</summary>
    public class ROLE_BASE
    {
        public long id;
        public string name = string.Empty;
        public int gender;
        public int profession;
        public int level;
        public int line;
        public bool isOnLine;
        public bool isRobot;
        /// <summary>Last unread private message, empty when read.</summary>
        public string newMsg = string.Empty;
        /// <summary>Time of the last chat, for sorting the temporary list.</summary>
        public long lastChatTime;

        public string GetName()
        {
            return name;
        }

        public virtual bool IsGameFriend()
        {
            return false;
        }
    }

    public class FRIEND : ROLE_BASE
    {
        public override bool IsGameFriend()
        {
            return true;
        }
    }

    public class TEMP_FRIEND : ROLE_BASE
    {
    }

    private Dictionary<long, FRIEND> mFriends = new Dictionary<long, FRIEND>();
    private List<TEMP_FRIEND> mTempFriends = new List<TEMP_FRIEND>();
    private Dictionary<long, BlackInfo> mBlackList = new Dictionary<long, BlackInfo>();
    private List<EnemyInfo> mEnemies = new List<EnemyInfo>();
    private List<HestiaAccountInviteInfo> mAccountInvites = new List<HestiaAccountInviteInfo>();
    private List<AccountClusterInfo> mThirdPartyAccounts = new List<AccountClusterInfo>();

    /// <summary>Version of the friend data the server sent last; sent back when asking again.</summary>
    public int FriendDataVersion;

    public int UnreadMailCount { get; private set; }

    private static FRIEND MakeFriend(FriendInfo info)
    {
        FRIEND f = new FRIEND();
        f.id = info.roleid;
        f.name = UEDataUtil.UnmarshalString(info.name);
        return f;
    }

    public void OnReceiveFriendsData(GetMailAndFriend_Re re)
    {
        FriendDataVersion = re.friend_ver;
        UnreadMailCount = re.unread_mail_count;
        mFriends.Clear();
        if (re.friends != null)
        {
            for (int i = 0; i < re.friends.Count; i++)
            {
                AddFriend(re.friends[i]);
            }
        }
        if (re.messages != null)
        {
            ResetFriendsNewMsgs(re.messages);
        }
        DlgChatFriend dlg = UEGlobal.GetUIMan().GetDialog<DlgChatFriend>();
        if (dlg != null)
        {
            dlg.UpdateView();
        }
    }

    public void AddFriend(FriendInfo info)
    {
        if (info == null)
        {
            return;
        }
        mFriends[info.roleid] = MakeFriend(info);
        // A friend is no temporary friend any more.
        mTempFriends.RemoveAll(t => t.id == info.roleid);
    }

    public void RemoveFriend(long roleId)
    {
        mFriends.Remove(roleId);
    }

    public FRIEND GetFriendByID(long roleId)
    {
        FRIEND f;
        return mFriends.TryGetValue(roleId, out f) ? f : null;
    }

    public bool isFriend(long roleId)
    {
        return mFriends.ContainsKey(roleId);
    }

    public int GetFriendCount()
    {
        return mFriends.Count;
    }

    public List<FRIEND> GetFriendList()
    {
        return new List<FRIEND>(mFriends.Values);
    }

    public int GetThirdPartyFriendCount()
    {
        return mThirdPartyAccounts.Count;
    }

    public TEMP_FRIEND GetTempFriendByID(long roleId)
    {
        for (int i = 0; i < mTempFriends.Count; i++)
        {
            if (mTempFriends[i].id == roleId)
            {
                return mTempFriends[i];
            }
        }
        return null;
    }

    /// <summary>Temporary friends, most recent chat first.</summary>
    public List<TEMP_FRIEND> GetTempFriendSortList()
    {
        List<TEMP_FRIEND> lst = new List<TEMP_FRIEND>(mTempFriends);
        lst.Sort((a, b) => b.lastChatTime.CompareTo(a.lastChatTime));
        return lst;
    }

    public void ResetTempFriendList(GetTempFriends_Re re)
    {
        mTempFriends.Clear();
        for (int i = 0; re.value != null && i < re.value.Count; i++)
        {
            TempFriendInfo info = re.value[i];
            if (mFriends.ContainsKey(info.roleid))
            {
                continue;
            }
            TEMP_FRIEND t = new TEMP_FRIEND();
            t.id = info.roleid;
            t.name = UEDataUtil.UnmarshalString(info.name);
            mTempFriends.Add(t);
        }
        DlgChatTempFriend dlg = UEGlobal.GetUIMan().GetDialog<DlgChatTempFriend>();
        if (dlg != null)
        {
            dlg.UpdateView();
        }
    }

    /// <summary>A private chat with a role that is no friend puts it at the head of the temporary list.</summary>
    public void AddRecentlyChatFriend(long roleId)
    {
        if (mFriends.ContainsKey(roleId))
        {
            return;
        }
        TEMP_FRIEND t = GetTempFriendByID(roleId);
        if (t == null)
        {
            t = new TEMP_FRIEND();
            t.id = roleId;
            // the cached name, else the one their newest line came with (PrivateChat's src_name)
            List<ChatMsg> msgs = UEGlobal.GetChatMan() != null ? UEGlobal.GetChatMan().GetFriendMsgs(roleId) : new List<ChatMsg>();
            t.name = UEGlobal.GetPlayerName(roleId, false) ?? (msgs.Count > 0 ? msgs[msgs.Count - 1].playerName : null) ?? string.Empty;
            mTempFriends.Add(t);
            if (mTempFriends.Count > MAX_TEMP_FRIEND)
            {
                TEMP_FRIEND oldest = mTempFriends[0];
                for (int i = 1; i < mTempFriends.Count; i++)
                {
                    if (mTempFriends[i].lastChatTime < oldest.lastChatTime)
                    {
                        oldest = mTempFriends[i];
                    }
                }
                mTempFriends.Remove(oldest);
            }
        }
        t.lastChatTime = UETimeUtil.GetTime();
    }

    /// <summary>
    /// Sets the new-message mark of the roles in the list: a message with text marks its sender,
    /// one without text (msg null) clears the mark.
    /// </summary>
    public void ResetFriendsNewMsgs(RpcDataVector<MessageInfo> messages)
    {
        for (int i = 0; i < messages.Count; i++)
        {
            MessageInfo m = messages[i];
            ROLE_BASE role = (ROLE_BASE)GetFriendByID(m.roleid) ?? GetTempFriendByID(m.roleid);
            if (role == null)
            {
                continue;
            }
            role.newMsg = m.msg == null ? string.Empty : UEDataUtil.UnmarshalString(m.msg);
        }
    }

    public bool IsInBlackList(long roleId)
    {
        return mBlackList.ContainsKey(roleId);
    }

    public void AddToBlackList(BlackInfo info)
    {
        if (info != null)
        {
            mBlackList[info.roleid] = info;
        }
    }

    public void ResetBlackList(GetBlackList_Re re)
    {
        mBlackList.Clear();
        for (int i = 0; re.value != null && i < re.value.Count; i++)
        {
            AddToBlackList(re.value[i]);
        }
        DlgChatBlack dlg = UEGlobal.GetUIMan().GetDialog<DlgChatBlack>();
        if (dlg != null)
        {
            dlg.UpdateView();
        }
    }

    public List<BlackInfo> GetBlackList()
    {
        return new List<BlackInfo>(mBlackList.Values);
    }

    public void ResetEnemyList(RpcDataVector<EnemyInfo> enemies)
    {
        mEnemies.Clear();
        if (enemies != null)
        {
            mEnemies.AddRange(enemies);
        }
    }

    public List<EnemyInfo> GetEnemyList()
    {
        return mEnemies;
    }

    public void OnGetAccountInvitedInfo(GetAccountInviteInfo_Re re)
    {
        mAccountInvites.Clear();
        if (re.invites != null)
        {
            mAccountInvites.AddRange(re.invites);
        }
        DlgChatKakaoFriendInvite dlg = UEGlobal.GetUIMan().GetDialog<DlgChatKakaoFriendInvite>();
        if (dlg != null)
        {
            dlg.UpdateView();
        }
    }

    public List<HestiaAccountInviteInfo> GetAccountInvites()
    {
        return mAccountInvites;
    }

    /// <summary>Reply to an invite of a third-party (platform) friend: a failure is told to the player.</summary>
    public void OnReceiveInviteKakaoFriend(InviteAccountFriend_Re re)
    {
        NET_ERROR err = (NET_ERROR)re.retcode;
        if (err != NET_ERROR.NE_OK)
        {
            UEGlobal.NotifyNetError(err);
        }
    }

    public void OnReceiveKaKaoRoleListData(GetClusterRoleList_Re re)
    {
        mThirdPartyAccounts.Clear();
        if (re.accounts != null)
        {
            mThirdPartyAccounts.AddRange(re.accounts);
        }
    }
}
