/// <summary>
/// 技能关键词对管理配置类
/// </summary>
public class SkillKeywordPairConfig
{
    public static void RegisterKeywordPair(SkillKeywordPairMan manager)
    {
        // Keys ending in "()" take arguments in parentheses; "rand" is replaced as bare text.
        manager.Register("rand", SkillApi.GetRand);
        manager.Register("player.buff_level()", SkillApi.GetPlayerBuffLevel);
        manager.Register("skill.level()", SkillApi.GetSkillLv);
    }
}
