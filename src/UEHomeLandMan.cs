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

    public void SetOnBidHouseInfo(HostHouseInfo info)
    {
        mOnBidHouseInfo = info;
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
        throw new NotImplementedException();
    }

    public void NavToHome(uint houseTid, int worldId)
    {
        throw new NotImplementedException();
    }

    public int GetLivabilityLv(ref HOME_LIVABLE_LEVEL_CONFIG.livable_info info)
    {
        throw new NotImplementedException();
    }

    public List<uint> GetHomeGiftBagItemByType(HOME_VISIT_CONFIG.GIFT_BAG_TYPE type, bool isHost)
    {
        throw new NotImplementedException();
    }

    public bool IsHostHaveGift()
    {
        throw new NotImplementedException();
    }

    public bool IsHostHaveLandMark()
    {
        throw new NotImplementedException();
    }

    public bool isAnyOneCanCompose()
    {
        throw new NotImplementedException();
    }

    public void OnMsgHouseInfo(UEGSS2CHomeAcutionRe.InfoInfo info)
    {
        throw new NotImplementedException();
    }

    public void SyncHostHomeInfo(UEGSS2CHostHomeInfoSync cmd)
    {
        throw new NotImplementedException();
    }

    public void OnMsgUpgradeFurniture(UEGSS2CFurnitureUpgradeRe cmd)
    {
        throw new NotImplementedException();
    }

    public void OnMsgBuyFurniture(UEGSS2CBuyFurnitureRe cmd)
    {
        throw new NotImplementedException();
    }

    public void OnMsgPutFurniture(UEGSS2CPutFurnitureRe cmd)
    {
        throw new NotImplementedException();
    }

    public void OnMsgStarInteractionAction(UEGSS2CHomeInteractionRe cmd)
    {
        throw new NotImplementedException();
    }

    public void OnMsgEndInteractionAction(UEGSS2CHomeInteractionEndRe cmd)
    {
        throw new NotImplementedException();
    }

    public void OnMsgSyncFurnitureInfo(UEGSS2CSyncFurnitureInfo cmd)
    {
        throw new NotImplementedException();
    }

    public void OnMsgBeginDecoratuin(UEGSS2CHomeBeginDecorationRe cmd)
    {
        throw new NotImplementedException();
    }

    /// <summary>Message box answer: YES opens the welfare page of the home cash.</summary>
    public static void GoToHomeCashWelfarePage(DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
    {
        throw new NotImplementedException();
    }
}
