/*
 * Handles homeland server replies. Each static handler casts the incoming UEGSCmd to its expected
 * message type with as, then forwards it to the homeland or maid manager, refreshes any home
 * dialog UIManager reports open, or shows a notice picked by the result code. Some replies trigger
 * a follow-up request: an auction or cancel-bid reply re-fetches that house's info, and a
 * successful normal purchase re-queries the host's home inventory. The house-info reply also runs
 * the item-count check before opening the bid dialog. Every handler returns 0 on all paths, and
 * RegistGSCmdHomeLand binds each to its command id.
 */
using GNET;
using UnityEngine;


public class UEGSCmdHomeLand
{
    public UEGSCmdHomeLand()
    {
        
    }
    
    /// <summary>
    /// 数据同步协议 房屋数据
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_HOUSE_INFOS(UEGSCmd gsCmd)
    {
        // as yields null for any other message type, so a mismatched command falls through to
        // return 0 with no effect.
        UEGSS2CSyncHouseInfo cmd = gsCmd as UEGSS2CSyncHouseInfo;
        if (cmd != null)
        {
            UEHomeLandMan home_man = UEGlobal.GetHomelandMan();
            // Many handlers here require houseInfoList to be non-null as well as the manager;
            // while it is null, their messages are dropped.
            if(home_man != null && home_man.houseInfoList != null)
            {
                // The list is replaced, not merged: it is cleared, then refilled in the server's
                // order, so an empty infos array leaves it empty.
                home_man.houseInfoList.Clear();
                for (int i = 0; i < cmd.infos.Length; ++i)
                {
                    home_man.houseInfoList.Add(cmd.infos[i]);
                }
            }
        }

        return 0;
    }
    /// <summary>
    /// 拍卖房屋返回结果 
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_HOME_AUCTION_RE(UEGSCmd gsCmd)
    {
        UEGSS2CHomeAcutionRe cmd = gsCmd as UEGSS2CHomeAcutionRe;
        if (cmd != null)
        {
            UEHomeLandMan home_man = UEGlobal.GetHomelandMan();
            if (home_man != null && home_man.houseInfoList != null)
            {
                // The manager receives cmd.info before the null check below, so it is called even
                // when info is null; the dialog, notice and re-request further down need info.
                home_man.OnMsgHouseInfo(cmd.info);                
            }
        }
        if (cmd != null && cmd.info != null)
        {
            // Both outcomes end by re-requesting this house's info with the world and house ids
            // from the reply, so a fresh house-info request follows every bid reply that carries
            // info; only success updates the open auction filter dialog.
            if (cmd.retcode == (int)GS_ERROR.ERROR_SUCCESS)
            {
                DlgHomeAuctionFilter dialog = UIManager.Instance.GetDialog<DlgHomeAuctionFilter>();
                if (dialog != null)
                {
                    dialog.UpdateHouseInfo(cmd);
                }
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_BID_SUCCESS"), DlgTipMan.MessageType.ERROR);
                UEC2SCmd.GetHouseInfo(cmd.world_id, cmd.info.house_id);
            }
            else
            {
                // Failure text comes from GetGSErrorMsg for the returned code rather than from a
                // fixed string key.
                UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((GS_ERROR)cmd.retcode), DlgTipMan.MessageType.ERROR);
                UEC2SCmd.GetHouseInfo(cmd.world_id, cmd.info.house_id);
            }
        }

        return 0;
    }
    //家具升级返回
    public static int On_GsCmd_Furniture_Upgrade_Re(UEGSCmd gsCmd)
    {
        UEGSS2CFurnitureUpgradeRe cmd = gsCmd as UEGSS2CFurnitureUpgradeRe;
        if (cmd != null)
        {
            UEHomeLandMan home_man = UEGlobal.GetHomelandMan();
            if (home_man != null && home_man.houseInfoList != null)
            {
                // Like the buy, put, sync, decoration and interaction handlers here, this passes
                // the whole reply to UEHomeLandMan only when houseInfoList exists.
                home_man.OnMsgUpgradeFurniture(cmd);
            }
        }
        return 0;
    }
    /// <summary>
    /// 购买家具返回结果
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_BUY_FURNITURE_RE(UEGSCmd gsCmd)
    {
        UEGSS2CBuyFurnitureRe cmd = gsCmd as UEGSS2CBuyFurnitureRe;
        if (cmd != null)
        {
            UEHomeLandMan home_man = UEGlobal.GetHomelandMan();
            if (home_man != null && home_man.houseInfoList != null)
            {
                home_man.OnMsgBuyFurniture(cmd);
            }
        }

        return 0;
    }
    /// <summary>
    /// 摆放家具返回结果
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_PUT_FURNITURE_RE(UEGSCmd gsCmd)
    {
        UEGSS2CPutFurnitureRe cmd = gsCmd as UEGSS2CPutFurnitureRe;
        if (cmd != null)
        {
            UEHomeLandMan home_man = UEGlobal.GetHomelandMan();
            if (home_man != null && home_man.houseInfoList != null)
            {
                home_man.OnMsgPutFurniture(cmd);
            }
        }

        return 0;
    }
    /// <summary>
    /// 获取女仆请求结果
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_GET_MAID_RE(UEGSCmd gsCmd)
    {
        UEGSS2CHomeGetMaidRe cmd = gsCmd as UEGSS2CHomeGetMaidRe;
        if (cmd != null)
        {
            UEHomeMaidMan home_maid_man = UEGlobal.GetHomeMaidMan();
            if (home_maid_man != null)
            {
                // The maid handlers need only UEHomeMaidMan; unlike the homeland handlers, they do
                // not depend on houseInfoList.
                home_maid_man.OnMsgHomeGetMaidRe(cmd);
            }
        }

        return 0;
    }
    /// <summary>
    /// 激活家具女仆返回结果
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_ACTIVE_MAID_RE(UEGSCmd gsCmd)
    {
        UEGSS2CHomeActiveMaidRe cmd = gsCmd as UEGSS2CHomeActiveMaidRe;
        if (cmd != null)
        {
            UEHomeMaidMan home_maid_man = UEGlobal.GetHomeMaidMan();
            if (home_maid_man != null)
            {
                home_maid_man.OnMsgHomeActiveMaidRe(cmd);
            }
        }

        return 0;
    }
    /// <summary>
    /// 玩家访问主人家园时与女仆交互返回结果
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_INTERACTION_RE(UEGSCmd gsCmd)
    {
        UEGSS2CHomeInteractionRe cmd = gsCmd as UEGSS2CHomeInteractionRe;
        if (cmd != null)
        {
            UEHomeLandMan home_man = UEGlobal.GetHomelandMan();
            if (home_man != null && home_man.houseInfoList != null)
            {
                // Interaction replies go to UEHomeLandMan, not UEHomeMaidMan, and so are dropped
                // while houseInfoList is null.
                home_man.OnMsgStarInteractionAction(cmd);
            }
        }

        return 0;
    }
    /// <summary>
    /// 与女仆交互结束返回结果
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_INTERACTION_END_RE(UEGSCmd gsCmd)
    {
        UEGSS2CHomeInteractionEndRe cmd = gsCmd as UEGSS2CHomeInteractionEndRe;
        if (cmd != null)
        {
            UEHomeLandMan home_man = UEGlobal.GetHomelandMan();
            if (home_man != null && home_man.houseInfoList != null)
            {
                home_man.OnMsgEndInteractionAction(cmd);
            }
        }

        return 0;
    }
    /// <summary>
    /// 同步宅邸内家具信息
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_SYCN_FURNITURE_RE(UEGSCmd gsCmd)
    {
        UEGSS2CSyncFurnitureInfo cmd = gsCmd as UEGSS2CSyncFurnitureInfo;
        if (cmd != null)
        {
            UEHomeLandMan home_man = UEGlobal.GetHomelandMan();
            if (home_man != null && home_man.houseInfoList != null)
            {
                home_man.OnMsgSyncFurnitureInfo(cmd);
            }
        }

        return 0;
    }
    /// <summary>
    /// 获取单个房屋信息返回结果
    /// </summary>
    /// <param name="gscmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_Home_Get_House_Info_Re(UEGSCmd gscmd)
    {
        UEGSS2CHomeGetHouseInfoRE cmd = gscmd as UEGSS2CHomeGetHouseInfoRE;
        if (cmd == null)
            return 0;

        //拍卖屋
        DlgHomeAuctionFilter dialog = UIManager.Instance.GetDialog<DlgHomeAuctionFilter>();
        if (dialog != null)
        {
            dialog.UpdateHouseInfo(cmd);
        }
        //家园入口
        DlgHomeNew dlgHome = UIManager.Instance.GetDialog<DlgHomeNew>();
        if (dlgHome != null)
            dlgHome.OnHouseInfoReceive(cmd);

        UEHomeLandMan home_man = UEGlobal.GetHomelandMan();
        if (home_man != null && home_man.IsHostTryingToBiddingAnyHouse())
        {
            UEHomeLandMan.HostHouseInfo host_house_info = home_man.GetOnBidHouseInfo();
            if(host_house_info != null)
            {
                DATA_TYPE dt;
                // The pending bid's tid selects a HOME_CONFIG record; as gives null if the record
                // has another type, and then no dialog or notice follows, though the pending bid
                // is still cleared.
                HOME_CONFIG homeconfig = UEGlobal.GetDataMan().GetData((uint)host_house_info.tid, ID_SPACE.ID_SPACE_CONFIG, out dt) as HOME_CONFIG;
                // The reply must concern the pending bid's house, matched by world id and by the
                // config's house_id; a reply about any other house only clears the pending bid.
                if (homeconfig != null && host_house_info.world_id == cmd.info.world_id && homeconfig.house_id == cmd.info.house_id)
                {
                    // own_num is the host's pack count of item 2523, the quantity tested against
                    // each price below.
                    int own_num = UEGlobal.GetHostPackSet().GetItemNum(2523u, true);
                    if (cmd.info.house_state == (byte)PROTO_TYPES.HOME_HOUSE_FREE)
                    {
                        // For a free house the minimum is the config's auction_base_price, and the
                        // buy dialog opens preset to exactly that price.
                        if (own_num < homeconfig.auction_base_price)
                        {
                            // Both shortfall popups are yes/no boxes wired to
                            // UEHomeLandMan.GoToHomeCashWelfarePage; only the string key differs
                            // between the below-price and below-increment cases.
                            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("HOME_PRICE_LOWWERLIMIT2"), string.Empty, UEHomeLandMan.GoToHomeCashWelfarePage, null, null);
                            // These early returns skip ClearOnBidHouseInfo at the end, so the
                            // pending bid info stays set after a shortfall popup.
                            return 0;
                        }

                        // The dialog opens only after the count check passes; SetInfo and SetPrice
                        // fill it from the config and the reply's world id.
                        DlgHomeAuctionBuy resource = UIManager.Instance.OpenDialog<DlgHomeAuctionBuy>(false);
                        if (resource != null)
                        {
                            resource.SetInfo(homeconfig, cmd.info.world_id);
                            resource.SetPrice(homeconfig.auction_base_price);
                        }
                    }                   
                    else if (cmd.info.house_state == (byte)PROTO_TYPES.HOME_HOUSE_IN_AUCTION)
                    {
                        // A house in auction needs round(price * 1.1f). Example: with price 1000
                        // the required bid is 1100; own_num 900 gets the first popup, 1050 the
                        // second, and 1100 or more opens the buy dialog preset to 1100.
                        if (own_num < cmd.info.price)
                        {
                            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("HOME_PRICE_LOWWERLIMIT2"), string.Empty, UEHomeLandMan.GoToHomeCashWelfarePage, null, null);
                            return 0;
                        }
                        //加价幅度10%
                        if (own_num >= cmd.info.price && own_num < (int)Mathf.Round(cmd.info.price * 1.1f))
                        {
                            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("HOME_PRICE_LOWWERLIMIT3"), string.Empty, UEHomeLandMan.GoToHomeCashWelfarePage, null, null);
                            return 0;
                        }
                        DlgHomeAuctionBuy resource = UIManager.Instance.OpenDialog<DlgHomeAuctionBuy>(false);
                        if (resource != null)
                        {
                            resource.SetInfo(homeconfig, cmd.info.world_id);
                            resource.SetPrice((int)Mathf.Round(cmd.info.price * 1.1f));
                        }
                    }
                    else if (cmd.info.house_state == (byte)PROTO_TYPES.HOME_HOUSE_SOLD_OUT)
                    {
                        // Sold-out and closed houses only show a notice; any other state value
                        // shows nothing, and in every non-returning case the pending bid is
                        // cleared next.
                        UEGlobal.ShowNotify(UEGlobal.GetString("HOME_SOLD_OUT"), DlgTipMan.MessageType.ERROR);
                    }
                    else if (cmd.info.house_state == (byte)PROTO_TYPES.HOME_HOUSE_CLOSE)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("HOME_CLOSE"), DlgTipMan.MessageType.ERROR);
                    }
                }
            }
            // Runs whenever a bid was pending and no shortfall return fired, including when the
            // config lookup or the house match failed.
            home_man.ClearOnBidHouseInfo();

        }
        return 0;
    }
    /// <summary>
    /// 获取全地图房屋信息返回结果
    /// </summary>
    /// <param name="gscmd"></param>
    /// <returns></returns>
    public static int On_GsCmd_Get_All_House_Info_Re(UEGSCmd gscmd)
    {
        UEGSS2CHomeGetAllHouseInfoRe cmd = gscmd as UEGSS2CHomeGetAllHouseInfoRe;
        if (cmd != null)
        {
            DlgHomeAuctionFilter dialog = UIManager.Instance.GetDialog<DlgHomeAuctionFilter>();
            if(dialog != null)
            {
                // The full-map reply is applied only to the auction filter dialog; if that dialog
                // is not open, the data is discarded.
                dialog.SetHomeAllHouseData(cmd);
            }
        }

        return 0;
    }
    /// <summary>
    /// 取消竞价返回结果
    /// </summary>
    /// <param name="gscmd"></param>
    /// <returns></returns>
    public static int On_GsCmd_Home_Cancel_Bid_Re(UEGSCmd gscmd)
    {
        UEGSS2CHomeCancelBidRe cmd = gscmd as UEGSS2CHomeCancelBidRe;
        if(cmd != null)
        {
            // Success and failure differ only in the notice; the house info is re-requested either
            // way.
            if(cmd.result == (int)GS_ERROR.ERROR_SUCCESS)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_CANCEL_SUCCESS"), DlgTipMan.MessageType.ERROR);
            }
            else
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_CANCEL_FAIL"), DlgTipMan.MessageType.ERROR);
            }
            UEC2SCmd.GetHouseInfo(cmd.world_id, cmd.house_id);
        }

        return 0;
    }
    /// <summary>
    /// 开始装修返回
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_BEGIN_DECORATION_RE(UEGSCmd gsCmd)
    {
        UEGSS2CHomeBeginDecorationRe cmd = gsCmd as UEGSS2CHomeBeginDecorationRe;
        if (cmd != null)
        {
            UEHomeLandMan home_man = UEGlobal.GetHomelandMan();
            if (home_man != null && home_man.houseInfoList != null)
            {
                home_man.OnMsgBeginDecoratuin(cmd);
            }
        }

        return 0;
    }
    /// <summary>
    /// 主人宅邸数据同步
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GsCmd_Host_Home_Sync(UEGSCmd gsCmd)
    {
        UEGSS2CHostHomeInfoSync cmd = gsCmd as UEGSS2CHostHomeInfoSync;
        if (cmd != null)
        {
            UEHomeLandMan home_man = UEGlobal.GetHomelandMan();
            if (home_man != null && home_man.houseInfoList != null)
            {
                // The manager sync is skipped without houseInfoList, but the two dialog refreshes
                // below still run whenever the cast succeeded.
                home_man.SyncHostHomeInfo(cmd);
            }

            DlgHomeInfo dialog = UIManager.Instance.GetDialog<DlgHomeInfo>();
            if(dialog != null)
            {
                dialog.UpdateHostHomeInfo();
            }
            DlgHomeAuctionFilterBuy dlg = UIManager.Instance.GetDialog<DlgHomeAuctionFilterBuy>();
            if(dlg != null)
            {
                dlg.ReFresh();
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取主人房屋及装修方案信息返回
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GsCmd_Home_Inventory_Query_Re(UEGSCmd gsCmd)
    {
        UEGSS2CHomeInvertoryQueryRe cmd = gsCmd as UEGSS2CHomeInvertoryQueryRe;
        if(cmd != null)
        {
            DlgHomeAuctionFilterBuy dialog = UIManager.Instance.GetDialog<DlgHomeAuctionFilterBuy>();
            if(dialog != null)
            {
                // Only the purchase dialog consumes this reply; while it is closed, the reply has
                // no effect.
                dialog.SetHomeAllHouseData(cmd);
            }
        }
        return 0;
    }
    /// <summary>
    /// 通过普通屋屋返回通知
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GsCmd_Home_Normal_House_Buy_Re(UEGSCmd gsCmd)
    {
        UEGSS2CHomeNormalHouseBuyRe cmd = gsCmd as UEGSS2CHomeNormalHouseBuyRe;
        if(cmd != null)
        {
            if(cmd.result == (int)GS_ERROR.ERROR_SUCCESS)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_BUY_SUCCESS"), DlgTipMan.MessageType.SPECIAL);
                // After a successful purchase, a fresh inventory query is sent and an open
                // DlgHomeInfo is refreshed in the same call; a failure only shows a notice.
                UEC2SCmd.HomeInventoryQuery();

                DlgHomeInfo dialog = UIManager.Instance.GetDialog<DlgHomeInfo>();
                if(dialog != null)
                {
                    dialog.UpdateHostHomeInfo();
                }
            }
            else
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_BUY_FAIL"), DlgTipMan.MessageType.ERROR);
            }
        }

        return 0;
    }
    /// <summary>
    /// 屋屋释放返回结果
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GsCmd_Home_Release_Re(UEGSCmd gsCmd)
    {
        UEGSS2CHomeReleaseRe cmd = gsCmd as UEGSS2CHomeReleaseRe;
        if(cmd != null)
        {
            // Only the cancel-bid and give-up release types produce a notice; any other
            // releaseType is ignored, and unlike the cancel-bid handler, no house info is
            // re-requested here.
            if(cmd.releaseType == (int)PROTO_TYPES.RELEASE_CANCLE_BID_RESULT)
            {
                if(cmd.result == (int)GS_ERROR.ERROR_SUCCESS)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("HOME_CANCEL_SUCCESS"), DlgTipMan.MessageType.ERROR);
                }
                else
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("HOME_CANCEL_FAIL"), DlgTipMan.MessageType.ERROR);
                }
            }
            else if(cmd.releaseType == (int)PROTO_TYPES.RELEASE_GIVE_UP_RESULT)
            {
                if (cmd.result == (int)GS_ERROR.ERROR_SUCCESS)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("HOME_GIVEUP_CANCEL_SUCCESS"), DlgTipMan.MessageType.ERROR);
                }
                else
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("HOME_GIVEUP_CANCEL_FAIL"), DlgTipMan.MessageType.ERROR);
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// 修改宅邸维护费返回结果
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GsCmd_Home_MainTain_ChangeMoney_Re(UEGSCmd gsCmd)
    {
        UEGSS2CHomeMainTainChangeMoneyRe cmd = gsCmd as UEGSS2CHomeMainTainChangeMoneyRe;
        if(cmd != null)
        {
            DlgHomeInfo dlg = UIManager.Instance.GetDialog<DlgHomeInfo>();
            // result is a bool here; with DlgHomeInfo closed neither branch runs, so even a
            // failure shows no notice.
            if (dlg != null && cmd.result)
            {
                dlg.OnMainTainChangeMoneyRe(cmd);
            }
            else if (dlg != null && !cmd.result)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_MAINTAIN_SAVE_FAIL"), DlgTipMan.MessageType.ERROR);
            }
        }

        return 0;
    }
    /// <summary>
    /// 宅邸内部搜寻型地标交互结束返回
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GsCmd_Home_Indoor_Update_Re(UEGSCmd gsCmd)
    {
        UEGSS2CHomeIndoorUpdateRe cmd = gsCmd as UEGSS2CHomeIndoorUpdateRe;
        if(cmd != null)
        {
            // result is compared as uint against ERROR_SUCCESS, so any other code, including one
            // outside GS_ERROR, shows the failure notice.
            if(cmd.result == (uint)GS_ERROR.ERROR_SUCCESS)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_UPDATE_SUCCESS"), DlgTipMan.MessageType.SPECIAL);
            }
            else
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_UPDATE_FAIl"), DlgTipMan.MessageType.ERROR);
            }
        }

        return 0;
    }
    /// <summary>
    /// 激活地标返回结果
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GsCmd_LandMark_Active_Re(UEGSCmd gsCmd)
    {
        UEGSS2CHomeLandMarkActiveRe cmd = gsCmd as UEGSS2CHomeLandMarkActiveRe;
        if(cmd != null)
        {
            // Zero counts as success; every other result code shows the activation-failure notice.
            if(cmd.result == 0)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_ACTIVE_SUCCESS"), DlgTipMan.MessageType.ERROR);
            }
            else
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("HOME_ACTIVE_FAIL"), DlgTipMan.MessageType.ERROR);
            }
        }

        return 0;
    }
    /// <summary>
    /// 访客宅邸内地标搜寻奖励结果返回
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GsCmd_Home_Vistor_Gather_Re(UEGSCmd gsCmd)
    {
        UEGSS2CHomeVistorGatherResult cmd = gsCmd as UEGSS2CHomeVistorGatherResult;
        if (cmd != null)
        {
            // The reward dialog is opened for each gather result and filled from the whole reply;
            // if OpenDialog returns null, nothing is shown.
            DlgHomeBoardReward dialog = UEGlobal.GetUIMan().OpenDialog<DlgHomeBoardReward>(false);
            if (dialog != null)
            {
                dialog.Init(cmd);
            }
        }
        return 0;
    }
    /// <summary>
    /// 主人个人收集地标返回结果
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GsCmd_Home_Owner_Obtain_Re(UEGSCmd gsCmd)
    {
        UEGSS2CHomeOwnerObtainResult cmd = gsCmd as UEGSS2CHomeOwnerObtainResult;
        if (cmd != null)
        {
        }
        return 0;
    }
    public static void RegistGSCmdHomeLand(UEGSCmdHandler handler)
    {
        // A null handler registers nothing; otherwise each id below goes to RegisterCmdHandler,
        // which keeps an id's first handler, so one registered earlier by another module would
        // take precedence over these.
        if (handler == null)
        {
            return;
        }

        //数据同步协议
        handler.RegisterCmdHandler(291, On_GSCmd_HOUSE_INFOS);
        //房屋竞拍结果
        handler.RegisterCmdHandler(292, On_GSCmd_HOME_AUCTION_RE);
        //购买家具返回结果
        handler.RegisterCmdHandler(297, On_GSCmd_BUY_FURNITURE_RE);
        //摆放家具返回结果
        handler.RegisterCmdHandler(298, On_GSCmd_PUT_FURNITURE_RE);
        //同步宅邸内家具信息
        handler.RegisterCmdHandler(299, On_GSCmd_SYCN_FURNITURE_RE);
        //获取房屋信息返回结果
        handler.RegisterCmdHandler(303, On_GSCmd_Home_Get_House_Info_Re);
        //获取全地图房屋信息返回结果
        handler.RegisterCmdHandler(304, On_GsCmd_Get_All_House_Info_Re);
        //开始装修返回
        handler.RegisterCmdHandler(305, On_GSCmd_BEGIN_DECORATION_RE);
        //取消竞价返回结果
        handler.RegisterCmdHandler(306, On_GsCmd_Home_Cancel_Bid_Re);
        //主人宅邸信息数据同步
        handler.RegisterCmdHandler(307, On_GsCmd_Host_Home_Sync);
        //通过普通屋屋返回通知
        handler.RegisterCmdHandler(309, On_GsCmd_Home_Normal_House_Buy_Re);
        //获取主人房屋及装修方案信息返回
        handler.RegisterCmdHandler(308, On_GsCmd_Home_Inventory_Query_Re);
        //屋屋释放返回结果
        handler.RegisterCmdHandler(310, On_GsCmd_Home_Release_Re);
        //获取女仆请求结果
        handler.RegisterCmdHandler(311, On_GSCmd_GET_MAID_RE);
        //激活家具女仆返回结果
        handler.RegisterCmdHandler(312, On_GSCmd_ACTIVE_MAID_RE);
        //玩家访问主人家园时与女仆交互返回结果
        handler.RegisterCmdHandler(313, On_GSCmd_INTERACTION_RE);
        //修改宅邸维护費返回結果
        handler.RegisterCmdHandler(314, On_GsCmd_Home_MainTain_ChangeMoney_Re);
        //与女仆交互结束返回结果
        handler.RegisterCmdHandler(315, On_GSCmd_INTERACTION_END_RE);
        //宅邸内部搜寻型地标交互结束通知
        handler.RegisterCmdHandler(321, On_GsCmd_Home_Indoor_Update_Re);
        //激活地标返回结果
        handler.RegisterCmdHandler(322, On_GsCmd_LandMark_Active_Re);
        //访客宅邸内地标搜寻结果返回
        handler.RegisterCmdHandler(325, On_GsCmd_Home_Vistor_Gather_Re);
        //主人个人收集地标返回结果
        handler.RegisterCmdHandler(326, On_GsCmd_Home_Owner_Obtain_Re);
        //家具升级返回
        handler.RegisterCmdHandler(328, On_GsCmd_Furniture_Upgrade_Re);

    }
}
