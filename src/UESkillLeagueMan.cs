using System;
using System.Collections.Generic;
using UnityEngine;

public class UESkillLeagueMan
{
    // levels of the host's league (passive) skills, by skill id
    private Dictionary<int, int> mSkillLevels = new Dictionary<int, int>();
    // league skill items left to hand out, by caste
    private Dictionary<LEAGUE_CASTES, int> mItemNums = new Dictionary<LEAGUE_CASTES, int>();

    /// <summary>
    /// The day's league award is still to be taken.
    /// </summary>
    public bool CanGetLeagueAward()
    {
        return !HasGetLeagueAward;
    }

    public void ChangeLeagueSkillItemNum(LEAGUE_CASTES caste, int itemNum)
    {
        mItemNums[caste] = itemNum;
    }

    public int GetLeagueSkillItemNum(LEAGUE_CASTES caste)
    {
        int num;
        return mItemNums.TryGetValue(caste, out num) ? num : 0;
    }

    public int GetSkillLevel(int skillId)
    {
        int level;
        return mSkillLevels.TryGetValue(skillId, out level) ? level : 0;
    }

    /// <summary>The host's league skills, by id.</summary>
    public List<int> GetSkillIDs()
    {
        return new List<int>(mSkillLevels.Keys);
    }

    public LEAGUE_CASTES GetAwardLeagueCaste;
    public LEAGUE_CASTES GetCurDayLeagueCaste;
    public int GetCurDayLeagueId;
    public bool HasGetLeagueAward;
    public bool Init()
    {
        // starts with no skills; the server sends the learned ones after entering the world
        return true;
    }

    /// <summary>
    /// A full resync: the passive skills of the host's skill data (the kind league skills are).
    /// </summary>
    public void InitSkillMap(UEGSS2CHostSkillData.SkillData[] skills)
    {
        mSkillLevels.Clear();
        SkillsMan skillMan = UEGlobal.GetSkillMan();
        for (int i = 0; skills != null && i < skills.Length; i++)
        {
            if (skillMan != null && skillMan.IsPassiveSkill((uint)skills[i].idSkill))
            {
                mSkillLevels[skills[i].idSkill] = skills[i].level;
            }
        }
    }

    public void LearnSkillRe(int skillId, int level)
    {
        mSkillLevels[skillId] = level;
    }

    /// <summary>
    /// The league skill items left for each caste, as LeagueGet_Re carries them: (caste, count)
    /// byte pairs, the form of the LEAGUE_MSG_SKILL_ITEM_NUM_CHANGED message that changes one.
    /// </summary>
    public void SetLeagueSkillItemInfo(GNET.Common.Octets skillInfo)
    {
        mItemNums.Clear();
        if (skillInfo == null || skillInfo.size() < 2)
        {
            return;
        }
        GNET.Common.OctetsStream os = new GNET.Common.OctetsStream(skillInfo);
        while (os.remain() >= 2)
        {
            LEAGUE_CASTES caste = (LEAGUE_CASTES)os.unmarshal_byte();
            ChangeLeagueSkillItemNum(caste, os.unmarshal_byte());
        }
    }

    public void Tick(uint deltaTime)
    {
        // no timed work: the skills change only on the server's commands
    }

    /// <summary>The day's welfare of each caste, from the league config.</summary>
    public List<LeagueWelfare> GetLeagueWelfares()
    {
        List<LeagueWelfare> lst = new List<LeagueWelfare>();
        LEAGUE_CONFIG conf = UEDataUtil.GetLeagueConfig();
        for (int i = 0; conf != null && conf.caste_welfare != null && i < conf.caste_welfare.Length; i++)
        {
            lst.Add(new LeagueWelfare(conf.caste_welfare[i]));
        }
        return lst;
    }

    /// <summary>
    /// A caste's welfare: its item and reputation cost from the config, the items left today as
    /// the server counts them.
    /// </summary>
    public class LeagueWelfare
    {
        private LEAGUE_CONFIG.CasteWelfare mConf;

        public LeagueWelfare(LEAGUE_CONFIG.CasteWelfare conf)
        {
            mConf = conf;
        }

        public LEAGUE_CASTES GetCaste()
        {
            return (LEAGUE_CASTES)mConf.caste;
        }

        public string GetCasteName()
        {
            return UELeagueUtils.GetCasteName(mConf.caste);
        }

        public long GetItemCount()
        {
            return mConf.item_count;
        }

        public uint GetItemID()
        {
            return mConf.item_id;
        }

        public int GetLeagueRepu()
        {
            return mConf.repu;
        }

        public int GetLeftAwardNum()
        {
            UESkillLeagueMan man = UEGlobal.GetSkillLeagueMan();
            return man != null ? man.GetLeagueSkillItemNum(GetCaste()) : 0;
        }

        public int GetTotalAwardNum()
        {
            return mConf.award_num;
        }

        /// <summary>The welfare of the host's caste of the day.</summary>
        public bool IsHostWelfare()
        {
            UESkillLeagueMan man = UEGlobal.GetSkillLeagueMan();
            return man != null && man.GetCurDayLeagueCaste == GetCaste();
        }
    }
}
