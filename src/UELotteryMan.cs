/// <summary>
/// Lottery state the red points read: the free draws the host has left of each kind. The counts
/// stay 0 until the lottery data gives them (UEGSS2CLuckyDrawData carries no field yet).
/// </summary>
public class UELotteryMan
{
    public int FreeLotteryTimes { get; set; }
    public int FreeLuckyLotteryTimes { get; set; }
    public int FreeMountLotteryTimes { get; set; }

    public bool CanFreeLottery()
    {
        return FreeLotteryTimes > 0 || FreeLuckyLotteryTimes > 0;
    }

    public bool CanFreeLuckyLottery()
    {
        return FreeLuckyLotteryTimes > 0;
    }

    public bool CanFreeLotteryMount()
    {
        return FreeMountLotteryTimes > 0;
    }

    public void Tick(uint delTime)
    {
    }
}
