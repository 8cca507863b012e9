using System.Collections.Generic;

/// <summary>
/// The host's lottery (UEHostUser.LuckyDraw): the draw kinds of the lottery dialog, the last draw's
/// prizes and the result lines kept back while the host's own lottery dialog is open.
/// </summary>
public class UELottery : UELotteryMan
{
    /// <summary>What a draw costs.</summary>
    public enum FUND_TYPE
    {
        MONEY = 0,
        CASH = 1,
        HONOR = 2,
        JUSTICE = 3,
        MONEY_MOUNT = 4,
        CASH_MOUNT = 5,
        CAMPA = 6,
        CAMPB = 7,
        MEDAL_BINDCASH = 8,
        MEDAL_CASH = 9,
    }

    public enum DRAW_TYPE
    {
        ONE_TIME = 0,
        TEN_TIME = 1,
    }

    /// <summary>Kind of a broadcast lottery result (third int of the chat data).</summary>
    public enum ResultType
    {
        Equip = 0,
        Servant = 1,
    }

    public class LotteryResultChatInfo
    {
        public string Msg;
        public UEIvtrItem Item;
    }

    public List<LotteryResultChatInfo> ResultChatInfos = new List<LotteryResultChatInfo>();

    // the last draw the server answered (UEGSS2CLuckyDrawResult), shown by DlgLotteryResult
    public FUND_TYPE LastFundType;
    public DRAW_TYPE LastDrawType;
    public UEGSS2CLuckyDrawResult.Prize[] LastPrizes = new UEGSS2CLuckyDrawResult.Prize[0];
}
