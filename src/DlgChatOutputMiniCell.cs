/*
 * A compact chat-line cell that renders one message as a single label of channel tag, sender and,
 * for text messages, the message body, and can fade itself out after a delay. Init runs the base
 * setup, shows the label of the matching side for voice messages, and for new messages starts a
 * UIChangeAlpha fade whose finish callback clears the message's new flag. Clicks outside links
 * reopen the last selected channel; clicks on the sender name open the main chat dialog on that
 * channel with that player selected.
 */
using UnityEngine;

public class DlgChatOutputMiniCell : DlgChatOutputCell
{
    public bool DelayDisapper = false;
	public float AlphaChangeTime = 1f;
	public float StayTime = 20;	
	public override void Init (ChatMsg msg)
	{
        base.Init(msg);
        if (mMsg != null)
        {
            if (msg.isFromSelf)
            {
                if (mMsg.voiceItem != null)
                {
                    BgLabelSelf.Show();
                }
            }
            else
            {
                if (mMsg.voiceItem != null)
                {
                    BgLabelOther.Show();
                }
            }
        }
        // The fade only runs for messages still flagged new, so a message that already finished
        // fading stays visible when the cell is filled again.
        if (DelayDisapper && msg.isNewMsg)
        {
            StartToChange();
        }
	}
    /// <summary>
    /// Reuses the UIChangeAlpha already on this object, or adds one, and resets it before
    /// configuring. With the defaults the line stays for StayTime 20 s, then fades over
    /// AlphaChangeTime 1 s.
    /// </summary>
    public void StartToChange()
    {
        UIChangeAlpha change = UEMonoTools.GetOrAddComponent<UIChangeAlpha>(this.gameObject);
        change.Reset();
        change.target = UEMonoTools.GetComponentInChildrenByName<Transform>(this.gameObject,"Common");
        change.target = this.transform;
        change.totalTime = AlphaChangeTime;
        change.delay = StayTime;
        change.changeDirection = UIChangeBase.ChangeDirection.Reverse;
        change.eventReceiver = gameObject;
        // The callback is looked up by name on eventReceiver, so renaming OnChangeStoped without
        // changing this string stops the new flag from ever being cleared.
        change.callWhenFinished = "OnChangeStoped";
        change.StartToChange();
    }
    private void OnChangeStoped()
    {
        if (mMsg != null)
        {
            mMsg.isNewMsg = false;
        }
    }
	protected override string GetSelfName ()
	{
        if(mMsg != null)
        {
            return mMsg.GetShowPlayerName(false,true);
        }
        return null;
	}
	protected override void OnClickNoLinkArea ()
	{
		if (UEGlobal.GetChatMan () != null)
		{
			UEGlobal.GetChatMan ().OpenLastSelectChannel ();
		}
	}
	protected override void SetSelfContent ()
	{
        if(mMsg == null)
        {
            return;
        }
        if (BgLabelSelf != null)
        {
            if (mMsg.voiceItem != null)
            {
                // Voice messages get only the channel tag and sender name. The colon is added only
                // when a name exists, so a nameless message shows just the tag.
                BgLabelSelf.SetText(UEChatMan.GetChannelMsgWithColor(mMsg.channel, mChannelName) + GetSelfName() + (string.IsNullOrEmpty(GetSelfName()) ? string.Empty : ":"));
            }
            else
            {
                BgLabelSelf.SetText(UEChatMan.GetChannelMsgWithColor(mMsg.channel, mChannelName) + GetSelfName() + (string.IsNullOrEmpty(GetSelfName()) ? string.Empty : ":") + UEChatMan.GetChannelMsgWithColor(mMsg.channel, mMsg.msg));
            }
        }
	}

	protected override void SetOtherContent ()
	{
        if (mMsg == null)
        {
            return;
        }
        if (BgLabelOther != null)
        {
            if (mMsg.voiceItem != null)
            {
                // The colon here depends on mMsg.playerName, which matches GetLinkPlayerName
                // returning an empty string exactly when playerName is empty.
                BgLabelOther.SetText(UEChatMan.GetChannelMsgWithColor(mMsg.channel, mChannelName) + GetLinkPlayerName() + (string.IsNullOrEmpty(mMsg.playerName) ? string.Empty : ":"));
            }
            else
            {
                BgLabelOther.SetText(UEChatMan.GetChannelMsgWithColor(mMsg.channel, mChannelName) + GetLinkPlayerName() + (string.IsNullOrEmpty(mMsg.playerName) ? string.Empty : ":") + UEChatMan.GetChannelMsgWithColor(mMsg.channel, mMsg.msg));

            }
        }
	}
    /// <summary>
    /// Builds the sender name as a clickable player-name link item carrying the player ID and
    /// channel, and returns its rendered text for embedding in the label.
    /// </summary>
    private string GetLinkPlayerName()
    {
        if (mMsg == null || string.IsNullOrEmpty(mMsg.playerName))
        {
            return string.Empty;
        }

        UELinkPlayerName link = UEEditItemBase.CreateItem(UEEditItemType.PlayerName) as UELinkPlayerName;
        link.SetPlayerInfo(mMsg.playerID, mMsg.channel, mMsg.GetShowPlayerName(false, true));
        link.CreateContent();
        return link.GetText();
    }
	protected override void  OnClickPlayerNameLink ()
	{
        // Opens the main chat dialog first and switches it to the user channel mapped from the
        // message's channel, then selects the sender in the normal chat dialog if that dialog
        // exists.
        DlgChatMain chatMain = UEGlobal.GetUIMan().OpenDialog<DlgChatMain>(false);
        if (chatMain != null)
        {
            chatMain.SelectUserChannel(UEChatMan.GetUserChannel(mMsg.channel));
        }
        DlgChatNormal chatDlg = UEGlobal.GetUIMan().GetDialog<DlgChatNormal>();
        if (chatDlg != null && mMsg != null)
        {
            chatDlg.SelectPlayer(mMsg.playerID);
        }
	}
}
