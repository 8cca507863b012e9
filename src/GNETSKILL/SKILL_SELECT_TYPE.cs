namespace GNETSKILL
{
    /// <summary>
    /// How a skill picks its target; 0 is no selection.
    /// </summary>
    public enum SKILL_SELECT_TYPE
    {
        SELECT_TARGET_BEGIN = 1
    }
}
