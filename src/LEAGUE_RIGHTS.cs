/// <summary>Rights of a league caste (bit flags).</summary>
public enum LEAGUE_RIGHTS
{
    LEAGUE_PR_RECRUIT = 1,
}
