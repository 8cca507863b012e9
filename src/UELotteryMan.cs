using System;

/// <summary>Lottery state the red points read: the free draws the host has left.</summary>
public class UELotteryMan
{
    public bool CanFreeLotteryMount()
    {
        throw new NotImplementedException();
    }

    public bool CanFreeLuckyLottery()
    {
        throw new NotImplementedException();
    }

    public bool CanFreeLottery()
    {
        throw new NotImplementedException();
    }

    public void Tick(uint delTime)
    {
    }
}
