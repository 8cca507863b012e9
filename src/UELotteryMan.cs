/// <summary>
/// Lottery state the red points read: the free draws the host has left of each kind, as the
/// lottery data (UEGSS2CLuckyDrawData) last gave them.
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
