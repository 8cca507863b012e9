/// <summary>
/// A friend of the player's SDK account (KakaoTalk friends), as the SDK lists them.
/// </summary>
public class AccountFriendInfo
{
}
