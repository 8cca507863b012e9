public class UEAuctionMan
{
}
