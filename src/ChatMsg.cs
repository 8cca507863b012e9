/*
 * Holds one chat message: its server data (time, channel, sender, text, attached item and
 * pack/slot, voice clip) plus display state such as the mini-chat "new" mark and the voice UI
 * cell. The copy constructor copies every field except isNewMsg, which it always sets to true. The
 * helper methods ask the global managers for friends, the host player and strings each time they
 * are called, so their answers follow the current game state rather than anything stored here.
 */
using System;
using BelraVex;
using UnityEngine;

public class ChatMsgFlag
{
    /// <summary>
    /// CanShowInChatMini compares the whole flag byte against this value rather than testing a
    /// single bit.
    /// </summary>
    public const byte NOT_SHOW_IN_CHAT_MINI = 0x01;
}

public class ChatMsg
{
	// server data
	public long                         time = 0;
	public UENetDef.ChatChannel         channel = UENetDef.ChatChannel.LOCAL;
    public long                         playerID; //发送消息玩家ID
    public string                       playerName = string.Empty; //发送消息玩家名
    public string                       msg = string.Empty;
    public UEIvtrItem                   item = null;
	public int                          msgIndex = 0;
	public int                          pack = 0;
	public int                          slot = 0;
    public bool                         isFromSelf; //是否自己发送
    public bool                         isNewMsg = true; // used for displaying in mini chat box
	public DlgVoiceItem                 uiCell = null; // voice item cell
	public VoiceItem                    voiceItem = null;

    public byte                         flag = 0;

    //联盟等级
    public LEAGUE_CASTES caste = LEAGUE_CASTES.CASTE_RESERVE;
    //vip等级
    public int vip = 0;

    public int ChatSkin_ID = -1;
    public ChatMsg()
	{ }

	/// <summary>
	/// Reference fields such as item, uiCell and voiceItem are shared with the original, not
	/// cloned. isNewMsg is forced to true so the copy counts as unseen in the mini chat box.
	/// </summary>
	public ChatMsg(ChatMsg orig)
	{
		time = orig.time;
		channel = orig.channel;
		msg = orig.msg;
		item = orig.item;
		msgIndex = orig.msgIndex;
		pack = orig.pack;
		slot = orig.slot;
		isNewMsg = true;
        uiCell = orig.uiCell;
		voiceItem = orig.voiceItem;
        flag = orig.flag;
        caste = orig.caste;
        vip = orig.vip;

        isFromSelf = orig.isFromSelf;
        playerName = orig.playerName;
        playerID = orig.playerID;
        ChatSkin_ID = orig.ChatSkin_ID;
	}
    //是否可以显示在聊天框
    public bool CanShowInChatMini()
    {
        // Fight and cross-server messages, and messages flagged to stay out of the mini box, are
        // kept out of it.
        return channel != UENetDef.ChatChannel.FIGHT
			&& channel != UENetDef.ChatChannel.CROSS
            && flag != ChatMsgFlag.NOT_SHOW_IN_CHAT_MINI;
    }

    //是否是玩家发的消息
    public bool IsPlayerMsg()
    {
        return UENetDef.IsPlayerID(playerID);
    }

    //是否是好友消息
    public bool IsFriendChat()
    {
        if (!IsPlayerMsg()) //系统消息
        {
            return false;
        }

        // If there is no friend manager, the result is false. A match in either the permanent or
        // the temporary friend list counts as a friend chat.
        if (UEGlobal.GetFriendMan() != null)
        {
            if (UEGlobal.GetFriendMan().GetFriendByID(playerID) != null
                || UEGlobal.GetFriendMan().GetTempFriendByID(playerID) != null)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 获取发送玩家的ID
    /// </summary>
    public long GetSenderID()
    {
        // For the player's own messages the host ID is returned, whatever playerID holds.
        if (isFromSelf)
        {
            return UEGlobal.GetHostPlayerID();
        }

        return playerID;
    }

    public string GetTimeStr()
    {
        DateTime dt = UEGlobal.GetGame().GetServDateTime((int)time);

		return string.Format(UEGlobal.GetString("STRING_TIME_HMS_TIME"), dt.Hour, dt.Minute, dt.Second);
    }

    public override string ToString()
    {
        // The bracketed time comes directly before the message text, with no space between them.
        return "[" + GetTimeStr() + "]" + msg;
    }

    /// <summary>
    /// 获取聊天消息的显示名
    /// </summary>
    /// <param name="isShowMeIfSelf">是否显示为‘我’</param>
    /// <param name="isServerNameWithColor">世界频道服务器名是否显示颜色</param>
    public string GetShowPlayerName(bool isShowMeIfSelf = false, bool isServerNameWithColor = true)
    {
        string name = null;
        // Because GetSenderID returns the host ID for own messages, they always take the first
        // branch. Another message also takes it if its playerID equals the host ID.
        if (UEGlobal.GetHostPlayerID() == GetSenderID())
        {
            if (isShowMeIfSelf)
            {
                name = UEGlobal.GetString("CHAT_SELF");
            }
            else
            {
                name = UEGlobal.GetHostPlayerName();
            }
        }
        else
        {
            name = playerName;
        }

        // For cross-server chat, the server lookup uses the stored playerID, not GetSenderID.
        // colorSign is null when the caller asks for no color.
        if (channel == UENetDef.ChatChannel.CROSS)
        {
            string colorSign = isServerNameWithColor ?
                UEGlobal.GetString(UEChatMan.msChannelColorSign[(int)channel]) : null;
            name = UEChatMan.GetPlayerNameWithServer(playerID, name, colorSign);
        }

        return name;
    }
}
