using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgAdventureAchieve: the members the code calls on it.
/// </summary>
public class DlgAdventureAchieve : DlgPanel
{
    public enum AchievementCellState
    {
        NORMAL = 0,
        GET_AWARD = 1,
        FINISHED = 2,
    }

    public class AchievementDetailParam
    {
        public uint _achievementID;
        public string _name;
        public string _des;
        public long _curScore;
        public long _maxScore;
        public AwardType _awardType1;
        public long _awardCount1;
        public uint _awardID1;
        public AwardType _awardType2;
        public long _awardCount2;
        public uint _awardID2;
        public AchievementCellState _needGetAward;
    }

    public class MainCategory
    {
        public int id;
        public string name;
        public string typeIcon;
        public List<SubCategory> subCategoryList = new List<SubCategory>();
    }

    public class InnerData
    {
        public MainCategory _mainCategoryData;
        public int categoryAchievementMaxCount;
        public int categoryFinishedAchievementCount;
    }

    public class SubCategory
    {
        public string name;
        public string typeIcon;
        public List<uint> achievementList = new List<uint>();
        public int curFinishedCount;
        public int maxCount;
    }

    public void AchievementDataUpdateCallBack(object id)
    {
        throw new NotImplementedException();
    }
}
