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
        FINISHED = 0,
        GET_AWARD = 1,
    }

    public class AchievementDetailParam
    {
        public object _achievementID;
        public object _awardCount1;
        public object _awardCount2;
        public object _awardID1;
        public object _awardID2;
        public object _awardType1;
        public object _awardType2;
        public object _curScore;
        public string _des;
        public object _maxScore;
        public string _name;
        public object _needGetAward;
    }

    public class InnerData
    {
        public object _mainCategoryData;
        public object categoryAchievementMaxCount;
        public object categoryFinishedAchievementCount;
    }

    public class SubCategory
    {
        public object achievementList;
        public object curFinishedCount;
        public object maxCount;
        public string name;
        public object typeIcon;
    }

    public void AchievementDataUpdateCallBack(object id)
    {
        throw new NotImplementedException();
    }
}
