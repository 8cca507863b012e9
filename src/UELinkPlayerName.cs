/*
 * Links a chat message to a player, carrying the player id, chat channel and player name in the
 * extra field. Clicking it does nothing in this class.
 */
using System;
using System.Collections.Generic;
public class UELinkPlayerName : UEEditItemBase
{
    public long playerID;
    public UENetDef.ChatChannel channel;

    public UELinkPlayerName()
        : base(UEEditItemType.PlayerName)
    {
    }

    public void SetPlayerInfo(long playerID, UENetDef.ChatChannel channel, string playerName)
    {
        this.playerID = playerID;
        this.channel = channel;
        this.name = playerName;
    }

    public override string Serialize()
    {
        // The name is written here raw, in addition to the bracket-stripped copy in the base
        // field.
        return base.Serialize() + string.Format("<{0}|{1}|{2}>", this.playerID, (int)this.channel, this.name);
    }

    public override void UnserializeContent(string content)
    {
        base.UnserializeContent(content);
        List<string> list = UEEditItemBase.SplitContent(content);
        if (list.Count >= 4)
        {
            string[] array = list[3].Split(new char[]
            {
                '|'
            });
            if (array != null && array.Length == 3)
            {
                // An unparsable id leaves -1, while an unparsable channel keeps the previous
                // channel.
                this.playerID = -1L;
                long id;
                if (long.TryParse(array[0], out id))
                {
                    this.playerID = id;
                }
                int channelValue;
                if (int.TryParse(array[1], out channelValue))
                {
                    this.channel = (UENetDef.ChatChannel)channelValue;
                }
                // Replaces the bracketed name set by the base parse with the raw name from the
                // extra field.
                this.name = array[2];
            }
        }
    }

    public override void DoLink()
    {
    }
}
