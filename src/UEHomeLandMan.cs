using System;
using System.Collections.Generic;

/// <summary>
/// The home land: the houses of the home world (HOUSE_INFOS), the host's own house, the house
/// the host is in, the home worlds open now and the furniture / decoration replies handed on.
/// </summary>
public class UEHomeLandMan
{
    /// <summary>The host's house as HOST_HOME_INFO_SYNC gives it, or the house the host bids for.</summary>
    public class HostHouseInfo
    {
        public uint tid;
        public int world_id;
        public int house_id;
        /// <summary>Maintenance state: 1 and 2 need the player's attention.</summary>
        public int maintainstate;
        public bool ishavemaid;
    }

    public List<UEGSS2CSyncHouseInfo.house_info> houseInfoList = new List<UEGSS2CSyncHouseInfo.house_info>();
    private List<int> mOpenWorlds = new List<int>();
    private HostHouseInfo mHostHomeInfo;
    private HostHouseInfo mOnBidHouseInfo;
    private int mHostGiftCount;
    private int mHostLandMarkTid;

    /// <summary>Owner of the house the host is in.</summary>
    public long CurrentHouseOwnerId { get; set; }
    public string CurrentHouseOwnerName { get; set; }

    public bool Init()
    {
        CurrentHouseOwnerName = string.Empty;
        return true;
    }

    public void Tick(uint delTime)
    {
    }

    public UEGSS2CSyncHouseInfo.house_info GetHouseInfo(int index)
    {
        return index >= 0 && index < houseInfoList.Count ? houseInfoList[index] : null;
    }

    public HostHouseInfo GetHostHomeInfo()
    {
        return mHostHomeInfo;
    }

    public HostHouseInfo GetOnBidHouseInfo()
    {
        return mOnBidHouseInfo;
    }

    public bool IsHostTryingToBiddingAnyHouse()
    {
        return mOnBidHouseInfo != null;
    }

    public void ClearOnBidHouseInfo()
    {
        mOnBidHouseInfo = null;
    }

    /// <summary>A scene is a home map when the client settings list it among the home land instances.</summary>
    public bool IsInHomeMap(int sceneId)
    {
        UEClientSpecialConf conf = UEGlobal.GetClientSpecialConf();
        return conf != null && conf.homeLandInstanceIds != null && Array.IndexOf(conf.homeLandInstanceIds, sceneId) >= 0;
    }

    public bool IsCurrentInHomeMap()
    {
        UEWorld world = UEGlobal.GetCurWorld();
        return world != null && IsInHomeMap(world.InstanceID);
    }

    /// <summary>The host is in a home land instance (the home maps of the client settings).</summary>
    public bool IsInHomeInstance()
    {
        return IsCurrentInHomeMap();
    }

    public void RefreshHomeOpenWorld(GNET.HomeOpenWorldListGet_Re re)
    {
        mOpenWorlds.Clear();
        if (re != null && re.open_world_list != null)
        {
            mOpenWorlds.AddRange(re.open_world_list);
        }
    }

    public List<int> GetOpenHomeWorldList()
    {
        return mOpenWorlds;
    }

    public bool CanHostBidHouse(bool notify)
    {
        // one house a host: a host that owns one or bids for one already may not bid again
        string refuse = null;
        if (mHostHomeInfo != null)
        {
            refuse = "HOME_ALREADY_HAVE";
        }
        else if (IsHostTryingToBiddingAnyHouse())
        {
            refuse = "HOME_ALREADY_BIDDING";
        }
        if (refuse != null && notify)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString(refuse), DlgTipMan.MessageType.ERROR);
        }
        return refuse == null;
    }

    /// <summary>
    /// The host walks to the house houseTid of the home world worldId: to its point on the world's
    /// map (the instance configuration's map points); a house the map does not show is not gone to.
    /// </summary>
    public void NavToHome(uint houseTid, int worldId)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        InstanceInfo info = UEGlobal.GetInstanceInfo(worldId);
        if (host == null || info == null)
            return;
        foreach (InstanceInfo.MapPoint point in info.mapPointList)
        {
            if (point != null && point.homeTid == houseTid)
            {
                host.NavToPos(point.pos, worldId, null, true);
                return;
            }
        }
    }

    public int GetLivabilityLv(ref HOME_LIVABLE_LEVEL_CONFIG.livable_info info)
    {
        throw new NotImplementedException();
    }

    public List<uint> GetHomeGiftBagItemByType(HOME_VISIT_CONFIG.GIFT_BAG_TYPE type, bool isHost)
    {
        // the item templates of the bag: the owner's gifts or the visitor's
        List<uint> items = new List<uint>();
        HOME_VISIT_CONFIG config = UEDataUtil.GetHomeVistConfig();
        if (config == null)
            return items;
        HOME_VISIT_CONFIG.GiftBag bag = type == HOME_VISIT_CONFIG.GIFT_BAG_TYPE.Low ? config.low_giftbag
            : type == HOME_VISIT_CONFIG.GIFT_BAG_TYPE.Middle ? config.middle_giftbag
            : type == HOME_VISIT_CONFIG.GIFT_BAG_TYPE.High ? config.high_giftbag : null;
        HOME_VISIT_CONFIG.GiftBag.Gift[] gifts = bag == null ? null : (isHost ? bag.host_gifts : bag.guest_gifts);
        if (gifts == null)
            return items;
        for (int i = 0; i < gifts.Length; i++)
        {
            if (gifts[i] != null && gifts[i].tid != 0)
            {
                items.Add(gifts[i].tid);
            }
        }
        return items;
    }

    /// <summary>Gift bags wait on the host's own board (as the board last showed them).</summary>
    public bool IsHostHaveGift()
    {
        return mHostGiftCount > 0;
    }

    public void SetHostGiftCount(int count)
    {
        mHostGiftCount = count;
    }

    /// <summary>The host's own house has its landmark (as the house sync gave it).</summary>
    public bool IsHostHaveLandMark()
    {
        return mHostHomeInfo != null && mHostLandMarkTid > 0;
    }

    /// <summary>
    /// Some piece of the furniture shop (HomeFurniture rows) is made by composing and the host
    /// holds every material it takes.
    /// </summary>
    public bool isAnyOneCanCompose()
    {
        List<UIDataHomeFurniture> rows = UEGlobal.GetUIDataMan().GetDataList<UIDataHomeFurniture>(UIDataType.HomeFurniture);
        UEHostPackSet packs = UEGlobal.GetHostPackSet();
        DataMan data = UEGlobal.GetDataMan();
        if (rows == null || packs == null || data == null)
            return false;
        for (int i = 0; i < rows.Count; i++)
        {
            DATA_TYPE dt;
            FURNITURE_CONFIG config = data.GetData(rows[i].DataID, ID_SPACE.ID_SPACE_CONFIG, out dt) as FURNITURE_CONFIG;
            if (config == null || config.buy_type != (int)FURNITURE_CONFIG.BuyType.COMPOSE)
                continue;
            bool enough = false;
            for (int j = 0; j < config.mixture.Length; j++)
            {
                if (config.mixture[j] <= 0)
                    continue;
                enough = packs.GetItemNum(config.mixture[j], true) >= config.mixture_number[j];
                if (!enough)
                    break;
            }
            if (enough)
                return true;
        }
        return false;
    }

    public void OnMsgHouseInfo(UEGSS2CHomeAcutionRe.InfoInfo info)
    {
        // the bid on this house is answered: it is no longer pending, so the house info asked for
        // after it refreshes the dialogs without opening the buy dialog again
        if (info != null && mOnBidHouseInfo != null && mOnBidHouseInfo.house_id == info.house_id)
        {
            mOnBidHouseInfo = null;
        }
    }

    public void SyncHostHomeInfo(UEGSS2CHostHomeInfoSync cmd)
    {
        if (cmd.house_id == 0)
        {
            mHostHomeInfo = null;
            return;
        }
        if (mHostHomeInfo == null)
        {
            mHostHomeInfo = new HostHouseInfo();
        }
        mHostHomeInfo.tid = cmd.tid;
        mHostHomeInfo.world_id = cmd.world_id;
        mHostHomeInfo.house_id = cmd.house_id;
        mHostHomeInfo.maintainstate = cmd.maintainstate;
        mHostHomeInfo.ishavemaid = cmd.ishavemaid;
    }

    public void OnMsgUpgradeFurniture(UEGSS2CFurnitureUpgradeRe cmd)
    {
        // the upgraded piece replaces the one it was made from
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        if (furnitureMan == null)
            return;
        furnitureMan.DeleteFurnitureByIndex(cmd.deleteId);
        furnitureMan.AddBuyFurniture(ToInitInfo(cmd.info));
    }

    public void OnMsgBuyFurniture(UEGSS2CBuyFurnitureRe cmd)
    {
        // each bought piece takes the place of its preview
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        if (furnitureMan == null || cmd.infos == null)
            return;
        for (int i = 0; i < cmd.infos.Length; i++)
        {
            if (cmd.infos[i].previewId != -1)
            {
                furnitureMan.DeleteFurnitureByIndex(cmd.infos[i].previewId);
            }
            furnitureMan.AddBuyFurniture(ToInitInfo(cmd.infos[i]));
        }
    }

    public void OnMsgPutFurniture(UEGSS2CPutFurnitureRe cmd)
    {
        // a piece put down moves to its cell; one taken up (statu 0) leaves the house
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        if (furnitureMan == null || cmd.infos == null)
            return;
        for (int i = 0; i < cmd.infos.Length; i++)
        {
            if (cmd.infos[i].statu != 0)
            {
                furnitureMan.SetFurniturePos(ToInitInfo(cmd.infos[i]));
            }
            else
            {
                furnitureMan.DeleteFurnitureByIndex(cmd.infos[i].index);
            }
        }
    }

    /// <summary>
    /// A player uses a piece of furniture (INTERACTION_RE). For the host the hang point is kept
    /// and, in the furniture state, the host turns to the piece.
    /// </summary>
    public void OnMsgStarInteractionAction(UEGSS2CHomeInteractionRe cmd)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null || cmd.roleId != host.CID)
            return;
        host.furnitureInteract.hangInteractId = cmd.interaction_index;
        host.furnitureInteract.mInInteraction = cmd.isEnter;
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        UEHomeFurnitureObjBase furniture = furnitureMan != null ? furnitureMan.GetFurnitureObj(cmd.furniture_index) : null;
        UEHostStateFunritureInteraction state = host.FSM != null ? host.FSM.curState as UEHostStateFunritureInteraction : null;
        if (state != null && furniture != null)
        {
            state.RoteToInteract(furniture, cmd.isEnter);
        }
    }

    /// <summary>A player stops using a piece (INTERACTION_END_RE): the host leaves the furniture state.</summary>
    public void OnMsgEndInteractionAction(UEGSS2CHomeInteractionEndRe cmd)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null || cmd.roleId != host.CID)
            return;
        // leaving the furniture state ends the interaction (BeforeLeaveState); otherwise it ends here
        if (host.FSM == null || !(host.FSM.curState is UEHostStateFunritureInteraction)
            || host.FSM.ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND) != EVENT_RET.PROCESSED)
        {
            host.EndFurnitureInteraction();
        }
    }

    public void OnMsgSyncFurnitureInfo(UEGSS2CSyncFurnitureInfo cmd)
    {
        // the house the host is in: its owner (the host's own: its landmark, maids and the button
        // that starts decorating), then its placed furniture
        CurrentHouseOwnerId = cmd.owner_id;
        CurrentHouseOwnerName = cmd.owner_name ?? string.Empty;
        UEHomeMaidMan maidMan = UEGlobal.GetHomeMaidMan();
        if (cmd.owner_id == UEGlobal.GetHostPlayerID())
        {
            mHostLandMarkTid = cmd.landmark_tid;
            if (maidMan != null)
            {
                maidMan.SyncMaids(cmd.maids, cmd._active);
            }
        }
        if (cmd.owner_id == UEGlobal.GetHostPlayerID() && IsInHomeInstance())
        {
            UEGlobal.GetUIMan().OpenDialog<DlgHomeDecorationPush>(false);
        }
        else
        {
            UEGlobal.GetUIMan().CloseDialog<DlgHomeDecorationPush>();
        }
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        if (furnitureMan == null || cmd.infos == null)
            return;
        for (int i = 0; i < cmd.infos.Length; i++)
        {
            if (cmd.infos[i].statu != 0)
            {
                furnitureMan.AddBuyFurniture(ToInitInfo(cmd.infos[i]));
            }
        }
    }

    public void OnMsgBeginDecoratuin(UEGSS2CHomeBeginDecorationRe cmd)
    {
        if (cmd.result != (int)GNET.GS_ERROR.ERROR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)cmd.result), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEGlobal.GetUIMan().OpenDialog<DlgHomeDecoration>(false);
    }

    /// <summary>Message box answer: YES (OK) opens the welfare page of the home cash.</summary>
    public static void GoToHomeCashWelfarePage(DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
    {
        if (whichBtn != DlgMsgBox.MB_BUTTON.OK)
            return;
        DlgChargeMain charge = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>(false);
        if (charge != null)
        {
            charge.ClickTab(DlgChargeMain.ChargeTab.WELFARE, null);
        }
    }

    private static FurnitureInitInfo ToInitInfo(UEGSS2CSyncFurnitureInfo.Furniture_Info_GS info)
    {
        FurnitureInitInfo init = new FurnitureInitInfo();
        init.mid = info.index;
        init.tid = (uint)info.tid;
        init.cellX = info.cellX;
        init.cellZ = info.cellZ;
        init.dir = info.dir;
        return init;
    }
}
