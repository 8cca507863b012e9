/// <summary>States of a team platform sign-up under their other name: the values of UETeamPlatformBaseMan.TeamPlatform_STATE.</summary>
public static class RegisterStateType
{
    public const UETeamPlatformBaseMan.TeamPlatform_STATE RST_INVALID = UETeamPlatformBaseMan.TeamPlatform_STATE.UnRegister;
}
