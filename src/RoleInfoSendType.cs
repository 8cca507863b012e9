/// <summary>
/// Why the role's info is reported to the channel SDK.
/// </summary>
public enum RoleInfoSendType
{
    CREATE_NEW_ROLE = 0,
    INFO_CHANGE,
}
