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

    public void ChangeLeagueSkillItemNum(LEAGUE_CASTES a0, int a1)
    {
        mItemNums[a0] = a1;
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
    public void InitSkillMap(UEGSS2CHostSkillData.SkillData[] a0)
    {
        mSkillLevels.Clear();
        SkillsMan skillMan = UEGlobal.GetSkillMan();
        for (int i = 0; a0 != null && i < a0.Length; i++)
        {
            if (skillMan != null && skillMan.IsPassiveSkill((uint)a0[i].idSkill))
            {
                mSkillLevels[a0[i].idSkill] = a0[i].level;
            }
        }
    }

    public void LearnSkillRe(int a0, int a1)
    {
        mSkillLevels[a0] = a1;
    }

    /// <summary>
    /// The league skill items left for each caste, as LeagueGet_Re carries them: (caste, count)
    /// byte pairs, the form of the LEAGUE_MSG_SKILL_ITEM_NUM_CHANGED message that changes one.
    /// </summary>
    public void SetLeagueSkillItemInfo(GNET.Common.Octets a0)
    {
        mItemNums.Clear();
        if (a0 == null || a0.size() < 2)
        {
            return;
        }
        GNET.Common.OctetsStream os = new GNET.Common.OctetsStream(a0);
        while (os.remain() >= 2)
        {
            LEAGUE_CASTES caste = (LEAGUE_CASTES)os.unmarshal_byte();
            ChangeLeagueSkillItemNum(caste, os.unmarshal_byte());
        }
    }

    public void Tick(uint a0)
    {
        // no timed work: the skills change only on the server's commands
    }

    public class LeagueWelfare
    {
        public LEAGUE_CASTES GetCaste()
        {
            throw new NotImplementedException();
        }

        public string GetCasteName()
        {
            throw new NotImplementedException();
        }

        public long GetItemCount()
        {
            throw new NotImplementedException();
        }

        public uint GetItemID()
        {
            throw new NotImplementedException();
        }

        public int GetLeagueRepu()
        {
            throw new NotImplementedException();
        }

        public int GetLeftAwardNum()
        {
            throw new NotImplementedException();
        }

        public int GetTotalAwardNum()
        {
            throw new NotImplementedException();
        }

        public bool IsHostWelfare()
        {
            throw new NotImplementedException();
        }
    }
}
