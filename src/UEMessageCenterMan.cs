using System.Collections.Generic;

/// <summary>
/// The message center: notices waiting for the player's answer (new mail, friend / league / duel /
/// multi-ride invites). Answering one calls its callback with the player's choice and its object.
/// </summary>
public class UEMessageCenterMan
{
    /// <summary>Seconds an invite stays answerable; older invites are dropped by Tick.</summary>
    public const int INVITE_KEEP_SECONDS = 120;

    public delegate void MessageDelegate(bool accept, object obj);

    public enum MessageType
    {
        Mail = 0,
        Invite = 1,
    }

    public enum InviteType
    {
        FriendInvite = 0,
        LeagueInvite = 1,
        DuelInvite = 2,
        MultiInvite = 3,
        MultiReQuest = 4,
    }

    public class InviteInfo
    {
        public InviteType InvType;
        public long Roleid;
        public string Name = string.Empty;
        public int Profession;
        public int Level;
        public string Desc = string.Empty;
        /// <summary>Time the invite came (UETimeUtil.GetTime).</summary>
        public int time;
        public object obj;
    }

    public class Message
    {
        public string text;
        public MessageType type;
        public MessageDelegate callback;
        public object info;
    }

    private List<Message> mMessages = new List<Message>();

    /// <summary>Adds a notice; only one mail notice is kept.</summary>
    public void AddMessage(string text, MessageType type, MessageDelegate callback, object info = null)
    {
        if (type == MessageType.Mail)
        {
            mMessages.RemoveAll(m => m.type == MessageType.Mail);
        }
        mMessages.Add(new Message { text = text, type = type, callback = callback, info = info });
    }

    /// <summary>True when an invite with the same text from the same role is already waiting.</summary>
    public bool HaveRepeatInvite(string desc, long roleId)
    {
        for (int i = 0; i < mMessages.Count; i++)
        {
            InviteInfo inv = mMessages[i].info as InviteInfo;
            if (mMessages[i].type == MessageType.Invite && inv != null && inv.Roleid == roleId && inv.Desc == desc)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>Drops the invites older than INVITE_KEEP_SECONDS (an unanswered invite is a refusal the server times out).</summary>
    public void Tick(uint delTime)
    {
        int now = UETimeUtil.GetTime();
        mMessages.RemoveAll(m =>
        {
            InviteInfo inv = m.info as InviteInfo;
            return m.type == MessageType.Invite && inv != null && now - inv.time > INVITE_KEEP_SECONDS;
        });
    }
}
