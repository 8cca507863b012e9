/*
 * Handles two welfare replies about role binding. The bind result is shown to the player in a
 * message box, and the bind-info reply rebuilds the welfare manager's two detail lists and
 * refreshes whichever bind dialogs are open. RegisterPrtclWelfare connects both handlers to a
 * ProtocolHandler at level 2. The handlers use direct casts, so a Protocol of another type throws
 * InvalidCastException.
 */
using System.Collections.Generic;
using GNET;
using BelraVex;

public class UEPrtclWelfare
{
    static PrtclHandler sm_PrtclHandlerPlayerBindPartner = null;
    static PrtclHandler sm_PrtclHandlerGetRoleBindRe = null;

	
	public static int On_Protocol_PlayerBindPartner_Re(Protocol protocol)
    {
        PlayerBindPartner_Re p = (PlayerBindPartner_Re)protocol;
        // Retcode 0 shows the success strings, and three specific codes each pick their own
        // localized description, with 1255 and 1257 sharing a title. Any other code falls back to
        // the generic network error text under the failure title.
        if (p.retcode == 0)
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK,
                UEGlobal.GetString("BIND_OK_DESC"),
                UEGlobal.GetString("BIND_OK_TITLE"),
                null, null, null, null, false, false, false);
        }
        else if(p.retcode == 1255)
        { 
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK,
                UEGlobal.GetString("BIND_TIME_LIMIT_DESC"),
                UEGlobal.GetString("BIND_TIME_LIMIT_TITLE"),
                null, null, null, null, false, false, false);
        }
        else if (p.retcode == 1257)
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK,
                UEGlobal.GetString("BOUND_TIME_LIMIT_DESC"),
                UEGlobal.GetString("BIND_TIME_LIMIT_TITLE"),
                null, null, null, null, false, false, false);
        }
        else if (p.retcode == 1252)
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK,
                UEGlobal.GetString("BIND_ERR_SELF"),
                UEGlobal.GetString("BIND_FAIL_TITLE"),
                null, null, null, null, false, false, false);
        }
        else
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK,
                UEGlobal.GetNetErrorMsg((NET_ERROR)p.retcode),
                UEGlobal.GetString("BIND_FAIL_TITLE"),
                null, null, null, null, false, false, false);
        }
		return 0;
	}

    public static int On_Protocol_GetRoleBindRe(Protocol protocol)
    {
        GetRoleBindInfo_Re p = (GetRoleBindInfo_Re)protocol;
        UEWelfareMan welfareMan = UEGlobal.GetWelfareMan();
        // When the welfare manager is absent nothing happens, not even a dialog refresh.
        if (welfareMan != null)
        {
            // Each list is reused and cleared when it exists, so anything holding the list
            // reference sees the new contents; a null incoming list leaves it empty.
            if (welfareMan.RoleBoundInfo == null)
            {
                welfareMan.RoleBoundInfo = new System.Collections.Generic.List<GNET.Rpcdata.RoleBindDetail>();
            }
            else
            {
                welfareMan.RoleBoundInfo.Clear();
            }
            if (p.bound_list != null)
            {
                for (int i = 0; i < p.bound_list.Count; ++i)
                {
                    // Entries that are not RoleBindDetail are added as null through the as cast.
                    welfareMan.RoleBoundInfo.Add(p.bound_list[i] as GNET.Rpcdata.RoleBindDetail);
                }
            }
            
            if (welfareMan.RoleBindInfo == null)
            {
                welfareMan.RoleBindInfo = new System.Collections.Generic.List<GNET.Rpcdata.RoleBindDetail>();
            }
            else
            {
                welfareMan.RoleBindInfo.Clear();
            }
            if (p.bind_list != null)
            {
                for (int i = 0; i < p.bind_list.Count; ++i)
                {
                    welfareMan.RoleBindInfo.Add(p.bind_list[i] as GNET.Rpcdata.RoleBindDetail);
                }
            }
			// Both dialogs refresh only after both lists are rebuilt, and only if they are open.
			DlgWelfareReturnBind dlgbind = UEGlobal.GetUIMan().GetDialog<DlgWelfareReturnBind>();
            if (dlgbind != null)
            {
                dlgbind.RefreshBindInfo();
            }
            DlgWelfareReturnBound dlgbound = UEGlobal.GetUIMan().GetDialog<DlgWelfareReturnBound>();
            if (dlgbound != null)
            {
                dlgbound.RefreshBoundInfo();
            }
        }

        return 0;
    }

    public static void RegisterPrtclWelfare(ProtocolHandler handler)
    {
        if (handler == null)
        {
            return;
        }

        handler.RegisterHandler((int)ProtocolType.PT_PLAYERBINDPARTNER_Re, new HandlerStub(new PrtclHandler(On_Protocol_PlayerBindPartner_Re), (int)HANDLER_LEVEL.HANDLER_LEVEL_2));

        handler.RegisterHandler((int)ProtocolType.PT_GETROLEBIND_Re, new HandlerStub(new PrtclHandler(On_Protocol_GetRoleBindRe), (int)HANDLER_LEVEL.HANDLER_LEVEL_2));
    }
}
