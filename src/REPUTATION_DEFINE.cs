/// <summary>Reputation indexes and values.</summary>
public enum REPUTATION_DEFINE
{
    REPUTATION_SCHOOL_SHENGSHUIGUANGUANG,
    FINISH_SHENGSHUIGUANGUANG,
}
