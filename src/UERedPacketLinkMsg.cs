/*
 * Two red packet link items, one for the world and one for the league, that differ only in their
 * type, localized label and the tab selected on click. Each stores the packet id as its single
 * extra field. Clicking opens the red packet dialog on the matching tab when the UI manager
 * exists.
 */
using System;
using System.Collections.Generic;
public class UERedPacketWorldLink : UEEditItemBase
{
	public uint RedPacketID;
	
	public UERedPacketWorldLink() : base(UEEditItemType.RedPacket_world_link)
	{
	}

	public override string Serialize()
	{
		return base.Serialize() + string.Format("<{0}>", RedPacketID);
	}

	public override void DoLink()
	{
        if(UEGlobal.GetUIMan() != null)
        {
            DlgRedPacketMain dlgRedPacketMain = UEGlobal.GetUIMan().OpenDialog<DlgRedPacketMain>(false);
            if (dlgRedPacketMain != null)
            {
                dlgRedPacketMain.ClickTab(DlgRedPacketMain.TaskTab.Tab_World);
            }
        }
	}

	public override void UnserializeContent(string content)
	{
		base.UnserializeContent(content);
		List<string> list = UEEditItemBase.SplitContent(content);
		if (list.Count >= 4)
		{
			string[] array = list[3].Split(new char[]{'|'});
			if (array != null && array.Length == 1)
			{
				// Exactly one value is required; a non-numeric one sets RedPacketID to 0, because
				// TryParse writes its out argument.
				uint.TryParse(array[0], out RedPacketID);
			}
		}
	}
	
	public static UERedPacketWorldLink CreateLinkItem(UEEditItemType type,uint RedPacketID)
	{
		// Null when type does not create this class.
		UERedPacketWorldLink message = UEEditItemBase.CreateItem(type) as UERedPacketWorldLink;
	    if (message != null)
	    {
			message.RedPacketID = RedPacketID;
			message.name = UEGlobal.GetString("RedPacket_LINK_RECEIVE_WORLD");
		    message.CreateContent();
	    }
	    return message;
	}
}

public class UERedPacketLeagueLink : UEEditItemBase
{
	public uint RedPacketID;
	
	public UERedPacketLeagueLink() : base(UEEditItemType.RedPacket_league_link)
	{
	}

	public override string Serialize()
	{
		return base.Serialize() + string.Format("<{0}>", RedPacketID);
	}

	public override void DoLink()
	{
        if (UEGlobal.GetUIMan() != null)
        {
            DlgRedPacketMain dlgRedPacketMain = UEGlobal.GetUIMan().OpenDialog<DlgRedPacketMain>(false);
            if (dlgRedPacketMain != null)
            {
                // Same as the world link, except that the league tab is selected.
                dlgRedPacketMain.ClickTab(DlgRedPacketMain.TaskTab.Tab_League);
            }
        }	
	}

	public override void UnserializeContent(string content)
	{
		base.UnserializeContent(content);
		List<string> list = UEEditItemBase.SplitContent(content);
		if (list.Count >= 4)
		{
			string[] array = list[3].Split(new char[]{'|'});
			if (array != null && array.Length == 1)
			{
				uint.TryParse(array[0], out RedPacketID);
			}
		}
	}
	
	public static UERedPacketLeagueLink CreateLinkItem(UEEditItemType type,uint RedPacketID)
	{
		UERedPacketLeagueLink message = UEEditItemBase.CreateItem(type) as UERedPacketLeagueLink;
	    if (message != null)
	    {
			message.RedPacketID = RedPacketID;
			// name is set before CreateContent so the label ends up in the serialized content.
			message.name = UEGlobal.GetString("RedPacket_LINK_RECEIVE_LEAGUE");
		    message.CreateContent();
	    }
	    return message;
	}
}
