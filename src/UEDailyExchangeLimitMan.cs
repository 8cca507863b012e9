public class UEDailyExchangeLimitMan
{
}
