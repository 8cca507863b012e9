public class UELottery
{
}
