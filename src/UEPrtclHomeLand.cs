/*
 * Routes homeland replies from the server to the dialogs that show them, and the open-world list
 * also to the homeland manager. RegisterPrtclHomeLand binds each handler, held in a static
 * PrtclHandler field, to a numeric protocol id through a HandlerStub. Each handler casts with
 * 'as', so a reply of another type gives null instead of throwing, then looks up its dialogs and
 * updates only those that are open. Every handler returns 0, and no reply is kept when its dialog
 * is closed.
 */
using GNET;

public class UEPrtclHomeLand
{
    #region 内存
    /// <summary>
    /// Each field holds one handler as a PrtclHandler so the register method can wrap it; they are
    /// set once, when the class is first used.
    /// </summary>
    private static PrtclHandler PH_On_Protocol_Normal_House_List_Get_Re = On_Protocol_Normal_House_List_Get_Re;
    private static PrtclHandler PH_On_Protocol_HomeAnnouncementUpdate_Re = On_Protocol_HomeAnnouncementUpdate_Re;
    private static PrtclHandler PH_On_Protocol_HomeAnnouncementQuery_Re = On_Protocol_HomeAnnouncementQuery_Re;
    private static PrtclHandler PH_On_Protocol_HomeAccessUpdate_Re = On_Protocol_HomeAccessUpdate_Re;
    private static PrtclHandler PH_On_Protocol_HomeMainTainInfo_Re = On_Protocol_HomeMainTainInfo_Re;
    private static PrtclHandler PH_On_Protocol_HomeWorldOpenCountDown_Re = On_Protocol_HomeWorldOpenCountDown_Re;
    private static PrtclHandler PH_On_Protocol_HomeOpenWorldList_Re = On_Protocol_HomeOpenWorldList_Re;
    private static PrtclHandler PH_On_Protocol_HomeGetVisitorMessage_Re = On_Protocol_HomeGetVisitorMessage_Re;
    #endregion

    #region 协议处理
    private static int On_Protocol_Normal_House_List_Get_Re(Protocol protocol)
    {
        // A failed cast yields null, and the dialog is then left untouched.
        NormalHouseListGet_Re re = protocol as NormalHouseListGet_Re;
        if (re != null)
        {
            // If the visit dialog is not open the reply is simply dropped.
            DlgHomeVisitmain targetDlg = UIManager.Instance.GetDialog<DlgHomeVisitmain>();
            if (targetDlg != null)
                targetDlg.UpdateData(re);
        }

        return 0;
    }

    private static int On_Protocol_HomeAnnouncementUpdate_Re(Protocol protocol)
    {
        var resp = protocol as HomeAnnouncementUpdate_Re;
        DlgHomeInfo dlg = UIManager.Instance.GetDialog<DlgHomeInfo>();
        if (dlg != null)
        {
            dlg.OnUpdateMsgReceive(resp);
        }

        return 0;
    }

    private static int On_Protocol_HomeAnnouncementQuery_Re(Protocol protocol)
    {
        // The same query reply feeds both DlgHomeInfo and DlgHomeNew; each is checked on its own,
        // so either or both may be open and updated.
        var resp = protocol as HomeAnnouncementQuery_Re;
        DlgHomeInfo dlg = UIManager.Instance.GetDialog<DlgHomeInfo>();
        if (dlg != null && resp != null)
        {
            dlg.OnQueryMsgReceive(resp);
        }

        var dlg1 = UIManager.Instance.GetDialog<DlgHomeNew>();
        if (dlg1 != null && resp != null)
        {
            dlg1.OnQueryMsgReceive(resp);
        }

        return 0;
    }

    private static int On_Protocol_HomeAccessUpdate_Re(Protocol protocol)
    {
        var resp = protocol as HomeAccessUpdate_Re;
        DlgHomeInfo dlg = UIManager.Instance.GetDialog<DlgHomeInfo>();
        if (dlg != null && resp != null)
        {
            dlg.OnVisitSettingMsgReceive(resp);
        }

        return 0;
    }

    private static int On_Protocol_HomeMainTainInfo_Re(Protocol protocol)
    {
        // The maintain query reply is delivered to DlgHomeInfo through OnMainTainInfoUpdate, only
        // when the cast succeeds and the dialog is open.
        var resp = protocol as HomeMaintainQuery_Re;
        DlgHomeInfo dlg = UIManager.Instance.GetDialog<DlgHomeInfo>();
        if (dlg != null && resp != null)
        {
            dlg.OnMainTainInfoUpdate(resp);
        }

        return 0;
    }


    private static int On_Protocol_HomeWorldOpenCountDown_Re(Protocol protocol)
    {
        // The countdown reaches the auction filter dialog only when the cast succeeds and that
        // dialog is open.
        HomeWorldOpenCountDown_Re re = protocol as HomeWorldOpenCountDown_Re;
        if (re != null)
        {
            DlgHomeAuctionFilter dlg = UIManager.Instance.GetDialog<DlgHomeAuctionFilter>();
            if (dlg != null)
                dlg.ReFreshWorldOpenCountDown(re);
        }

        return 0;
    }

    private static int On_Protocol_HomeOpenWorldList_Re(Protocol protocol)
    {
        HomeOpenWorldListGet_Re re = protocol as HomeOpenWorldListGet_Re;
        // The manager is updated whether or not the filter dialog is open, and before ReFreshPage,
        // which is given no data of its own.
        UEHomeLandMan man = UEGlobal.GetHomelandMan();
        if (man != null)
        {
            man.RefreshHomeOpenWorld(re);
        }

        DlgHomeAuctionFilter dlg = UIManager.Instance.GetDialog<DlgHomeAuctionFilter>();
        if (dlg != null)
        {
            dlg.ReFreshPage();
        }
        return 0;
    }

    private static int On_Protocol_HomeGetVisitorMessage_Re(Protocol protocol)
    {
        HomeGetVisitorMessage_Re resData = protocol as HomeGetVisitorMessage_Re;
        // This handler finds its dialog through UEGlobal.GetUIMan(), while the others in this file
        // use UIManager.Instance.
        DlgHomeBoard board = UEGlobal.GetUIMan().GetDialog<DlgHomeBoard>();
        if (board != null)
        {
            board.Refresh(resData);
        }
        return 0;
    }
    #endregion

    /// <summary>
    /// 注册家园Prtcl
    /// </summary>
    /// <param name="handler"></param>
    public static void RegisterPrtclHomeLand(ProtocolHandler handler)
    {
        // A null handler registers nothing.
        if (handler == null)
            return;

        // Each reply type is bound to its own numeric protocol id, and every stub uses the same
        // second argument 2; changing an id stops that reply from reaching its handler.
        HandlerStub stub_On_Protocol_Normal_House_List_Get_Re = new HandlerStub(PH_On_Protocol_Normal_House_List_Get_Re, 2);
        handler.RegisterHandler(1532, stub_On_Protocol_Normal_House_List_Get_Re);

        HandlerStub stub_HomeAnnouncementUpdateRe = new HandlerStub(PH_On_Protocol_HomeAnnouncementUpdate_Re, 2);
        handler.RegisterHandler(1534, stub_HomeAnnouncementUpdateRe);

        HandlerStub stub_HomeAnnouncementQueryRe = new HandlerStub(PH_On_Protocol_HomeAnnouncementQuery_Re, 2);
        handler.RegisterHandler(1536, stub_HomeAnnouncementQueryRe);

        HandlerStub stub_HomeAccessUpdateRe = new HandlerStub(PH_On_Protocol_HomeAccessUpdate_Re, 2);
        handler.RegisterHandler(1540, stub_HomeAccessUpdateRe);

        HandlerStub stub_HomeMaintainQueryRe = new HandlerStub(PH_On_Protocol_HomeMainTainInfo_Re, 2);
        handler.RegisterHandler(1538, stub_HomeMaintainQueryRe);

        HandlerStub stub_HomeOpenWorldListRe = new HandlerStub(PH_On_Protocol_HomeOpenWorldList_Re, 2);
        handler.RegisterHandler(1544, stub_HomeOpenWorldListRe);

        HandlerStub stub_HomeWorldOpenCountDown_Re = new HandlerStub(PH_On_Protocol_HomeWorldOpenCountDown_Re, 2);
        handler.RegisterHandler(1556, stub_HomeWorldOpenCountDown_Re);

        HandlerStub stub_HomeGetVisitorMessage_Re = new HandlerStub(PH_On_Protocol_HomeGetVisitorMessage_Re, 2);
        handler.RegisterHandler(1560, stub_HomeGetVisitorMessage_Re);
    }
}
