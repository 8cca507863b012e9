public class UEExchangeRandomMan
{
}
