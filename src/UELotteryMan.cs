public class UELotteryMan
{
}
