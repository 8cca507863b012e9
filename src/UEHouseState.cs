/// <summary>Auction state of a house on its billboard.</summary>
public enum UEHouseState
{
    NO_ONE_AUCTION = 0,
    AUCTION = 1,
    HAVE_AUCTION = 2,
}
