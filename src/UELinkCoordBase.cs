/*
 * Links a chat message to a map position made of an instance id, a world position and an optional
 * server line. The Name setter builds the displayed name from the instance name, the truncated x
 * and z coordinates and the line, so position and line must be set before Name; CreateLinkItem
 * keeps that order. Clicking navigates the host player there and switches line first when one is
 * recorded. The four subclasses differ only in their type, and the home variant adds an invitation
 * naming the host player in front.
 */
using UnityEngine;
public class UELinkCoordBase : UEEditItemBase
{
    public int instanceId;
    public Vector3 pos;
    /// <summary>
    /// A value of 0 or below means no line, so it is neither shown nor switched to.
    /// </summary>
    public int line;

    public UELinkCoordBase(UEEditItemType type)
        : base(type)
    {
        this.pos = default(Vector3);
    }

    public override string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            if (this.line > 0)
            {
                this.name = string.Format(UEGlobal.GetString("CHAT_COORD_FORMAT_WITH_LINE"), new object[]
                {
                    value,
                    (int)this.pos.x,
                    (int)this.pos.z,
                    this.line
                });
            }
            else
            {
                this.name = string.Format(UEGlobal.GetString("CHAT_COORD_FORMAT"), value, (int)this.pos.x, (int)this.pos.z);
            }
        }
    }

    public void SetLinkInfo(int instanceId, Vector3 pos, int line = -1)
    {
        this.instanceId = instanceId;
        this.pos = pos;
        // Passing -1 takes the current line from the server list manager; if that manager is
        // missing, line keeps its previous value.
        if (line == -1)
        {
            if (UEGlobal.GetServerListMan() != null)
            {
                this.line = UEGlobal.GetServerListMan().CurLineID;
            }
        }
        else
        {
            this.line = line;
        }
    }

    public override string Serialize()
    {
        // The "R" format writes each float so that it parses back to the same value, keeping the
        // position exact across the round trip.
        return base.Serialize() + string.Format("<{0}|{1}|{2}|{3}|{4}>", new object[]
        {
            this.instanceId,
            this.line,
            this.pos.x.ToString("R"),
            this.pos.y.ToString("R"),
            this.pos.z.ToString("R")
        });
    }

    public override void UnserializeContent(string content)
    {
        base.UnserializeContent(content);
        System.Collections.Generic.List<string> list = UEEditItemBase.SplitContent(content);
        if (list.Count >= 4)
        {
            string[] array = list[3].Split(new char[]
            {
                '|'
            });
            // Exactly five values are required; a coordinate that fails to parse keeps its
            // previous value instead of becoming 0.
            if (array != null && array.Length == 5)
            {
                int.TryParse(array[0], out this.instanceId);
                int.TryParse(array[1], out this.line);
                float x;
                if (float.TryParse(array[2], out x))
                {
                    this.pos.x = x;
                }
                float y;
                if (float.TryParse(array[3], out y))
                {
                    this.pos.y = y;
                }
                float z;
                if (float.TryParse(array[4], out z))
                {
                    this.pos.z = z;
                }
            }
        }
    }

    public override void DoLink()
    {
        if (UEGlobal.GetHostPlayer() != null)
        {
            UEHostInstr instr = null;
            // A line above 0 adds a change-line instruction carrying that line to the navigation
            // call; otherwise null is passed.
            if (this.line > 0)
            {
                instr = new UEHostInstr(UEHostInstr.INSTR_TYPE.INSTR_CHANGE_LINE, UEHostInstr.WAIT_TYPE.WAIT_TIME, 0);
                instr.lineID = this.line;
            }
            UEGlobal.GetHostPlayer().NavToPos(this.pos, this.instanceId, instr, true, true, false);
        }
    }

    public static UELinkCoordBase CreateLinkItem(UEEditItemType type, Vector3 moveDest, int instantId, int line = -1)
    {
        UELinkCoordBase linkItem = UEEditItemBase.CreateItem(type) as UELinkCoordBase;
        if (linkItem != null)
        {
            linkItem.SetLinkInfo(instantId, moveDest, line);
            UEInstance insanceConf = UEGlobal.GetInsanceConf();
            if (insanceConf != null)
            {
                InstanceInfo instanceInfo = insanceConf.GetInstanceInfo(instantId);
                // Without instance info, Name is never assigned and name stays null.
                if (instanceInfo != null)
                {
                    linkItem.Name = instanceInfo.Name;
                }
            }
            linkItem.CreateContent();
        }
        return linkItem;
    }
}

public class UELinkInputCoord : UELinkCoordBase
{
    public UELinkInputCoord()
        : base(UEEditItemType.InputCoord)
    {
    }
}

public class UELinkTeamCoord : UELinkCoordBase
{
    public UELinkTeamCoord()
        : base(UEEditItemType.TeamCoord)
    {
    }
}

public class UELinkAnnounceCoord : UELinkCoordBase
{
    public UELinkAnnounceCoord()
        : base(UEEditItemType.AnnounceCoord)
    {
    }
}

public class UELinkHomeInputCoord : UELinkCoordBase
{
    public UELinkHomeInputCoord()
        : base(UEEditItemType.HomeInputCoord)
    {
    }

    public override string Name
    {
        get
        {
            return base.Name;
        }
        set
        {
            if (this.line > 0)
            {
                // Same coordinate text as the base setter, with the invite text formatted with the
                // host player's name in front.
                this.name = string.Format(UEGlobal.GetString("CHAT_HOME_POS_INVITE"), UEGlobal.GetHostPlayerName()) + string.Format(UEGlobal.GetString("CHAT_COORD_FORMAT_WITH_LINE"), new object[]
                {
                    value,
                    (int)this.pos.x,
                    (int)this.pos.z,
                    this.line
                });
            }
            else
            {
                this.name = string.Format(UEGlobal.GetString("CHAT_HOME_POS_INVITE"), UEGlobal.GetHostPlayerName()) + string.Format(UEGlobal.GetString("CHAT_COORD_FORMAT"), value, (int)this.pos.x, (int)this.pos.z);
            }
        }
    }
}
