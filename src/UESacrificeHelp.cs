/*
 * Asks other players for help with a sacrifice, carrying the role, sacrifice, token and altar ids
 * in the extra field. Clicking sends the help request after a limit check.
 */
using System;
using System.Collections.Generic;
public class UESacrificeHelp : UEEditItemBase
{
    public long RoleId;
    public int AltarId;
    public int SacrificeId;
    public int AltarToken;

    public UESacrificeHelp()
        : base(UEEditItemType.Sacrifice)
    {
    }

    public override string Serialize()
    {
        // The written order is RoleId|SacrificeId|AltarToken|AltarId, not declaration order;
        // UnserializeContent reads the same order.
        return base.Serialize() + string.Format("<{0}|{1}|{2}|{3}>", new object[]
        {
            this.RoleId,
            this.SacrificeId,
            this.AltarToken,
            this.AltarId
        });
    }

    public override void DoLink()
    {
        // Clicking one's own request does nothing; for others, a limit check can block the help
        // call and show a tip instead.
        if (this.RoleId != UEGlobal.GetHostPlayerID())
        {
            if (UEGlobal.IsLimited(58))
            {
                UEGlobal.ShowNotify(UEGlobal.GetLimitedErrorTip(58), DlgTipMan.MessageType.ERROR, false);
            }
            else
            {
                UEC2SDlv.HelpSacrifice(this.RoleId, this.AltarToken, true);
            }
        }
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
            if (array != null && array.Length == 4)
            {
                long.TryParse(array[0], out this.RoleId);
                int.TryParse(array[1], out this.SacrificeId);
                int.TryParse(array[2], out this.AltarToken);
                int.TryParse(array[3], out this.AltarId);
            }
        }
    }
}
