using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's chat: the messages of each public channel (kept up to the channel's maximum from
/// the system setting ChatMsgMaxNums), the private conversations with friends, the unread marks,
/// the item picked to link into the next message and the world-chat cooldown.
/// </summary>
public class UEChatMan
{
    /// <summary>Messages kept in a channel when the system setting gives no number for it.</summary>
    public const int DEFAULT_CHANNEL_MAX = 50;
    /// <summary>Messages kept of one private conversation.</summary>
    public const int FRIEND_MSG_MAX = 100;

    /// <summary>Key of the colour sign of each channel, by (int)UENetDef.ChatChannel.</summary>
    public static readonly string[] msChannelColorSign = MakeChannelKeys("CHAT_COLOR_");
    private static readonly string[] msChannelName = MakeChannelKeys("CHAT_CHANNEL_");

    private static string[] MakeChannelKeys(string prefix)
    {
        string[] keys = new string[(int)UENetDef.ChatChannel.COUNT];
        for (int i = 0; i < keys.Length; i++)
        {
            keys[i] = prefix + ((UENetDef.ChatChannel)i).ToString();
        }
        return keys;
    }

    // the flower ranking of the week, from GetIntimeTop_Re
    private static List<GNET.Rpcdata.TopItem> msFlowerTop = new List<GNET.Rpcdata.TopItem>();

    private Dictionary<UENetDef.ChatChannel, List<ChatMsg>> mChannelMsgs = new Dictionary<UENetDef.ChatChannel, List<ChatMsg>>();
    private List<ChatMsg> mAllMsgs = new List<ChatMsg>();
    private Dictionary<long, List<ChatMsg>> mFriendMsgs = new Dictionary<long, List<ChatMsg>>();
    // friends with saved (server side) unread messages, and unread private lines of non-open chats
    private HashSet<long> mSavedFriendNewMsg = new HashSet<long>();
    private Dictionary<long, List<string>> mCachedNewMsg = new Dictionary<long, List<string>>();
    private long mChattingFriendId = -1;

    // item to link into the next message
    private UEIvtrItem mLinkItem;
    private int mLinkPack = -1;
    private int mLinkSlot = -1;

    // real time of the last world message (or of entering the game)
    private float mLastWorldSendTime;
    private UENetDef.ChatChannel mLastSelectChannel = UENetDef.ChatChannel.WORLD;

    /// <summary>The server said there are unread friend messages (QueryNewNotify_Re).</summary>
    public bool HaveNewMsg { get; set; }
    /// <summary>Role to chat with once the pending friend add is confirmed; -1 for none.</summary>
    public long WaitToPrivateChatRoleID { get; set; }

    public UEChatMan()
    {
        WaitToPrivateChatRoleID = -1;
    }

    public bool Init()
    {
        mLastWorldSendTime = Time.realtimeSinceStartup;
        return true;
    }

    public void Release()
    {
        mChannelMsgs.Clear();
        mAllMsgs.Clear();
        mFriendMsgs.Clear();
        mSavedFriendNewMsg.Clear();
        mCachedNewMsg.Clear();
        mLinkItem = null;
    }

    public void Tick(uint delTime)
    {
    }

    // ---------------------------------------------------------------- public channels

    public static int GetChannelMaxNum(UENetDef.ChatChannel channel)
    {
        UEConfig config = UEGlobal.GetConfig();
        int[] nums = config != null ? config.SysSet.ChatMsgMaxNums : null;
        if (nums != null && (int)channel >= 0 && (int)channel < nums.Length && nums[(int)channel] > 0)
        {
            return nums[(int)channel];
        }
        return DEFAULT_CHANNEL_MAX;
    }

    /// <summary>
    /// Adds a line to a channel (and to the list of all channels). A message from a role in the
    /// black list is dropped. bNoSendChannel marks a line the client wrote itself (a notice) rather
    /// than one sent by a player, so it is never counted as the host's own.
    /// </summary>
    public static ChatMsg AddChatMessage(string msg, UENetDef.ChatChannel channel, long idPlayer = -1L, string playerName = null,
        byte flag = 0, byte caste = 0, UEIvtrItem item = null, long time = -1L, int vip = 0, int chatSkinID = -1,
        bool bNoSendChannel = false)
    {
        UEChatMan man = UEGlobal.GetChatMan();
        if (man == null || string.IsNullOrEmpty(msg))
        {
            return null;
        }
        if (idPlayer > 0 && UEGlobal.IsInBlackList(idPlayer))
        {
            return null;
        }
        ChatMsg chat = new ChatMsg();
        chat.msg = msg;
        chat.channel = channel;
        chat.playerID = idPlayer;
        chat.playerName = playerName ?? string.Empty;
        chat.flag = flag;
        chat.caste = (LEAGUE_CASTES)caste;
        chat.item = item;
        chat.vip = vip;
        chat.ChatSkin_ID = chatSkinID;
        chat.time = time >= 0 ? time : UETimeUtil.GetTime();
        chat.isFromSelf = !bNoSendChannel && idPlayer > 0 && idPlayer == UEGlobal.GetHostPlayerID();
        SetVoiceItem(chat);
        man.AddToChannel(chat);
        return chat;
    }

    private void AddToChannel(ChatMsg chat)
    {
        List<ChatMsg> lst;
        if (!mChannelMsgs.TryGetValue(chat.channel, out lst))
        {
            lst = new List<ChatMsg>();
            mChannelMsgs[chat.channel] = lst;
        }
        int max = GetChannelMaxNum(chat.channel);
        lst.Add(chat);
        while (lst.Count > max)
        {
            mAllMsgs.Remove(lst[0]);
            lst.RemoveAt(0);
        }
        mAllMsgs.Add(chat);
        while (mAllMsgs.Count > DEFAULT_CHANNEL_MAX * 2)
        {
            mAllMsgs.RemoveAt(0);
        }
        // the open chat shows the line at once
        DlgChatMain dlg = UEGlobal.GetUIMan() != null ? UEGlobal.GetUIMan().GetDialog<DlgChatMain>() : null;
        if (dlg != null && dlg.IsShow())
        {
            dlg.RefreshMsgs();
        }
        DlgChatOutputMini mini = UEGlobal.GetUIMan() != null ? UEGlobal.GetUIMan().GetDialog<DlgChatOutputMini>() : null;
        if (mini != null && mini.IsShow())
        {
            mini.Refresh();
        }
        DlgChatTip.ShowMsg(chat);
    }

    /// <summary>A line that links a voice clip gets its clip, new (downloaded when clicked).</summary>
    private static void SetVoiceItem(ChatMsg chat)
    {
        string url = UEEditItemBase.GetUrl(chat.msg);
        if (string.IsNullOrEmpty(url) || UEEditItemBase.UnserializeItemType(url) != UEEditItemType.Voice)
        {
            return;
        }
        UELinkVoice link = UEEditItemBase.CreateItem(UEEditItemType.Voice) as UELinkVoice;
        link.UnserializeContent(url);
        chat.voiceItem = new VoiceItem(chat);
        chat.voiceItem.url = link.filePath;
        chat.voiceItem.duration = link.duration;
        chat.voiceItem.state = VoiceItem.VoiceState.NEW_MSG;
    }

    public List<ChatMsg> GetChannelMsgs(UENetDef.ChatChannel channel)
    {
        List<ChatMsg> lst;
        return mChannelMsgs.TryGetValue(channel, out lst) ? lst : new List<ChatMsg>();
    }

    public List<ChatMsg> GetAllMsgs()
    {
        return mAllMsgs;
    }

    public static string GetChannelName(UENetDef.ChatChannel channel)
    {
        int i = (int)channel;
        return i >= 0 && i < msChannelName.Length ? UEGlobal.GetString(msChannelName[i]) : string.Empty;
    }

    /// <summary>The text in the channel's colour (NGUI colour tags).</summary>
    public static string GetChannelMsgWithColor(UENetDef.ChatChannel channel, string msg)
    {
        int i = (int)channel;
        if (string.IsNullOrEmpty(msg) || i < 0 || i >= msChannelColorSign.Length)
        {
            return msg;
        }
        string color = UEGlobal.GetString(msChannelColorSign[i]);
        return string.IsNullOrEmpty(color) ? msg : color + msg + "[-]";
    }

    /// <summary>Tab of the chat dialog that shows a channel: the channel itself, whispers go to the friend tab.</summary>
    public static int GetUserChannel(UENetDef.ChatChannel channel)
    {
        if (channel == UENetDef.ChatChannel.WHISPER || channel == UENetDef.ChatChannel.TEMP_FRIEND)
        {
            return (int)UENetDef.ChatChannel.FRIEND;
        }
        return (int)channel;
    }

    /// <summary>Name followed by the server of the role, in the given colour when one is given.</summary>
    public static string GetPlayerNameWithServer(long playerID, string name, string colorSign)
    {
        string server = UEGlobal.GetServerNameByPlayerID(playerID);
        if (string.IsNullOrEmpty(server))
        {
            return name;
        }
        server = "[" + server + "]";
        if (!string.IsNullOrEmpty(colorSign))
        {
            server = colorSign + server + "[-]";
        }
        return name + server;
    }

    /// <summary>Chat text shown in a one-line label: line breaks become spaces.</summary>
    public static string ChangeMsgToText(string msg)
    {
        if (string.IsNullOrEmpty(msg))
        {
            return string.Empty;
        }
        return msg.Replace("\r", string.Empty).Replace("\n", " ");
    }

    public static void TransformItemColorName(UEIvtrItem item, out string name, out string color)
    {
        name = item != null ? item.Name : string.Empty;
        color = item != null ? item.GetNameColorStr() : string.Empty;
    }

    public void OpenLastSelectChannel()
    {
        DlgChatMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgChatMain>();
        if (dlg != null)
        {
            dlg.SelectUserChannel(GetUserChannel(mLastSelectChannel));
        }
    }

    // ---------------------------------------------------------------- sending

    /// <summary>The item (and its place) linked into the next message.</summary>
    public void AddIvtrItemInfo(UEIvtrItem item, int slot, IVTR_TYPE pack)
    {
        mLinkItem = item;
        mLinkPack = item != null ? (int)pack : -1;
        mLinkSlot = item != null ? slot : -1;
    }

    public UEIvtrItem GetLinkItem()
    {
        return mLinkItem;
    }

    /// <summary>Whether the host may talk in that channel now (team / league membership).</summary>
    public bool CheckChatChannel(UENetDef.ChatChannel channel)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        switch (channel)
        {
            case UENetDef.ChatChannel.TEAM:
                return host != null && host.Team != null;
            case UENetDef.ChatChannel.LEAGUE:
                return host != null && host.GetLeagueID() != 0;
            case UENetDef.ChatChannel.INVALID:
            case UENetDef.ChatChannel.SYSTEM:
            case UENetDef.ChatChannel.BROADCAST:
            case UENetDef.ChatChannel.COUNT:
                return false;
            default:
                return true;
        }
    }

    /// <summary>Seconds until the next world message is allowed; 0 when allowed now.</summary>
    public int GetSendLeftTime()
    {
        UEClientSpecialConf conf = UEGlobal.GetClientSpecialConf();
        if (conf == null || conf.LoginWorldChatCdTime <= 0)
        {
            return 0;
        }
        int level = UEGlobal.GetHostPlayerLevel();
        // The cooldown binds only the levels of the configured band.
        if (level < conf.ChatCDPlayerLevelMin || (conf.ChatCDPlayerLevelMax > 0 && level > conf.ChatCDPlayerLevelMax))
        {
            return 0;
        }
        float passed = Time.realtimeSinceStartup - mLastWorldSendTime;
        int left = Mathf.CeilToInt(conf.LoginWorldChatCdTime - passed);
        return left > 0 ? left : 0;
    }

    /// <summary>A message can go out only with a session and a host player in the world.</summary>
    public bool CanSendWorldMsg(bool notify)
    {
        if (UEGlobal.GetSession() == null || UEGlobal.GetHostPlayer() == null)
        {
            if (notify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }
        return true;
    }

    /// <summary>The friend lists can be used only with a friend manager and outside cross-server maps.</summary>
    public bool CanOperateFriend(bool notify)
    {
        if (UEGlobal.GetFriendMan() == null)
        {
            return false;
        }
        if (UEGlobal.IsServerCentral())
        {
            if (notify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }
        return true;
    }

    public int GetCrossChatCostCash()
    {
        SPECIAL_ID_CONFIG conf = UEDataUtil.GetSpecialIDConfig();
        return conf != null ? conf.cross_chat_cost_cash : 0;
    }

    /// <summary>
    /// Sends a message to a public channel: the rules are checked (channel, talk ban, world
    /// cooldown), bad words are masked, and the linked item goes with it. False when refused.
    /// </summary>
    public bool SendMsg(string msg, UENetDef.ChatChannel channel)
    {
        if (string.IsNullOrEmpty(msg) || !CheckChatChannel(channel) || !CanSendWorldMsg(true))
        {
            return false;
        }
        if (channel == UENetDef.ChatChannel.WORLD)
        {
            int left = GetSendLeftTime();
            if (left > 0)
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("CHAT_TOO_EARLY"), left), DlgTipMan.MessageType.ERROR, false);
                return false;
            }
            mLastWorldSendTime = Time.realtimeSinceStartup;
        }
        mLastSelectChannel = channel;
        UEC2SDlv.SendChatData((byte)channel, UEGlobal.FilterBadWords(msg), mLinkPack, mLinkSlot);
        mLinkItem = null;
        mLinkPack = -1;
        mLinkSlot = -1;
        return true;
    }

    /// <summary>Sends a private message; the text shows at once in the conversation.</summary>
    public bool SendPrivateMsg(string msg, long roleId)
    {
        if (string.IsNullOrEmpty(msg) || roleId <= 0 || !CanSendWorldMsg(true))
        {
            return false;
        }
        string text = UEGlobal.FilterBadWords(msg);
        UEC2SDlv.SendPrivateChatData(roleId, text, mLinkPack, mLinkSlot);
        AddFriendChatMessage(text, MsgOrientation.OUT, roleId, false, 0, mLinkItem, -1L, 0, -1);
        mLinkItem = null;
        mLinkPack = -1;
        mLinkSlot = -1;
        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        if (friendMan != null)
        {
            friendMan.AddRecentlyChatFriend(roleId);
        }
        return true;
    }

    // ---------------------------------------------------------------- private conversations

    /// <summary>Adds a line to the conversation with idPlayer (the other role, whichever way it went).</summary>
    public static ChatMsg AddFriendChatMessage(string msg, MsgOrientation dir, long idPlayer = -1L, bool isLastSavedMsg = false,
        byte emotion = 0, UEIvtrItem item = null, long time = -1L, int vip = 0, int chatSkinID = -1)
    {
        UEChatMan man = UEGlobal.GetChatMan();
        if (man == null || string.IsNullOrEmpty(msg))
        {
            return null;
        }
        ChatMsg chat = new ChatMsg();
        chat.msg = msg;
        chat.channel = UENetDef.ChatChannel.FRIEND;
        chat.playerID = idPlayer;
        chat.isFromSelf = dir == MsgOrientation.OUT;
        chat.item = item;
        chat.vip = vip;
        chat.ChatSkin_ID = chatSkinID;
        chat.isNewMsg = !isLastSavedMsg;
        chat.time = time >= 0 ? time : UETimeUtil.GetTime();
        if (!chat.isFromSelf)
        {
            // the cached name, else the one the friend or temp-friend list carries
            UEFriendMan friendMan = UEGlobal.GetFriendMan();
            UEFriendMan.ROLE_BASE role = friendMan != null ? (UEFriendMan.ROLE_BASE)friendMan.GetFriendByID(idPlayer) ?? friendMan.GetTempFriendByID(idPlayer) : null;
            chat.playerName = UEGlobal.GetPlayerName(idPlayer, false) ?? (role != null ? role.GetName() : string.Empty);
        }
        SetVoiceItem(chat);
        List<ChatMsg> lst;
        if (!man.mFriendMsgs.TryGetValue(idPlayer, out lst))
        {
            lst = new List<ChatMsg>();
            man.mFriendMsgs[idPlayer] = lst;
        }
        lst.Add(chat);
        if (lst.Count > FRIEND_MSG_MAX)
        {
            lst.RemoveAt(0);
        }
        return chat;
    }

    public List<ChatMsg> GetFriendMsgs(long roleId)
    {
        List<ChatMsg> lst;
        return mFriendMsgs.TryGetValue(roleId, out lst) ? lst : new List<ChatMsg>();
    }

    public void ClearFriendMsg(long roleId)
    {
        mFriendMsgs.Remove(roleId);
    }

    public bool IsChattingWithFriend(long roleId)
    {
        return roleId > 0 && mChattingFriendId == roleId;
    }

    /// <summary>The private conversation with a role becomes the open one: its unread marks are cleared and the views redrawn.</summary>
    public void RebuildFriendChatContent(long roleId)
    {
        mChattingFriendId = roleId;
        mSavedFriendNewMsg.Remove(roleId);
        mCachedNewMsg.Remove(roleId);
        DlgChatFriend dlg = UEGlobal.GetUIMan() != null ? UEGlobal.GetUIMan().GetDialog<DlgChatFriend>() : null;
        if (dlg != null)
        {
            dlg.UpdateView();
        }
        DlgChatNormal talk = UEGlobal.GetUIMan() != null ? UEGlobal.GetUIMan().GetDialog<DlgChatNormal>() : null;
        if (talk != null && talk.PlayerID == roleId)
        {
            talk.RefreshMsgs();
        }
        // the open chat shows the lines of its talk
        DlgChatMain main = UEGlobal.GetUIMan() != null ? UEGlobal.GetUIMan().GetDialog<DlgChatMain>() : null;
        if (main != null && main.IsShow())
        {
            main.RefreshMsgs();
        }
    }

    /// <summary>Leaves the open private conversation.</summary>
    public void CloseFriendChat()
    {
        mChattingFriendId = -1;
    }

    public void AddSavedFriendNewMsg(long roleId)
    {
        mSavedFriendNewMsg.Add(roleId);
    }

    public int GetSavedFriendNewMsgNum()
    {
        return mSavedFriendNewMsg.Count;
    }

    /// <summary>A private line arrived while its conversation is closed: it waits as unread.</summary>
    public void AddCachedNewMsg(long roleId, string msg)
    {
        List<string> lst;
        if (!mCachedNewMsg.TryGetValue(roleId, out lst))
        {
            lst = new List<string>();
            mCachedNewMsg[roleId] = lst;
        }
        lst.Add(msg);
        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        if (friendMan != null)
        {
            friendMan.AddRecentlyChatFriend(roleId);
            UEFriendMan.ROLE_BASE role = (UEFriendMan.ROLE_BASE)friendMan.GetFriendByID(roleId) ?? friendMan.GetTempFriendByID(roleId);
            if (role != null)
            {
                role.newMsg = msg;
            }
        }
    }

    /// <summary>Number of unread private lines of closed conversations.</summary>
    public int GetTempNewMsgNum()
    {
        int num = 0;
        foreach (List<string> lst in mCachedNewMsg.Values)
        {
            num += lst.Count;
        }
        return num;
    }

    /// <summary>A voice line answers in private when it came from a friend chat.</summary>
    public bool IsFriendMsg(long playerID, ChatMsg msg)
    {
        return msg != null && (msg.channel == UENetDef.ChatChannel.FRIEND || msg.channel == UENetDef.ChatChannel.TEMP_FRIEND
            || msg.channel == UENetDef.ChatChannel.WHISPER || msg.IsFriendChat());
    }

    // ---------------------------------------------------------------- flower ranking

    public static void RequestRankFlowerTopData()
    {
        UEC2SDlv.RequestRankList(UEGlobal.GetHostPlayerID(), (int)GNET.RANK_LIST_ID.RANKLIST_FLOWER, 0);
    }

    public static void SetTopRankData(GNET.GetIntimeTop_Re re)
    {
        msFlowerTop.Clear();
        if (re != null && re.items != null)
        {
            msFlowerTop.AddRange(re.items);
        }
    }

    public static List<GNET.Rpcdata.TopItem> GetFlowerTop()
    {
        return msFlowerTop;
    }
}
