using System;
using System.Collections.Generic;
using UnityEngine;

public class UESkillLeagueMan
{
    public bool CanGetLeagueAward()
    {
        throw new NotImplementedException();
    }

    public void ChangeLeagueSkillItemNum(LEAGUE_CASTES a0, int a1)
    {
        throw new NotImplementedException();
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

    public void InitSkillMap(UEGSS2CHostSkillData.SkillData[] a0)
    {
        throw new NotImplementedException();
    }

    public void LearnSkillRe(int a0, int a1)
    {
        throw new NotImplementedException();
    }

    public void SetLeagueSkillItemInfo(GNET.Common.Octets a0)
    {
        throw new NotImplementedException();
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
