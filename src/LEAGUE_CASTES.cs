/// <summary>Ranks of a league member.</summary>
public enum LEAGUE_CASTES
{
    CASTE_CHAIRMAN = 1,
    CASTE_VICE_CHAIRMAN = 2,
    CASTE_ELDER = 3,
    CASTE_MEMBER = 4,
    CASTE_RESERVE = 5,
}
