namespace GamePlayCommonStruct
{
    /// <summary>Tabs of the skill dialog.</summary>
    public enum ESkillMainTab
    {
        ACTIVE = 0,
        PASSIVE = 1,
        BLOOD = 2,
        CHANGE_PROF = 3,
    }
}
