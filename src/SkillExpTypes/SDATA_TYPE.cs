namespace SkillExpTypes
{
    /// <summary>
    /// Sections of the skill data file, in file order; SDT_NR is the count.
    /// </summary>
    public enum SDATA_TYPE
    {
        SDT_SKILL_ESSENCE = 0,
        SDT_SKILL_PROCESS,
        SDT_SKILL_EFFECT,
        SDT_SKILL_BUFF,
        SDT_SKILL_LEARN,
        SDT_NR,
    }
}
