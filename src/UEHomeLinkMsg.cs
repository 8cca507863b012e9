/*
 * Holds three homeland link items, each adding one "|"-separated field after the base content. The
 * world-open message opens the auction filter dialog after checking that the host may bid. The
 * indoor-update and house-buy messages navigate to a home through the homeland manager. Each
 * CreateLinkItem builds its item through CreateItem, fills the fields and the localized name, and
 * calls CreateContent last so the cached content includes them.
 */
using System;
using System.Collections.Generic;
public class UEHomeNewWorldOpenMsg : UEEditItemBase
{
    public int worldMapId;

    public UEHomeNewWorldOpenMsg()
        : base(UEEditItemType.HomeNewWorld)
    {
    }

    public override string Serialize()
    {
        return base.Serialize() + string.Format("<{0}>", this.worldMapId);
    }

    public override void DoLink()
    {
        UEHomeLandMan homelandMan = UEGlobal.GetHomelandMan();
        if (homelandMan != null)
        {
            // On the central server or inside the chaos maze map, an error notice is shown and no
            // bid check is made.
            if (UEGlobal.IsServerCentral())
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_CENTRAL_NO"), DlgTipMan.MessageType.ERROR, false);
                return;
            }
            if (UEPlayerUtil.IsHostInChaosMazeMap())
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR, false);
                return;
            }
            if (homelandMan.CanHostBidHouse(true))
            {
                // The dialog opens only when CanHostBidHouse returns true.
                UIManager.Instance.OpenDialog<DlgHomeAuctionFilter>(false);
            }
        }
    }

    public override void UnserializeContent(string content)
    {
        base.UnserializeContent(content);
        List<string> list = UEEditItemBase.SplitContent(content);
        // The extra field must hold exactly one value; otherwise worldMapId keeps its current
        // value.
        if (list.Count >= 4)
        {
            string[] array = list[3].Split(new char[]
            {
                '|'
            });
            if (array != null && array.Length == 1)
            {
                // A non-numeric value sets worldMapId to 0, because TryParse writes its out
                // argument either way.
                int.TryParse(array[0], out this.worldMapId);
            }
        }
    }

    public static UEHomeNewWorldOpenMsg CreateLinkItem(UEEditItemType type, int worldId)
    {
        // The cast yields null when type does not create this class, and the method then returns
        // null.
        UEHomeNewWorldOpenMsg message = UEEditItemBase.CreateItem(type) as UEHomeNewWorldOpenMsg;
        if (message != null)
        {
            message.worldMapId = worldId;
            message.name = UEGlobal.GetString("HOME_LINKMSG_AUCTION");
            message.CreateContent();
        }
        return message;
    }
}

public class UEIndoorUpdateMsg : UEEditItemBase
{
    public int worldId;
    public int landMarkTid;
    public int houseTid;

    public UEIndoorUpdateMsg()
        : base(UEEditItemType.IndoorUpdate)
    {
    }

    public override string Serialize()
    {
        // The field order worldId|landMarkTid|houseTid must match the reads in UnserializeContent.
        return base.Serialize() + string.Format("<{0}|{1}|{2}>", this.worldId, this.landMarkTid, this.houseTid);
    }

    public override void DoLink()
    {
        UEHomeLandMan homelandMan = UEGlobal.GetHomelandMan();
        if (homelandMan != null)
        {
            // Navigation here uses the landmark id rather than houseTid.
            homelandMan.NavToHome((uint)this.landMarkTid, this.worldId);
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
            // Exactly three values are required; any other count leaves all three fields as they
            // were.
            if (array != null && array.Length == 3)
            {
                int.TryParse(array[0], out this.worldId);
                int.TryParse(array[1], out this.landMarkTid);
                int.TryParse(array[2], out this.houseTid);
            }
        }
    }

    public static UEIndoorUpdateMsg CreateLinkItem(UEEditItemType type, int worldId, int landmarktid, int houseTid)
    {
        UEIndoorUpdateMsg message = UEEditItemBase.CreateItem(type) as UEIndoorUpdateMsg;
        if (message != null)
        {
            message.worldId = worldId;
            message.landMarkTid = landmarktid;
            message.houseTid = houseTid;
            DataMan dataMan = UEGlobal.GetDataMan();
            // The name depends on houseTid resolving to an indoor config: the localized label if
            // it does, empty if not, and null when the data manager is missing.
            if (dataMan != null)
            {
                DATA_TYPE dataType;
                INDOOR_CONFIG indoorConfig = dataMan.GetData((uint)message.houseTid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as INDOOR_CONFIG;
                if (indoorConfig != null)
                {
                    message.name = UEGlobal.GetString("HOME_LINKMSG_GOTO");
                }
                else
                {
                    message.name = string.Empty;
                }
            }
            message.CreateContent();
        }
        return message;
    }
}

public class UEHomeHouseBuyMsg : UEEditItemBase
{
    public int worldId;
    public int houseId;
    public int houseTid;

    public UEHomeHouseBuyMsg()
        : base(UEEditItemType.HomeHouseBuy)
    {
    }

    public override string Serialize()
    {
        return base.Serialize() + string.Format("<{0}|{1}|{2}>", this.worldId, this.houseId, this.houseTid);
    }

    public override void DoLink()
    {
        UEHomeLandMan homelandMan = UEGlobal.GetHomelandMan();
        if (homelandMan != null)
        {
            // This type navigates by houseTid; houseId travels in the content but is not used
            // here.
            homelandMan.NavToHome((uint)this.houseTid, this.worldId);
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
            if (array != null && array.Length == 3)
            {
                int.TryParse(array[0], out this.worldId);
                int.TryParse(array[1], out this.houseId);
                int.TryParse(array[2], out this.houseTid);
            }
        }
    }

    public static UEHomeHouseBuyMsg CreateLinkItem(UEEditItemType type, int worldId, int houseTid)
    {
        UEHomeHouseBuyMsg message = UEEditItemBase.CreateItem(type) as UEHomeHouseBuyMsg;
        if (message != null)
        {
            message.worldId = worldId;
            message.houseTid = houseTid;
            DATA_TYPE dataType;
            // houseId comes from the home config of houseTid; without a config it stays 0 and the
            // name stays null, yet the content is still created.
            HOME_CONFIG homeConfig = UEGlobal.GetDataMan().GetData((uint)houseTid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as HOME_CONFIG;
            if (homeConfig != null)
            {
                message.houseId = homeConfig.house_id;
                message.name = UEGlobal.GetString("HOME_LINKMSG_GOTO");
            }
            message.CreateContent();
        }
        return message;
    }
}
