
/// <summary>
/// Applies money pickups and spending to the host treasure; spending also posts a local chat line
/// with the cost.
/// </summary>
public class UEGSCmdTrade
{
    public static int On_GSCmd_PICKUP_MONEY(UEGSCmd gsCmd)
    {
        UEGSS2CPickupMoney cmd = gsCmd as UEGSS2CPickupMoney;

        UEHostTreasure player = UEGlobal.GetHostTreasure();
        if (player != null)
        {
            // Only the delta is applied here; the total is not overwritten from the server.
            player.MoneyDeal(cmd.amount);
        }

        return 0;
    }

    public static int On_GSCmd_SPEND_MONEY(UEGSCmd gsCmd)
    {
        UEGSS2CSpendMoney cmd = gsCmd as UEGSS2CSpendMoney;

        UEHostTreasure player = UEGlobal.GetHostTreasure();
        if (player != null)
        {
            // The cost is negated, so a cost of 30 is passed to MoneyDeal as -30.
            player.MoneyDeal(-cmd.cost);
        }

        string str = "Spend Money: " + cmd.cost.ToString();
        // The chat line is posted even when the treasure is null.
        UEGlobal.AddChatMessage(str, UENetDef.ChatChannel.LOCAL, -1, null, 0, 0, null, -1, 0, -1);
        return 0;
    }
    public static void RegistGSCmdTrade(UEGSCmdHandler handler)
    {

        if (null == handler)
            return;
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.PICKUP_MONEY, On_GSCmd_PICKUP_MONEY);
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.SPEND_MONEY, On_GSCmd_SPEND_MONEY);
    }
}
