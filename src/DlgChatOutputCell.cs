using UnityEngine;

/// <summary>
/// One chat line: the player's own messages in the self label, others' in the other label, each
/// prefixed with the channel name.
/// </summary>
public class DlgChatOutputCell : DlgGridCell
{
    public DlgBgLabel BgLabelSelf;
    public DlgBgLabel BgLabelOther;

    protected ChatMsg mMsg;
    protected string mChannelName;

    public ChatMsg GetMsg()
    {
        return mMsg;
    }

    public virtual void Init(ChatMsg msg)
    {
        mMsg = msg;
        if (msg == null)
        {
            return;
        }
        mChannelName = UEChatMan.GetChannelName(msg.channel);
        if (BgLabelSelf != null)
        {
            BgLabelSelf.Show(msg.isFromSelf);
        }
        if (BgLabelOther != null)
        {
            BgLabelOther.Show(!msg.isFromSelf);
        }
        if (msg.isFromSelf)
        {
            SetSelfContent();
        }
        else
        {
            SetOtherContent();
        }
    }

    protected virtual string GetSelfName()
    {
        return mMsg != null ? mMsg.GetShowPlayerName(false, true) : null;
    }

    protected virtual void SetSelfContent()
    {
        if (mMsg != null && BgLabelSelf != null)
        {
            BgLabelSelf.SetText(mChannelName + GetSelfName() + ":" + mMsg.msg);
        }
    }

    protected virtual void SetOtherContent()
    {
        if (mMsg != null && BgLabelOther != null)
        {
            BgLabelOther.SetText(mChannelName + mMsg.playerName + ":" + mMsg.msg);
        }
    }

    /// <summary>
    /// A click on the sender's name.
    /// </summary>
    protected virtual void OnClickPlayerNameLink()
    {
    }

    /// <summary>
    /// A click on the line outside any link.
    /// </summary>
    protected virtual void OnClickNoLinkArea()
    {
    }

    public override void OnClickCell()
    {
        base.OnClickCell();
        OnClickNoLinkArea();
    }
}
