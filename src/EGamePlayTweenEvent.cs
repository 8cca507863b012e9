namespace GamePlayCommonStruct
{
    /// <summary>Tween groups played on skill cells.</summary>
    public enum EGamePlayTweenEvent
    {
        TweenEvent_UnlockSkill = 1,
        TweenEvent_SkillLevelUp = 2,
    }
}
