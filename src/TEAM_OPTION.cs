/// <summary>Team options (bit flags).</summary>
public static class TEAM_OPTION
{
    public const int TEAM_OPTION_MATCH = 1;
}
