/// <summary>
/// Looks up a skill's learn record and answers level questions against it. Every query goes through
/// GetSkillLearn, which reads the skill's essence and then the learn record named by its learn_id.
/// A missing essence, or a learn_id of zero or less, yields null. The level queries read the
/// per-level cost arrays at index skillLevel - 1.
/// </summary>
public class UESkillUtility
{
    static public SkillExpTypes.SKILL_LEARN GetSkillLearn(uint skill_id)
    {

        SkillExpTypes.SKILL_ESSENCE skillEssence = UEGlobal.GetSkillMan().GetEssence(skill_id);
        if (skillEssence != null)
        {
            if (skillEssence.learn_id <= 0)
            {
                // 数据表里学习类型没带，无法学习
                BelraVex.UELogMan.LogError("GetSkillLearn Error: skillEssence.learn_id <= 0 , skillEssence.id == " + skillEssence.id);
                return null;
            }
            
            return UEGlobal.GetSkillMan().GetLearn(skillEssence.learn_id);
        }

        return null;
    }

    static public int GetUnlockLevel(int skillId)
    {
        SkillExpTypes.SKILL_LEARN learn_info = GetSkillLearn((uint)skillId);
        if (null != learn_info)
        {
            // A missing learn record is reported as -1 rather than a level.
            return learn_info.init_unlock_level;
        }
        return -1;
    }

    public enum UpgradeCheckType
    {
        Money = 0,
        LeagueRepu = 1,
        Item = 2,
    };
    /// <summary>
    /// Returns true when the cost at index skillLevel - 1 of the chosen array is zero. A missing
    /// learn record, or an index outside that array, also returns true. A level of 0 or below
    /// returns false; for example, skillLevel 3 reads index 2.
    /// </summary>
    static public bool IsUpgradeToMaxLevel(int skillId, int skillLevel, UpgradeCheckType checkType = UpgradeCheckType.Item)
    {
        if (skillLevel <= 0)
            return false;

        SkillExpTypes.SKILL_LEARN learn_info = GetSkillLearn((uint)skillId);
        if (null == learn_info)
            return true;
        int level_to = skillLevel - 1;
        if (UpgradeCheckType.Item == checkType)
        {
            if (level_to >= 0 && level_to < learn_info.upgradetool_num.Length)
            {
                return (learn_info.upgradetool_num[level_to] == 0);
            }
        }
        else if (UpgradeCheckType.Money == checkType)
        {
            if (level_to >= 0 && level_to < learn_info.upgradeMoney.Length)
            {
                return (learn_info.upgradeMoney[level_to] == 0);
            }
        }
        else if (UpgradeCheckType.LeagueRepu == checkType)
        {
            if (level_to >= 0 && level_to < learn_info.upgradeContribute.Length)
            {
                return (learn_info.upgradeContribute[level_to] == 0);
            }
        }

        return true;
    }

    /// <summary>
    /// Returns 0 when there is no learn record or the index is out of range; skillLevel 1 reads
    /// index 0 of upgradetool_num.
    /// </summary>
    static public int GetUpgradeCostItemNum(int skillId, int skillLevel)
    {
        SkillExpTypes.SKILL_LEARN learn_info = GetSkillLearn((uint)skillId);
        if (null == learn_info)
            return 0;
        int level_to = skillLevel - 1;
        if (level_to >= 0 && level_to < learn_info.upgradetool_num.Length)
        {
            return learn_info.upgradetool_num[level_to];
        }
        return 0;
    }
}
