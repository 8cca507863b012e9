/// <summary>Home house states and release results.</summary>
public enum PROTO_TYPES
{
    HOME_HOUSE_FREE = 0,
    HOME_HOUSE_IN_AUCTION = 1,
    HOME_HOUSE_SOLD_OUT = 2,
    HOME_HOUSE_CLOSE = 3,
    RELEASE_CANCLE_BID_RESULT = 4,
    RELEASE_GIVE_UP_RESULT = 5,
}
