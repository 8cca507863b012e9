/*
 * Receives friend, block-list and account-invite replies from the server and applies them to the
 * friend manager, the message center and whichever chat or generalize dialogs are open.
 * RegisterPrtclFriend wraps each handler in a HandlerStub and binds it to a numeric protocol id,
 * and the protocol handler then calls these methods as replies arrive. Every handler returns 1
 * when there is no session and 0 otherwise. Where a retcode is read, a non-OK value is reported
 * through NotifyNetError and nothing else changes. Incoming friend requests are queued in the
 * message center with AddRequestorCallback attached, which sends the add-friend response for the
 * requester.
 */
using System.Text;
using GNET;

/// <summary>
/// 友人协议回调
/// </summary>
public class UEPrtclFriend
{
    #region
    /// <summary>
    /// One cached delegate is handed to the message center for every queued friend request, instead
    /// of a new delegate being built per message.
    /// </summary>
    private static UEMessageCenterMan.MessageDelegate AddRequestorCallbackDelegate = AddRequestorCallback;
    /// <summary>
    /// Each PH_ field holds a handler typed as PrtclHandler so RegisterPrtclFriend can wrap it in a
    /// HandlerStub; the fields are set once, when the class is first used.
    /// </summary>
    private static PrtclHandler PH_On_GetMailAndFriend_Re = On_Protocol_GetMailAndFriend_Re;
    private static PrtclHandler PH_On_GetAccountInviteInfo_Re = On_Protocol_GetAccountInviteInfo_Re;
    private static PrtclHandler PH_On_InviteAccountFriend_Re = On_Protocol_InviteAccountFriend_Re;
    private static PrtclHandler PH_On_GetClusterRoleList_Re = On_Protocol_GetClusterRoleList_Re;
    private static PrtclHandler PH_On_AddFriend_Re = On_Protocol_AddFriend_Re;
    private static PrtclHandler PH_On_DelFriend_Re = On_Protocol_DelFriend_Re;
    private static PrtclHandler PH_On_Friend_Status = On_Protocol_Friend_Status;
    private static PrtclHandler PH_On_GetBlackList_Re = On_Protocol_GetBlackList_Re;
    private static PrtclHandler PH_On_AddToBlackList_Re = On_Protocol_AddToBlackList_Re;
    private static PrtclHandler PH_On_DelFromBlackList_Re = On_Protocol_DelFromBlackList_Re;
    private static PrtclHandler PH_On_GetTempFriends_Re = On_Protocol_GetTempFriends_Re;
    #endregion

    /// <summary>
    /// 请求好友数据返回
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    private static int On_Protocol_GetMailAndFriend_Re(GNET.Protocol protocol)
    {
        // Without a session the reply is dropped and 1 is returned; every other path, including a
        // server error, returns 0.
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return 1;

        GetMailAndFriend_Re re = (GetMailAndFriend_Re)protocol;
        NET_ERROR netErr = (NET_ERROR)re.retcode;
        // On a non-OK retcode only the error notice is shown, and the friend manager keeps the
        // data it already had.
        if (netErr != NET_ERROR.NE_OK)
        {
            UEGlobal.NotifyNetError(netErr);
            return 0;
        }

        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        if (friendMan != null)
        {
            // The whole reply object is passed on, and nothing happens when no friend manager
            // exists.
            friendMan.OnReceiveFriendsData(re);
        }

        return 0;
    }
    //收到kakao好友列表协议
    private static int On_Protocol_GetAccountInviteInfo_Re(GNET.Protocol protocol)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return 1;

        // No retcode is read for this reply; it is forwarded whenever a session and a friend
        // manager exist.
        GetAccountInviteInfo_Re re = (GetAccountInviteInfo_Re)protocol;


        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        if (friendMan != null)
        {
            friendMan.OnGetAccountInvitedInfo(re);
        }
        return 0;
    }
    //邀请kakao好友返回
    private static int On_Protocol_InviteAccountFriend_Re(GNET.Protocol protocol)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return 1;

        InviteAccountFriend_Re re = (InviteAccountFriend_Re)protocol;
        // Same error path as the other replies: a non-OK retcode stops before the friend manager
        // is touched.
        NET_ERROR netErr = (NET_ERROR)re.retcode;
        if (netErr != NET_ERROR.NE_OK)
        {
            UEGlobal.NotifyNetError(netErr);
            return 0;
        }

        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        if (friendMan != null)
        {
            friendMan.OnReceiveInviteKakaoFriend(re);
        }
        return 0;
    }
    //收到kakao账号的好友角色列表
    private static int On_Protocol_GetClusterRoleList_Re(GNET.Protocol protocol)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return 1;

        GetClusterRoleList_Re re = (GetClusterRoleList_Re)protocol;
        NET_ERROR netErr = (NET_ERROR)re.retcode;
        if (netErr != NET_ERROR.NE_OK)
        {
            UEGlobal.NotifyNetError(netErr);
            return 0;
        }

        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        if (friendMan != null)
        {
            friendMan.OnReceiveKaKaoRoleListData(re);
        }
        return 0;
    }

    /// 请求加好友返回
    /// <param name="protocol"></param>
    /// <returns></returns>
    private static int On_Protocol_AddFriend_Re(GNET.Protocol protocol)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return 1;

        AddFriend_Re re = (AddFriend_Re)protocol;
        NET_ERROR netErr = (NET_ERROR)re.retcode;
        if (netErr != NET_ERROR.NE_OK)
        {
            UEGlobal.NotifyNetError(netErr);
            return 0;
        }

        // 添加好友
        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        if (friendMan != null)
        {
            // The friend is stored before any dialog refresh, so UpdateView and the two generalize
            // dialogs below read a list that already holds the new entry.
            friendMan.AddFriend(re.friendinfo);

            DlgChatFriend chatFriendDlg = UEGlobal.GetUIMan().GetDialog<DlgChatFriend>();
            if (chatFriendDlg != null)
            {
                chatFriendDlg.UpdateView();
            }

            // The success tip is formatted with the new friend's name, unmarshalled from the
            // reply's name field.
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("FIREND_ADD_SUCCESS"), UEDataUtil.UnmarshalString(re.friendinfo.name)), DlgTipMan.MessageType.ERROR);
            //刷新雇佣界面
            DlgGeneralize tDlgGeneralize = UEGlobal.GetUIMan().GetDialog<DlgGeneralize>();
            if (tDlgGeneralize != null) tDlgGeneralize.UpdateUI();
            //刷新个人推广界面
            DlgGeneralizeBind tDlgGeneralizeBind = UEGlobal.GetUIMan().GetDialog<DlgGeneralizeBind>();
            if (tDlgGeneralizeBind != null) tDlgGeneralizeBind.UpdateUI();

            // A pending private chat opens only when WaitToPrivateChatRoleID is positive and
            // equals the new friend's role id; for example, waiting on 1001 and receiving friend
            // 1001 opens the chat, while a wait of -1 or 0 never matches any reply.
            if (UEGlobal.GetChatMan() != null && UEGlobal.GetChatMan().WaitToPrivateChatRoleID > 0 &&
                UEGlobal.GetChatMan().WaitToPrivateChatRoleID == re.friendinfo.roleid)
            {
                // The wait is cleared before the chat opens, so a later add-friend reply for the
                // same role does not open it a second time.
                UEGlobal.GetChatMan().WaitToPrivateChatRoleID = -1;
                DlgChatMain.ChatWithFriend(re.friendinfo.roleid);
            }
        }

        // This step sits outside the friend-manager check: whenever the block-list dialog is open,
        // the block list is requested again from the server, even if no friend manager exists.
        DlgChatBlack chatBlackDlg = UEGlobal.GetUIMan().GetDialog<DlgChatBlack>();
        if (chatBlackDlg != null)
        {
            UEC2SDlv.GetBlackList();
        }

        return 0;
    }

    /// <summary>
    /// 删除好友返回
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    private static int On_Protocol_DelFriend_Re(GNET.Protocol protocol)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return 1;

        DelFriend_Re re = (DelFriend_Re)protocol;
        NET_ERROR netErr = (NET_ERROR)re.retcode;
        if (netErr != NET_ERROR.NE_OK)
        {
            UEGlobal.NotifyNetError(netErr);
            return 0;
        }

        // 移除好友
        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        if (friendMan != null)
        {
            // The friend is removed by dst_roleid from the reply, then the friend dialog is
            // refreshed so it no longer lists that role.
            friendMan.RemoveFriend(re.dst_roleid);

            DlgChatFriend chatFriendDlg = UEGlobal.GetUIMan().GetDialog<DlgChatFriend>();
            if (chatFriendDlg != null)
            {
                chatFriendDlg.UpdateView();
            }

            // An empty argument array is passed, so the delete tip is shown without any name.
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("FIREND_DEL_SUCCESS"), new object[0]), DlgTipMan.MessageType.ERROR);
        }

        return 0;
    }

    private static int On_Protocol_Friend_Status(GNET.Protocol protocol)
    {
        FriendStatus re = (FriendStatus)protocol;
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return 1;

        // Notices from a role on the block list are dropped before any other work, so a blocked
        // player raises no request, tip or online notice.
        if (UEGlobal.IsInBlackList(re.roleid) == true)
        {
            return 0;
        }

        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        if (friendMan != null)
        {
            // The display name is unmarshalled once and shared by every status case below.
            string strName = UEDataUtil.UnmarshalString(re.name);
            switch ((UENetDef.FRIEND_STATUS)re.status)
            {
                // Incoming friend request: an InviteInfo with the requester's id, name,
                // profession, level and receive time is built and queued in the message center.
                case UENetDef.FRIEND_STATUS.FRIEND_ST_ISADDREQUESTOR:
                    {
                        string strTips = string.Format(UEGlobal.GetString("FIREND_IS_ADD_REQUESTOR"), strName);
                        UEMessageCenterMan.InviteInfo invite = new UEMessageCenterMan.InviteInfo();
                        invite.Desc = strTips;
                        invite.Roleid = re.roleid;
                        // The stored name is decoded with getString("UNICODE"), separately from
                        // the display name used in the tip text.
                        invite.Name = re.name.getString("UNICODE");
                        invite.Profession = re.prof;
                        invite.Level = re.level;
                        invite.InvType = UEMessageCenterMan.InviteType.FriendInvite;
                        invite.time = UETimeUtil.GetTime();
                        UEMessageCenterMan man = UEGlobal.GetMessageCenter();
                        // A request whose tip text and role id match one already queued is not
                        // added again, so repeated notices from the same player leave a single
                        // entry.
                        if (man != null && !man.HaveRepeatInvite(strTips, invite.Roleid))
                        {
                            man.AddMessage(strTips, UEMessageCenterMan.MessageType.Invite, AddRequestorCallbackDelegate, invite);
                        }

                        // This social event is sent for every request notice, whether or not the
                        // message was queued.
                        UEGrowthyMan.SendGrowthySocialEvent(GROWTHY_SOCIAL_RSN.ACCEPT_INVITE, string.Empty);
                    }
                    break;
                case UENetDef.FRIEND_STATUS.FRIEND_ST_ADDEDBYRESPONDER:
                    {
                        UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("FIREND_ADD_RESPONSE_SUCCESS"), strName), DlgTipMan.MessageType.ERROR);
                    }
                    break;
                case UENetDef.FRIEND_STATUS.FRIEND_ST_ADDEDTOBLACK:
                    {
                        UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("FIREND_ADDED_TO_BLACK"), strName), DlgTipMan.MessageType.ERROR);
                    }
                    break;
                case UENetDef.FRIEND_STATUS.FRIEND_ST_ONLINENOTICE:
                    {
                        string strTips = string.Format(UEGlobal.GetString("FIREND_ONLINE_NOTICE"), strName);
                        // Online notices go to the system chat channel rather than a pop-up tip.
                        UEGlobal.AddChatMessage(strTips, UENetDef.ChatChannel.SYSTEM, -1, null);
                    }
                    break;
                // Any other status value is ignored.
                default:
                    break;
            }
        }

        return 0;
    }

    /// <summary>
    /// Called by the message center with a flag and the object given to AddMessage; only a true
    /// flag together with an InviteInfo sends AddFriendResponse for that role id, and every other
    /// combination does nothing.
    /// </summary>
    private static void AddRequestorCallback(bool b, object obj)
    {
        if (b == true)
        {
            UEMessageCenterMan.InviteInfo info = obj as UEMessageCenterMan.InviteInfo;
            if (info != null)
            {
                long roleid = info.Roleid;
                UEC2SDlv.AddFriendResponse(roleid);
            }
        }
    }
   
    
    /// <summary>
    /// 获取黑名单返回
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    private static int On_Protocol_GetBlackList_Re(GNET.Protocol protocol)
    {
        // The get-block-list reply is not checked for a retcode. The local list is replaced by
        // whatever the reply carries.
        GetBlackList_Re re = (GetBlackList_Re)protocol;
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return 1;

        // 更新黑名单
        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        if (friendMan != null)
        {
            // The whole reply goes to ResetBlackList; there is no separate add or remove step
            // here.
            friendMan.ResetBlackList(re);
        }
        return 0;
    }

    /// <summary>
    /// 添加黑名单返回
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    private static int On_Protocol_AddToBlackList_Re(GNET.Protocol protocol)
    {
        AddToBlackList_Re re = (AddToBlackList_Re)protocol;
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return 1;

        // On a non-OK retcode neither the block list nor the friend list is changed.
        NET_ERROR netErr = (NET_ERROR)re.retcode;
        if (netErr != NET_ERROR.NE_OK)
        {
            UEGlobal.NotifyNetError(netErr);
            return 0;
        }

        // 添加黑名单
        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        if (friendMan != null)
        {
            // 更新本地黑名单
            friendMan.AddToBlackList(re.blackinfo);

            // 如果添加的角色存在于我的好友列表，移除好友
            UEFriendMan.FRIEND friend = friendMan.GetFriendByID(re.blackinfo.roleid);
            // A role that was just blocked is also dropped from the friend list, but only when
            // GetFriendByID finds it there.
            if (friend != null)
            {
                friendMan.RemoveFriend(re.blackinfo.roleid);
            }

            // The dialog is refreshed after both the block and the removal, so it shows them
            // together.
            DlgChatFriend chatFriendDlg = UEGlobal.GetUIMan().GetDialog<DlgChatFriend>();
            if (chatFriendDlg != null)
            {
                chatFriendDlg.UpdateView();
            }
        }

        return 0;
    }

    /// <summary>
    /// 删除黑名单返回
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    private static int On_Protocol_DelFromBlackList_Re(GNET.Protocol protocol)
    {
        // No local edit of the block list happens here; the list is rebuilt only by requesting it
        // again, and only when the block-list dialog is open.
        DelFromBlackList_Re re = (DelFromBlackList_Re)protocol;
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return 1;

        // 更新黑名单,删除失败也刷新
        DlgChatBlack chatFriendDlg = UEGlobal.GetUIMan().GetDialog<DlgChatBlack>();
        if (chatFriendDlg != null)
        {
            UEC2SDlv.GetBlackList();
        }
        return 0;
    }

    private static int On_Protocol_GetTempFriends_Re(GNET.Protocol protocol)
    {
        // Like the block-list reply, no retcode is read before the data is used.
        GetTempFriends_Re re = (GetTempFriends_Re)protocol;
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return 1;

        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        if (friendMan != null)
        {
            // The whole reply goes to ResetTempFriendList whenever a friend manager exists.
            friendMan.ResetTempFriendList(re);
        }
        return 0;
    }
	
	/// <summary>
    /// 注册友人Prtcl
    /// </summary>
    /// <param name="handler"></param>
    public static void RegisterPrtclFriend(ProtocolHandler handler)
    {
        // A null handler registers nothing.
        if (handler == null)
            return;

        // Each reply type is bound to its own numeric protocol id, and every stub is built with
        // the same second argument 2; changing an id stops that reply from reaching its handler.
        HandlerStub stub = new HandlerStub(PH_On_GetMailAndFriend_Re, 2);
        handler.RegisterHandler(434, stub);

        HandlerStub stub_GetAccountInviteInfo_Re = new HandlerStub(PH_On_GetAccountInviteInfo_Re, 2);
        handler.RegisterHandler(1707, stub_GetAccountInviteInfo_Re);
        HandlerStub stub_InviteAccountFriend_Re = new HandlerStub(PH_On_InviteAccountFriend_Re, 2);
        handler.RegisterHandler(1705, stub_InviteAccountFriend_Re);
        HandlerStub stub_GetClusterRoleList_Re = new HandlerStub(PH_On_GetClusterRoleList_Re, 2);
        handler.RegisterHandler(834, stub_GetClusterRoleList_Re);
        HandlerStub stub_AddFriend_Re = new HandlerStub(PH_On_AddFriend_Re, 2);
        handler.RegisterHandler(802, stub_AddFriend_Re);
        HandlerStub stub_FriendStatus = new HandlerStub(PH_On_Friend_Status, 2);
        // The friend status notice is registered the same way as the replies, under its own id.
        handler.RegisterHandler(813, stub_FriendStatus);
        HandlerStub stub_DelFriend_Re = new HandlerStub(PH_On_DelFriend_Re, 2);
        handler.RegisterHandler(806, stub_DelFriend_Re);
        HandlerStub stub_GetBlackList_Re = new HandlerStub(PH_On_GetBlackList_Re, 2);
        handler.RegisterHandler(829, stub_GetBlackList_Re);
        HandlerStub stub_AddToBlackList_Re = new HandlerStub(PH_On_AddToBlackList_Re, 2);
        handler.RegisterHandler(815, stub_AddToBlackList_Re);
        HandlerStub stub_DelFromBlackList_Re = new HandlerStub(PH_On_DelFromBlackList_Re, 2);
        handler.RegisterHandler(818, stub_DelFromBlackList_Re);
        HandlerStub stub_GetTempFriends_Re = new HandlerStub(PH_On_GetTempFriends_Re, 2);
        handler.RegisterHandler(809, stub_GetTempFriends_Re);
    }
}
