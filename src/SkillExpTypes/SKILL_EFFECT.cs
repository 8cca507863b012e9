namespace SkillExpTypes
{
    /// <summary>
    /// An effect record; its callers use only the id.
    /// </summary>
    public class SKILL_EFFECT : SKILL_DATA_BASE
    {
    }
}
