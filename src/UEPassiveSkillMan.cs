/*
 * Keeps the host player's passive skills in a fixed array of twelve slots. The first ten come from
 * the profession's CHARACTER_CLASS_CONFIG; the last two are special skills whose ids
 * UEClientSpecialConf lists per profession. InitSkillMap must run first to build the slots and
 * apply the levels the server sent. Later lookups scan the slots by skill id, LearnSkillRe updates
 * a level and plays a sound, and CheckPassiveSkillUpGrade reports whether any slot can be unlocked
 * or raised.
 */
using System;

/// <summary>
/// 被动技能管理器
/// </summary>
public class UEPassiveSkillMan
{

    public UEPassiveSkillMan()
    {
        // Slots stay null until InitPassiveSkills fills them.
        mPassiveSkills = new UESkillPassive[PASSIVE_SKILL_COUNT + SPECIAL_PASSIVE_SKILL_COUNT];
    }


    /// <summary>
    /// 特殊天赋技能的数目
    /// </summary>
    public const int SPECIAL_PASSIVE_SKILL_COUNT = 2;
    /// <summary>
    /// 天赋技能数目
    /// </summary>
    public const int PASSIVE_SKILL_COUNT = 10;

    public UESkillPassive[] mPassiveSkills
    {
        get;
        set;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <returns></returns>
    public bool Init()
    {
        // Does no setup; the slots are built by InitSkillMap.
        return true;
    }


    /// <summary>
    /// 初始化玩家的所有被动技能
    /// </summary>
    /// <param name="data"></param>
    public void InitSkillMap(UEGSS2CHostSkillData.SkillData[] data)
    {
        // The host player must exist here, since its profession selects the slot layout before any
        // level is applied.
        InitPassiveSkills(UEGlobal.GetHostPlayer().Profession);
        for (int i = 0; i < data.Length; ++i)
        {

            // Only ids that SkillsMan marks passive and that sit in a slot get a level; the rest
            // of data is ignored.
            if (UEGlobal.GetSkillMan().IsPassiveSkill((uint)data[i].idSkill))
            {
                UESkillPassive passive_skill = GetSkillByID(data[i].idSkill);
                if (passive_skill != null)
                {
                    passive_skill.SetSkillLevel(data[i].level);
                }
            }
        }
    }

    /// <summary>
    /// 根据技能id获取被动技能
    /// </summary>
    /// <param name="skillID"></param>
    /// <returns></returns>
    public UESkillPassive GetSkillByID(int skillID)
    {
        if (mPassiveSkills != null)
        {
            // Linear scan returning the first slot with the id; null slots are skipped and no
            // match returns null.
            for (int i = 0; i < mPassiveSkills.Length; ++i)
            {
                if (mPassiveSkills[i] != null && mPassiveSkills[i].GetSkillID() == skillID)
                {
                    return mPassiveSkills[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 根据技能显示列表下标获取被动技能
    /// </summary>
    /// <param name="skillID"></param>
    /// <returns></returns>
    public UESkillPassive GetSkillByIndex(int index)
    {
        if (mPassiveSkills != null)
        {
            // An out-of-range index or an unfilled slot returns null.
            if (index >= 0 && index < mPassiveSkills.Length)
            {
                return mPassiveSkills[index];
            }
        }
        return null;
    }

    /// <summary>
    /// 初始化被动技能
    /// </summary>
    /// <returns></returns>
    private bool InitPassiveSkills(int prof)
    {
        // Without a config for prof nothing is written and earlier slots remain; otherwise fresh
        // UESkillPassive objects replace the old ones, dropping their levels.
        CHARACTER_CLASS_CONFIG characterClassConfig = UEDataUtil.GetCharacterClassConfig(prof);
        if (characterClassConfig != null)
        {
            //大天赋技能数据
            for (int i = 0; i < PASSIVE_SKILL_COUNT; ++i)
            {
                // Reads passive_skill[0] to [9], so the config array must hold at least
                // PASSIVE_SKILL_COUNT entries.
                mPassiveSkills[i] = new UESkillPassive(characterClassConfig.passive_skill[i]);
            }

            //特殊天赋技能数据
            UEClientSpecialConf clientSpecialConf = UEGlobal.GetClientSpecialConf();
            if (clientSpecialConf != null)
            {
                //特殊被动技能1
                if (clientSpecialConf != null && clientSpecialConf.ProfessionTempPassiveSkillId1 != null &&
                    clientSpecialConf.ProfessionTempPassiveSkillId1.Length > prof && prof >= 0)
                {
                    // A special slot is filled only when prof is a valid index into its id array;
                    // premise and related ids are set to -1 and the enhance level to 0.
                    CHARACTER_CLASS_CONFIG.PASSIVE_SKILL specialSkillConfig = new CHARACTER_CLASS_CONFIG.PASSIVE_SKILL();
                    specialSkillConfig.skill_id = clientSpecialConf.ProfessionTempPassiveSkillId1[prof];
                    specialSkillConfig.premise_skill_id = -1;
                    specialSkillConfig.premise_skill_level = -1;
                    specialSkillConfig.related_skill_id = -1;
                    specialSkillConfig.related_skill_enhance_lvl = 0;

                    // Slot 10 holds the first special skill and slot 11 the second.
                    mPassiveSkills[PASSIVE_SKILL_COUNT] = new UESkillPassive(specialSkillConfig);
                }
                //特殊被动技能2
                if (clientSpecialConf != null && clientSpecialConf.ProfessionTempPassiveSkillId2 != null &&
                    clientSpecialConf.ProfessionTempPassiveSkillId2.Length > prof && prof >= 0)
                {
                    CHARACTER_CLASS_CONFIG.PASSIVE_SKILL specialSkillConfig = new CHARACTER_CLASS_CONFIG.PASSIVE_SKILL();
                    specialSkillConfig.skill_id = clientSpecialConf.ProfessionTempPassiveSkillId2[prof];
                    specialSkillConfig.premise_skill_id = -1;
                    specialSkillConfig.premise_skill_level = -1;
                    specialSkillConfig.related_skill_id = -1;
                    specialSkillConfig.related_skill_enhance_lvl = 0;


                    mPassiveSkills[PASSIVE_SKILL_COUNT + 1] = new UESkillPassive(specialSkillConfig);
                }
            }
        }

        return true;
    }
    /// <summary>
    /// 获取技能lv
    /// </summary>
    /// <param name="skillId"></param>
    /// <returns></returns>
    public int GetSkillLevel(int skillId)
    {
        // An id in no slot reports level 0.
        UESkillPassive skill = GetSkillByID(skillId);
        if (skill == null)
        {
            return 0;
        }
        return skill.GetSkillLevel();

    }
    /// <summary>
    /// 设置接球技能lv
    /// </summary>
    /// <param name="skillId"></param>
    /// <param name="level"></param>
    public void LearnSkillRe(ushort skillId, Int32 level)
    {
        // The ushort id is widened for the slot search; an unknown id changes nothing and plays no
        // sound.
        UESkillPassive skill = GetSkillByID(skillId);
        if (skill != null)
        {
            skill.SetSkillLevel(level);

            DlgSkillPassive dlgSkillPassive = UEGlobal.GetUIMan().GetDialog<DlgSkillPassive>();
            if (dlgSkillPassive != null)
            {
                // A new level of 1 plays the unlock sound and any higher level, e.g. 2, the
                // level-up sound; nothing plays while the dialog is unavailable.
                if (level > 1)
                {
                    dlgSkillPassive.playLevelUpSound();
                }
                else
                {
                    dlgSkillPassive.playUnlockSound();
                }
            }
        }
    }
 
    /// <summary>
    /// 被动技能 是否可以解锁或者升级
    /// </summary>
    /// <param name="offlv"></param>
    /// <returns></returns>
    public bool CheckPassiveSkillUpGrade(int offlv)
    {
        int proflv = UEGlobal.GetHostPlayerLevel();
		
        for (int skill_ind = 0; skill_ind < this.mPassiveSkills.Length; ++skill_ind)
        {
            if (mPassiveSkills[skill_ind] == null)
                continue;
            if (mPassiveSkills[skill_ind].CanUnlockOrUpgrade())
            {
                // Searches again by the slot's own id, which returns the first slot holding that
                // id.
                UESkillPassive skill = GetSkillByID(mPassiveSkills[skill_ind].GetSkillID());
                // A skill that is still locked counts at once when it can be unlocked.
                if (skill== null || skill.IsLocked())
                {
                    return true;
                }
                int passive_skill_lv = skill.GetSkillLevel();
                // Otherwise the player must be offlv or more levels ahead, e.g. player 30, skill
                // 27, offlv 3 gives 3 >= 3, true.
                if(proflv-passive_skill_lv>=offlv)
                {
                    return true;
                }
            }       
        }

        return false;
    }

    /// <summary>
    /// 判断技能是不是被动天赋技能
    /// </summary>
    /// <param name="skillId"></param>
    /// <returns></returns>
    public bool IsInHerentSkills(int skillId)
    {
        UEClientSpecialConf clientSpecialConf = UEGlobal.GetClientSpecialConf();
        // Checks every profession's entries, not only the host's; a non-positive id or a missing
        // array returns false.
        if (skillId > 0 && clientSpecialConf != null && clientSpecialConf.ProfessionTempPassiveSkillId1 != null && clientSpecialConf.ProfessionTempPassiveSkillId2 != null)
        {
            for (int i = 0; i < clientSpecialConf.ProfessionTempPassiveSkillId1.Length; ++i)
            {
                if (skillId == clientSpecialConf.ProfessionTempPassiveSkillId1[i])
                {
                    return true;
                }
            }
            for (int i = 0; i < clientSpecialConf.ProfessionTempPassiveSkillId2.Length; ++i)
            {
                if (skillId == clientSpecialConf.ProfessionTempPassiveSkillId2[i])
                {
                    return true;
                }
            }
        }
        return false;
    }
}
