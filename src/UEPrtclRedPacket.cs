/*
 * Handles the client side of three red-packet protocols. RegisterPrtclRedPacket binds each
 * protocol id to one of the static handlers below, and each handler turns the server payload into
 * RedPacketInfo or receiver records kept by the red-packet manager from UEGlobal. The refresh
 * handler stores one packet, posts a chat broadcast with a link, and re-initialises the matching
 * dialog. The brief reply adds packets in bulk. The detail reply attaches receiver data to a
 * packet the manager must already hold, so it depends on an earlier refresh or brief reply having
 * added that id.
 */
using System;
using UnityEngine;
using GNET;
using BelraVex;

class UEPrtclRedPacket
{
    private static PrtclHandler ms_protoclRefreshRedPacket = null;
    private static PrtclHandler ms_protoclQueryRedPacketBrief_RE = null;
    private static PrtclHandler ms_protoclQueryRedPacketDetail_RE = null;

    //刷新红包数据
    private static int On_Protocol_RefreshRedPacket(GNET.Protocol protocol)
    {
        // Without a session the message is rejected with 1; a missing manager below returns 0
        // instead, so the message counts as handled but is dropped.
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return 1;
        RefreshRedPacket refreshRedPacket = protocol as RefreshRedPacket;
        UERedPacketMan redPacketMan = UEGlobal.GetRedPacketMan();
        if (redPacketMan == null)
            return 0;
        // The sender name arrives in marshalled form and is decoded once, then shared by both
        // channel branches.
        string senderName = UEDataUtil.UnmarshalString(refreshRedPacket.packet_brief.sender_name);
        RedPacketInfo redPacket = null;
        // The chat channel decides the packet type: WORLD gives RedPacketType.World and LEAGUE
        // gives RedPacketType.League.
        if (refreshRedPacket.channel == (int)UENetDef.ChatChannel.WORLD)
        {
            redPacket = new RedPacketInfo(refreshRedPacket.packet_brief.id, refreshRedPacket.packet_brief.sender_id,
                senderName, RedPacketType.World, refreshRedPacket.packet_brief.total_amount);
        }
        else if (refreshRedPacket.channel == (int)UENetDef.ChatChannel.LEAGUE)
        {
            redPacket = new RedPacketInfo(refreshRedPacket.packet_brief.id, refreshRedPacket.packet_brief.sender_id,
                senderName, RedPacketType.League, refreshRedPacket.packet_brief.total_amount);
        }
        // Any other channel leaves redPacket null and returns 1 before anything is stored or
        // broadcast.
        if (redPacket == null)
            return 1;
        // The packet is stored first; the broadcast below only reads its id, sender and amount
        // back from this same object.
        redPacketMan.AddRedPacket(redPacket);
        //发送红包广播消息
        if (refreshRedPacket.channel == (int)UENetDef.ChatChannel.WORLD)
        {
            //世界红包发完全服广播
            string szSender = redPacket.mSenderName;
            uint nRedPacketID = redPacket.mRedPacketID;
            int nTotalAmout = redPacket.mTotalAmout;
            // The link item carries the packet id, so the chat text it produces refers back to
            // this packet.
            UERedPacketWorldLink redPacketWorldLink = UERedPacketWorldLink.CreateLinkItem(UEEditItemType.RedPacket_world_link, nRedPacketID);
            // The format string takes the sender as {0}, the total amount as {1} and the link text
            // as {2}; INVALIDE_ROLE_ID marks the message as having no player sender.
            UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("RedPacket_World_BroadCast"), szSender, nTotalAmout, redPacketWorldLink.GetText()),
                    UENetDef.ChatChannel.WORLD, UENetDef.INVALIDE_ROLE_ID, null, 0, 0, null);
            // The dialog is re-initialised only when GetDialog returns one; otherwise only the
            // manager and chat are updated.
            DlgRedPacketWorld dlgRedPacketWorld = UEGlobal.GetUIMan().GetDialog<DlgRedPacketWorld>();
            if (dlgRedPacketWorld != null)
                dlgRedPacketWorld.OnInit();
        }
        else if (refreshRedPacket.channel == (int)UENetDef.ChatChannel.LEAGUE)
        {
            //家族红包发全族广播
            string szSender = redPacket.mSenderName;
            uint nRedPacketID = redPacket.mRedPacketID;
            int nTotalAmout = redPacket.mTotalAmout;
            // Same steps as the world branch, but with the league link type, text key and chat
            // channel.
            UERedPacketLeagueLink redPacketLeagueLink = UERedPacketLeagueLink.CreateLinkItem(UEEditItemType.RedPacket_league_link, nRedPacketID);
            UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("RedPacket_League_BroadCast"), szSender, nTotalAmout, redPacketLeagueLink.GetText()),
                    UENetDef.ChatChannel.LEAGUE, UENetDef.INVALIDE_ROLE_ID, null, 0, 0, null);
            DlgRedPacketLeague dlgRedPacketLeague = UEGlobal.GetUIMan().GetDialog<DlgRedPacketLeague>();
            if(dlgRedPacketLeague != null)
                dlgRedPacketLeague.OnInit();
        }
        return 0;
    }

    //查询红包概要返回
    private static int On_Protocol_QueryRedPacketBrief_RE(GNET.Protocol protocol)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return 1;
        QueryRedPacketBrief_Re re = protocol as QueryRedPacketBrief_Re;
        UERedPacketMan redPacketMan = UEGlobal.GetRedPacketMan();
        if (redPacketMan == null)
            return 0;
        // Reverse runs in place on the received list, so entries are added last to first and the
        // protocol object keeps the reversed order.
        re.redpacket_list.Reverse();
        foreach (GNET.Rpcdata.RedPacketBrief redPacketBrief in re.redpacket_list)
        {
            string senderName = UEDataUtil.UnmarshalString(redPacketBrief.sender_name);
            // Every entry from this reply is tagged League, whatever channel it came from.
            RedPacketInfo redPacket = new RedPacketInfo(redPacketBrief.id, redPacketBrief.sender_id, senderName, RedPacketType.League, redPacketBrief.total_amount);
            redPacketMan.AddRedPacket(redPacket);
        }
        return 0;
    }

    //查询红包详细信息返回
    private static int On_Protocol_QueryRedPacketDetail_RE(GNET.Protocol protocol)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return 1;
        QueryRedPacketDetail_Re re = protocol as QueryRedPacketDetail_Re;
        UERedPacketMan redPacketMan = UEGlobal.GetRedPacketMan();
        if (redPacketMan == null)
            return 0;
        // A reply for an id the manager does not hold is dropped with 0, and no dialog is touched.
        RedPacketInfo redPacket = redPacketMan.FindRedPacketByID(re.packet_detail.id);
        if (redPacket == null)
            return 0;
        // A new record is built on every reply; the sender, counts and luckiest receiver are
        // copied field by field from the detail.
        RedPacketReceivedInfo redPacketReceivedInfo = new RedPacketReceivedInfo();
        redPacketReceivedInfo.mSenderProf = re.packet_detail.sender.prof;
        redPacketReceivedInfo.mSenderGender = re.packet_detail.sender.gender;
        redPacketReceivedInfo.mReceivedNum = re.packet_detail.received_num;
        redPacketReceivedInfo.mTotalNum = re.packet_detail.total_num;
        redPacketReceivedInfo.mLuckyDogName = UEDataUtil.UnmarshalString(re.packet_detail.luckiest_receiver.name);
        redPacketReceivedInfo.mLuckyDogAmount = re.packet_detail.luckiest_receiver.amount;
        
        // Each receiver in the reply becomes its own name and amount entry, kept in server order.
        foreach (GNET.Rpcdata.RedPacketReceiverInfo redPacketReceiverInfo in re.packet_detail.receiver_list)
        {
            RedPacketSingleReceiverInfo receivedAmountInfo = new RedPacketSingleReceiverInfo();
            receivedAmountInfo.mReceiverName = UEDataUtil.UnmarshalString(redPacketReceiverInfo.name);
            receivedAmountInfo.mReceivedAmount = redPacketReceiverInfo.amount;
            redPacketReceivedInfo.mReceiverList.Add(receivedAmountInfo);
        }
        redPacket.AddReceiverInfo(redPacketReceivedInfo);

        // The type is read back from the manager by id to choose which dialog shows the detail;
        // any other type updates data only.
        RedPacketType packetType = redPacketMan.GetPacketTypeByID(re.packet_detail.id);
        if (packetType == RedPacketType.World)
        {
            DlgRedPacketWorld dlgRedPacketWorld = UEGlobal.GetUIMan().GetDialog<DlgRedPacketWorld>();
            if (dlgRedPacketWorld != null)
                dlgRedPacketWorld.ShowDetail();
        }
        else if (packetType == RedPacketType.League)
        {
            DlgRedPacketLeague dlgRedPacketLeague = UEGlobal.GetUIMan().GetDialog<DlgRedPacketLeague>();
            if (dlgRedPacketLeague != null)
                dlgRedPacketLeague.ShowDetail();
        }
        return 0;
    }

    public static void RegisterPrtclRedPacket(ProtocolHandler handler)
    {
        // A null handler makes registration a no-op.
        if (handler == null) return;
        handler.RegisterHandler((int)ProtocolType.PRID_REFRESHREDPACKET, new HandlerStub(On_Protocol_RefreshRedPacket, HandlerStub.ProcessStage.DEFAULT));
        handler.RegisterHandler((int)ProtocolType.PRID_QUERYREDPACKETBRIEF, new HandlerStub(On_Protocol_QueryRedPacketBrief_RE, HandlerStub.ProcessStage.DEFAULT));
        handler.RegisterHandler((int)ProtocolType.PRID_QUERYREDPACKETDETAIL, new HandlerStub(On_Protocol_QueryRedPacketDetail_RE, HandlerStub.ProcessStage.DEFAULT));
    }
}
