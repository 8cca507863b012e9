/*
 * Award describes one reward entry and turns its ID into a reward kind. AwardData fills a list of
 * Awards from the batch-award UI data that the welfare manager returns for an ID, then answers
 * queries over that list. InitAward must run before the getters; without it GetName and GetIcon
 * return empty strings and GetID returns -1. Entries with award ID 0 are never stored, and each
 * InitAward call adds to the list without clearing it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UEWelfare
{
    //对应奖励类
    public class Award
    {
        /// <summary>
        /// Negative values pick a currency kind and positive values pick an item; see GetAwardType.
        /// </summary>
        public int awardID;
        public int awardAmount;
        /// <summary>
        /// Profession this reward is limited to; 0 means every profession, as GetProfAwards shows.
        /// </summary>
        public int awardProf;

        /// <summary>
        /// Maps the ID by fixed values: -3 gives Exp, -2 Money, -1 BindCash, and any positive ID
        /// gives Item. 0 and anything below -3 give None.
        /// </summary>
        public AwardType GetAwardType()
        {
            if(awardID == -3)
            {
                return AwardType.Exp;
            }
            else if(awardID == -2)
            {
                return AwardType.Money;
            }
            else if(awardID == -1)
            {
                return AwardType.BindCash;
            }
            else if(awardID > 0)
            {
                return AwardType.Item;
            }
            return AwardType.None;
        }
    }
    //依据uidata里的奖品ID找到对应奖品内容并保存及提供查询
    public class AwardData
    {
        /// <summary>
        /// Stays null if the manager is missing or has no data for the ID.
        /// </summary>
        private UIDataBatchAward mUIData;
        private List<Award> mAwards;

        public AwardData()
        {
            this.mAwards = new List<Award>();
        }

        public void InitAward(int id)
        {
            // A missing welfare manager is treated the same as an unknown ID, leaving mUIData
            // null.
            this.mUIData = ((UEGlobal.GetWelfareMan() == null) ? null : UEGlobal.GetWelfareMan().GetUIDataBatchAwardByID(id));
            if (this.mUIData != null)
            {
                for (int i = 0; i < this.mUIData.awards.Count; i++)
                {
                    this.AddAward(this.mUIData.awards[i].awardId, this.mUIData.awards[i].mount, this.mUIData.awards[i].prof);
                }
            }
        }

        private void AddAward(int award_id, int award_mount, int award_prof)
        {
            if (award_id != 0)
            {
                Award Award = new Award();
                Award.awardID = award_id;
                Award.awardAmount = award_mount;
                Award.awardProf = award_prof;
                this.mAwards.Add(Award);
            }
        }

        /// <summary>
        /// Returns a new list, so callers may change it without touching mAwards. For example, prof
        /// 2 keeps awards with awardProf 0 or 2 and drops awards with awardProf 1.
        /// </summary>
        public List<Award> GetProfAwards(int prof)
        {
            List<Award> list = new List<Award>();
            for (int i = 0; i < this.mAwards.Count; i++)
            {
                if (this.mAwards[i].awardProf == 0 || prof == this.mAwards[i].awardProf)
                {
                    list.Add(this.mAwards[i]);
                }
            }
            return list;
        }

        public string GetName()
        {
            if (this.mUIData != null)
            {
                return UEUITools.GetTextByPlatfrom(this.mUIData.name);
            }
            return string.Empty;
        }

        public int GetID()
        {
            if (this.mUIData != null)
            {
                return this.mUIData.id;
            }
            return -1;
        }

        /// <summary>
        /// Null entries are skipped and not counted.
        /// </summary>
        public int GetAwardCountByType(AwardType awardType)
        {
            int num = 0;
            if (this.mAwards != null)
            {
                for (int i = 0; i < this.mAwards.Count; i++)
                {
                    if (this.mAwards[i] != null && this.mAwards[i].GetAwardType() == awardType)
                    {
                        num++;
                    }
                }
            }
            return num;
        }

        public string GetIcon()
        {
            if (this.mUIData != null)
            {
                return UIUtility.GetIconName((uint)this.mUIData.ico_path_id);
            }
            return string.Empty;
        }
    }
}
