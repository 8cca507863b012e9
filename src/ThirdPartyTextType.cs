/// <summary>
/// Texts of the third-party friend features; UEDistrictConf gives each its text key.
/// </summary>
public enum ThirdPartyTextType
{
    THIRD_PARTY_FRIEND,
    THIRD_PARTY_FRIEND_INVITE,
    THIRD_PARTY_FRIEND_IN_GAME,
    THIRD_PARTY_IN_SAME_SERVER,
    THIRD_PARTY_NO_SAME_SERVER,
    THIRD_PARTY_FRIEND_SEND_INVITE_MSG,
    THIRD_PARTY_FRIEND_SEND_INVITE_MSG_SUCCESS,
    THIRD_PARTY_FRIEND_SEND_INVITE_MSG_FAIL,
    THIRD_PARTY_BIND_GUEST,
}
