/// <summary>Team options (bit flags).</summary>
public enum TEAM_OPTION
{
    TEAM_OPTION_MATCH = 1,
}
