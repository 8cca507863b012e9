/// <summary>
/// The lottery game commands: the free draws left (into the host's UELottery) and the answer to
/// a draw (its prizes kept in UELottery and shown by DlgLottery's result display, or the server's reason).
/// </summary>
public static class UEGSCmdLuckyDraw
{
    // UEGSS2CLuckyDrawData (145)
    public static int On_GSCmd_LuckyDrawData(UEGSCmd gsCmd)
    {
        // The as-cast gives null for any other command type. Both that and a missing lottery count
        // as nothing to do, and both still return ERR_SUCCESS, so the command is not put on the
        // delayed queue.
        UEGSS2CLuckyDrawData cmd = gsCmd as UEGSS2CLuckyDrawData;
        UELottery lottery = UEGlobal.GetLottery();
        if (cmd == null || lottery == null)
            return (int)UEGSCmdRet.ERR_SUCCESS;

        // The three free-draw counts are overwritten, not added to, so each command carries the
        // full current totals.
        lottery.FreeLotteryTimes = cmd.free_lottery_times;
        lottery.FreeLuckyLotteryTimes = cmd.free_lucky_times;
        lottery.FreeMountLotteryTimes = cmd.free_mount_times;
        // Unlike the result handler, there is no IsShow check here: an existing lottery dialog is
        // refreshed whether or not it is showing.
        DlgLottery dlg = UEGlobal.GetUIMan().GetDialog<DlgLottery>();
        if (dlg != null)
        {
            dlg.UpdateView();
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CLuckyDrawResult (146)
    public static int On_GSCmd_LuckyDrawResult(UEGSCmd gsCmd)
    {
        UEGSS2CLuckyDrawResult cmd = gsCmd as UEGSS2CLuckyDrawResult;
        if (cmd == null)
            return (int)UEGSCmdRet.ERR_SUCCESS;

        // A failed draw only shows the server's error text and leaves the stored last draw
        // untouched.
        if (cmd.retcode != (int)GNET.GS_ERROR.ERROR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)cmd.retcode), DlgTipMan.MessageType.ERROR);
            return (int)UEGSCmdRet.ERR_SUCCESS;
        }
        UELottery lottery = UEGlobal.GetLottery();
        if (lottery != null)
        {
            lottery.LastFundType = (UELottery.FUND_TYPE)cmd.fund_type;
            lottery.LastDrawType = (UELottery.DRAW_TYPE)cmd.draw_type;
            // A null prize list becomes an empty array, so after this command LastPrizes holds an
            // empty array rather than null.
            lottery.LastPrizes = cmd.prizes ?? new UEGSS2CLuckyDrawResult.Prize[0];
        }
        DlgLottery dlg = UEGlobal.GetUIMan().GetDialog<DlgLottery>();
        // When the lottery dialog is showing, the result appears inside it. When it is absent or
        // hidden, the separate result dialog opens instead.
        if (dlg != null && dlg.IsShow())
        {
            dlg.ShowLotteryResult();
        }
        else
        {
            UEGlobal.GetUIMan().OpenDialog<DlgLotteryResult>(false);
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    public static void RegisterPrtclLuckyDraw(UEGSCmdHandler handler)
    {
        if (handler == null)
            return;

        // Ids 145 and 146 match the command types named above the two handlers.
        handler.RegisterCmdHandler(145, On_GSCmd_LuckyDrawData);
        handler.RegisterCmdHandler(146, On_GSCmd_LuckyDrawResult);
    }
}
