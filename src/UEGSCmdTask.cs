/*
 * Applies task, money and weekly-wipeout updates from the game server. Task lists and variable
 * data are handed to the host task manager, and the wipeout count is stored there before the
 * weekly dialog refreshes. Money delivery updates the host treasure and may show a tip. The
 * experience and reputation handlers cast their command and return 0 with no effect.
 */
using UnityEngine;

public class UEGSCmdTask
{
    public static int On_GSCmd_ACTIVE_TASK_LIST(UEGSCmd gsCmd)
    {
        UEGSS2CTaskList cmd = gsCmd as UEGSS2CTaskList;

        UEHostTask hostTasMan = UEGlobal.GetHostTaskMan();
        if (hostTasMan != null)
        {
            hostTasMan.OnCmdActiveTaskList(cmd);
        }
        return 0;
    }

    public static int On_GSCmd_TASK_DELIVER_EXP(UEGSCmd gsCmd)
    {
        UEGSS2CTaskDeliverExp cmd = gsCmd as UEGSS2CTaskDeliverExp;

        return 0;
    }

    public static int On_GSCmd_DELIVER_MONEY(UEGSCmd gsCmd)
    {
        UEGSS2CDeliverMoney cmd = gsCmd as UEGSS2CDeliverMoney;

        UEHostTreasure player = UEGlobal.GetHostTreasure();
        if (player != null)
        {
            // MoneyDeal applies the delta, then Money is overwritten with curMoney, so the
            // server's total is final: amount 50 and curMoney 1050 leave Money at 1050.
            player.MoneyDeal(cmd.amount);
            player.Money = cmd.curMoney;
        }

        //任务奖励和发邮件的显现
        if (cmd.amount > 0)
        {
            // The raw reason number is cast to the enum; a value outside the four listed reasons
            // shows no tip.
            UENetDef.MoneyChangeReason reason = (UENetDef.MoneyChangeReason)cmd.reason;

            if (reason == UENetDef.MoneyChangeReason.MONEY_CHANGE_REASON_TASK || reason == UENetDef.MoneyChangeReason.MONEY_CHANGE_REASON_MAIL ||
                 reason == UENetDef.MoneyChangeReason.MONEY_CHANGE_REASON_INSTANCE_WIPEOUT || reason == UENetDef.MoneyChangeReason.MONEY_CHANGE_REASON_GIFT_CARD)
            {
                DlgTipMan tipMan = UEGlobal.GetUIMan().OpenDialog<DlgTipMan>();

                if(tipMan != null)
                {
                    tipMan.ShowMoneyTip(cmd.amount);
                }
            }
        }

        return 0;
    }

    public static int On_GSCmd_TASK_DELIVER_REPUTATION(UEGSCmd gsCmd)
    {
        UEGSS2CTaskDeliverReputation cmd = gsCmd as UEGSS2CTaskDeliverReputation;

        return 0;
    }

    public static int On_GSCmd_TASK_VAR_DATA(UEGSCmd gsCmd)
    {
        UEGSS2CTaskVARData cmd = gsCmd as UEGSS2CTaskVARData;

        UEHostTask hostTasMan = UEGlobal.GetHostTaskMan();
        if (hostTasMan != null)
        {
            hostTasMan.OnCmdVARTaskData(cmd);
        }

        return 0;
    }

    public static int On_GSCmd_WIPEOUT_WEEK_TASK(UEGSCmd gsCmd)
    {
        UEGSS2CWIPEOUTTASKINFO cmd = gsCmd as UEGSS2CWIPEOUTTASKINFO;

        UEHostTask hostTasMan = UEGlobal.GetHostTaskMan();
        if (hostTasMan != null)
        {
            // The count is stored first; the dialog then reloads its weekly task list and its
            // wipeout info.
            hostTasMan.WipeoutWeekTaskTime = cmd.week_wipeout_times;
        }

        DlgWeeklyTask dialog = UEGlobal.GetUIMan().GetDialog<DlgWeeklyTask>();
        if (dialog != null)
        {
            dialog.RefreshData(UETaskUIMan.TASK_DATELY_TYPE.Weekly);
            dialog.RefreshWipeoutInfo();
        }

        return 0;
    }

    public static void RegistGSCmdTask(UEGSCmdHandler handler)
    {
        // A null handler registers nothing.
        if (null == handler)
            return;

        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.ACTIVE_TASK_LIST, On_GSCmd_ACTIVE_TASK_LIST);
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.TASK_DELIVER_EXP, On_GSCmd_TASK_DELIVER_EXP);
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.DELIVER_MONEY, On_GSCmd_DELIVER_MONEY);
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.TASK_DELIVER_REPUTATION, On_GSCmd_TASK_DELIVER_REPUTATION);
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.TASK_VAR_DATA, On_GSCmd_TASK_VAR_DATA);
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.WIPEOUT_WEEK_TASK, On_GSCmd_WIPEOUT_WEEK_TASK);
    }
}
