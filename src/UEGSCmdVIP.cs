
/// <summary>
/// Handles VIP and money-exchange commands. Registration comes first, then three handlers that
/// update the VIP info or host treasure and refresh any open dialogs. These handlers use direct
/// casts, so a command of the wrong type throws InvalidCastException instead of giving null.
/// </summary>
public class UEGSCmdVIP
{
    public static void RegistGSCmdVIP(UEGSCmdHandler handler)
    {

        // A null handler registers nothing.
        if (null == handler)
            return;
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.VIP_INFO, On_GSCmd_VIPINFO);
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.MIDAS_INFO, On_GSCmd_MIDASINFO);
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.MIDAS_GET_MONEY, On_GSCmd_GET_MONEY);
    }

    public static int On_GSCmd_VIPINFO(UEGSCmd gsCmd)
    {
        UEGSS2CVIPInfo cmd = (UEGSS2CVIPInfo)gsCmd;

        UEHostVip vipInfo = UEGlobal.GetVipInfo();
        if (vipInfo != null)
        {
            // VIP data is updated before the gift and main-player dialogs redraw, so they show the
            // new level.
            vipInfo.UpdateInfo(cmd.viplevel, cmd.cash_add, cmd.vip_gift_received);
        }

        DlgVIPGift dialog = UEGlobal.GetUIMan().GetDialog<DlgVIPGift>();
        if(null != dialog)
        {
            dialog.UpDateUI();
        }

        DlgHostPlayer main = UEGlobal.GetUIMan().GetDialog<DlgHostPlayer>();
        if (null != main)
        {
            main.UpdateVip();
        }

        return 0;
    }

    public static int On_GSCmd_MIDASINFO(UEGSCmd gsCmd)
    {
        UEGSS2CMidasInfo cmd = (UEGSS2CMidasInfo)gsCmd;

        DlgMidas dialog = UEGlobal.GetUIMan().GetDialog<DlgMidas>();
        if (null != dialog)
        {
            // Only the open dialog is told today's count; nothing else is stored.
            dialog.SetTimes(cmd.times_today);
        }
        return 0;
    }

    public static int On_GSCmd_GET_MONEY(UEGSCmd gsCmd)
    {
        UEGSS2CMidasGetMoney cmd = (UEGSS2CMidasGetMoney)gsCmd;

        UEHostTreasure player = UEGlobal.GetHostTreasure();
        if (player != null)
        {
            // get_money is added as a delta before the dialogs below are refreshed.
            player.MoneyDeal(cmd.get_money);
        }

        DlgMidas dialog = UEGlobal.GetUIMan().GetDialog<DlgMidas>();
        if (null != dialog)
        {
            dialog.SetGetMoney(cmd.use_cash,cmd.use_bindcash,cmd.get_money,cmd.times_today);
        }

        DlgStrengthPoint dialog1 = UEGlobal.GetUIMan().GetDialog<DlgStrengthPoint>();
        if(null != dialog1)
        {
            // The strength-point dialog redisplays money after the treasure has been changed
            // above.
            dialog1.DisplayMoney();
        }
        return 0;
    }

}
