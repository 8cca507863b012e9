namespace BelraVex
{
    /// <summary>
    /// Handler of a skill hit that pushes the scenery around it (grass, animated objects).
    /// </summary>
    public delegate void ScnSkillAffectedEvent(UEScnSkillAffectedObjParam param);
}
