/*
 * Welfare activity driven by an activity-award template (mTempl) and a snapshot of server state
 * (mServerData). The constructor stores the template, then Init fills mAwards from its
 * comma-separated parallel lists and, for random-purchase activities, a price list. Most getters
 * read the template first and fall back to the base class when it is null. Award states, the
 * activity state and the random-purchase counters are worked out from the bit fields and counters
 * in the server data. SetServerData replaces that data and fires mOnInfoChanged only when the new
 * data differs.
 */
using System;
using System.Collections.Generic;
using UEWelfare;

public class UEWelfareActivity : UEWelfareBase
{
    /// <summary>
    /// Returned by GetCostType; GetCostIcon picks an icon from it.
    /// </summary>
    public enum CostType
    {
        Default,

        BindCash,

        Cash,

        OnlyBindCash,

        Item
    }

    /// <summary>
    /// Snapshot of one activity's server state. award_idx, award_mask and award_value are read
    /// differently depending on the welfare condition; see GetAwardStateByIndex and GetState.
    /// </summary>
    public class ServerDataInfo
    {
        /// <summary>
        /// Server-side count for one award position, looked up by GetServerNumber.
        /// </summary>
        public class IndexInfo
        {
            public int idx;
            public int number;

            /// <summary>
            /// Two infos are equal when both idx and number match; a null or non-IndexInfo argument
            /// is never equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                IndexInfo info = obj as IndexInfo;
                if (info == null)
                {
                    return false;
                }

                if (idx != info.idx)
                {
                    return false;
                }

                if (number != info.number)
                {
                    return false;
                }

                return true;
            }
        }

        public uint tid;

        public byte award_qualification;

        public int award_value;

        /// <summary>
        /// Read as the highest reached index for most conditions, but as a bit set of reached
        /// indices for COND_BUY and COND_BLACK_CAT.
        /// </summary>
        public int award_idx;
        /// <summary>
        /// Bit n set means award n can be claimed but has not been taken yet.
        /// </summary>
        public int award_mask;

        /// <summary>
        /// Read back by GetLastAwardTime; GetCardLeftDays uses it as the card's start time.
        /// </summary>
        public int last_award_time;

        /// <summary>
        /// Checked by HasFinishCurAward, where any value above 0 counts as finished.
        /// </summary>
        public int award_cur_finish_state;

        public IndexInfo[] idxInfos;

        /// <summary>
        /// Compares every field except award_cur_finish_state. SetServerData uses the result to
        /// decide whether to raise mOnInfoChanged, so a change in that field alone raises no event.
        /// </summary>
        public override bool Equals(object obj)
        {
            ServerDataInfo other = obj as ServerDataInfo;
            if (other == null)
            {
                return false;
            }

            if (tid != other.tid)
            {
                return false;
            }

            if (award_qualification != other.award_qualification)
            {
                return false;
            }

            if (award_idx != other.award_idx)
            {
                return false;
            }

            if (award_mask != other.award_mask)
            {
                return false;
            }

            if (award_value != other.award_value)
            {
                return false;
            }

            if (last_award_time != other.last_award_time)
            {
                return false;
            }

            // Exactly one null idxInfos makes the two unequal; two null arrays pass on to the
            // final true.
            if (this.idxInfos == null && other.idxInfos != null)
            {
                return false;
            }

            if (this.idxInfos != null && other.idxInfos == null)
            {
                return false;
            }

            if (this.idxInfos != null && other.idxInfos != null)
            {
                if (this.idxInfos.Length != other.idxInfos.Length)
                {
                    return false;
                }

                for (int i = 0; i < this.idxInfos.Length; ++i)
                {
                    // object.Equals handles null elements on either side and then calls
                    // IndexInfo.Equals.
                    if (!object.Equals(this.idxInfos[i], other.idxInfos[i]))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }

    /// <summary>
    /// May be null; most overrides then defer to UEWelfareBase.
    /// </summary>
    protected UIDataActivityAwardTempl mTempl = null;

    /// <summary>
    /// Null until SetServerData is called. Many getters then fall back to base values.
    /// </summary>
    private ServerDataInfo mServerData = null;


    /// <summary>
    /// Price of each successive random purchase, in order; stays null when the template has no
    /// price list.
    /// </summary>
    private List<int> mRandomAwardsCosts = null;

    /// <summary>
    /// Both fields are set before Init() so that anything Init reaches can read the template and UI
    /// data.
    /// </summary>
    public UEWelfareActivity(UIDataWelfare uidata, UIDataActivityAwardTempl templ)
    {
        this.mTempl = templ;
        this.mUIData = uidata;
        this.Init();
    }

    /// <summary>
    /// Splits award_price_list on commas into mRandomAwardsCosts. Empty or unparsable entries
    /// become 0 and keep their position, so "10,,x" gives [10, 0, 0].
    /// </summary>
    protected override void InitRandomWelfare()
    {
        if (this.mTempl != null && !string.IsNullOrEmpty(this.mTempl.award_price_list))
        {
            this.mRandomAwardsCosts = new List<int>();
            string[] tpList = this.mTempl.award_price_list.Split(new char[]
            {
            ','
            });
            if (tpList != null && tpList.Length > 0)
            {
                for (int i = 0; i < tpList.Length; ++i)
                {
                    int cost = 0;
                    if (i >= 0 && i < tpList.Length && !string.IsNullOrEmpty(tpList[i]))
                    {
                        int.TryParse(tpList[i], out cost);
                    }

                    this.mRandomAwardsCosts.Add(cost);
                }
            }
        }
    }

    /// <summary>
    /// Builds one BatchAward for each parseable content ID. Its settings are taken from the same
    /// position in the other comma lists, and a missing, empty or unparsable entry gives 0. The
    /// position is the index among parsed IDs, so an unparsable ID entry shifts every later award
    /// one position back against the other lists.
    /// </summary>
    protected override void InitAwards()
    {
        if (this.mTempl == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(this.mTempl.award_content_id_list))
        {
            string[] awardContentIDList = this.mTempl.award_content_id_list.Split(new char[]
            {
            ','
            });

            string[] doubleVipList = this.mTempl.award_double_vip_list.Split(new char[]
            {
            ','
            });

            string[] thresholdList = this.mTempl.threshold_list.Split(new char[]
            {
            ','
            });

            string[] chargeIdList = this.mTempl.award_charge_id_list.Split(new char[]
            {
            ','
            });

            string[] showVipList = this.mTempl.award_show_vip_level.Split(new char[]
            {
            ','
            });
            string[] awardNumbers = this.mTempl.award_number_list.Split(new char[]
            {
            ','
            });

            string[] priceList = mTempl.award_price_list.Split(new char[]
            {
            ','
            });

            string[] oriPriceList = mTempl.award_ori_price_list.Split(new char[]
            {
            ','
            });
            string[] weightList = mTempl.award_weight_list.Split(new char[]
            {
            ','
            });

            string[] cardParams = mTempl.welfare_card_param.Split(new char[]
            {
                ','
            });

            // Split never returns an empty array, so an input such as "x" still reaches here and
            // is then filtered out below.
            if (awardContentIDList != null && awardContentIDList.Length > 0)
            {
                List<int> contentIDList = new List<int>();
                for (int i = 0; i < awardContentIDList.Length; ++i)
                {
                    int id;
                    if (int.TryParse(awardContentIDList[i], out id))
                    {
                        contentIDList.Add(id);
                    }
                }

                if (contentIDList != null && contentIDList.Count > 0)
                {
                    // mAwards keeps its earlier value when no ID parses.
                    this.mAwards = new BatchAward[contentIDList.Count];
                    for (int i = 0; i < contentIDList.Count; ++i)
                    {
                        int vip = 0;
                        if (i >= 0 && i < doubleVipList.Length && !string.IsNullOrEmpty(doubleVipList[i]))
                        {
                            int.TryParse(doubleVipList[i], out vip);
                        }

                        int threshold = 0;
                        if (i >= 0 && i < thresholdList.Length && !string.IsNullOrEmpty(thresholdList[i]))
                        {
                            int.TryParse(thresholdList[i], out threshold);
                        }

                        // The charge ID is kept as the raw string, which can be empty; only a
                        // position past the end of the list leaves it null.
                        string cash = null;
                        if (i >= 0 && i < chargeIdList.Length)
                        {
                            cash = chargeIdList[i];
                        }

                        int showVip = 0;
                        if (i >= 0 && i < showVipList.Length && !string.IsNullOrEmpty(showVipList[i]))
                        {
                            int.TryParse(showVipList[i], out showVip);
                        }

                        int number = 0;
                        if (i >= 0 && i < awardNumbers.Length && !string.IsNullOrEmpty(awardNumbers[i]))
                        {
                            int.TryParse(awardNumbers[i], out number);
                        }

                        int price = 0;
                        if (i >= 0 && i < priceList.Length && !string.IsNullOrEmpty(priceList[i]))
                        {
                            int.TryParse(priceList[i], out price);
                        }

                        int oriPrice = 0;
                        if (i >= 0 && i < oriPriceList.Length && !string.IsNullOrEmpty(oriPriceList[i]))
                        {
                            int.TryParse(oriPriceList[i], out oriPrice);
                        }

                        int weight = 0;
                        if (i >= 0 && i < weightList.Length && !string.IsNullOrEmpty(weightList[i]))
                        {
                            int.TryParse(weightList[i], out weight);
                        }

                        int cardparam = 0;
                        // When award_cond is 6, welfare_card_param is ignored and cardparam stays
                        // 0.
                        if (mTempl.award_cond != 6)
                        {
                            if (i >= 0 && i < cardParams.Length && !string.IsNullOrEmpty(cardParams[i]))
                            {
                                int.TryParse(cardParams[i], out cardparam);
                            }
                        }        


                        // Each award gets its position i, which GetAwardStateByIndex later uses as
                        // a bit index.
                        this.mAwards[i] = new BatchAward(this, i, vip, cardparam, threshold, cash, showVip, number, price, oriPrice, weight);
                        this.mAwards[i].InitAward(contentIDList[i]);
                    }
                }
            }
        }
    }

    public override string GetThresholdString()
    {
        if (mTempl != null)
        {
            return mTempl.threshold_list;
        }

        return base.GetThresholdString();
    }

    public override int GetID()
    {
        if (this.mTempl != null)
        {
            return this.mTempl.id;
        }

        return base.GetID();
    }

    public override int GetPreActiveId()
    {
        if (this.mTempl != null)
        {
            return this.mTempl.pre_activity_id;
        }

        return base.GetPreActiveId();
    }

    /// <summary>
    /// For COND_OPEN_SERVER the award comes from award_value, which starts at 1: award_value 3
    /// picks mAwards[2]. An out-of-range value falls through to the final null. Every other
    /// condition returns the first award.
    /// </summary>
    public override BatchAward GetSingleAward()
    {
        if (this.mAwards != null && this.mAwards.Length >= 1)
        {
            if (this.GetCondition() == WelfareCondition.COND_OPEN_SERVER)
            {
                if (this.mServerData != null)
                {
                    int index = this.mServerData.award_value - 1;
                    if (index >= 0 && index < this.mAwards.Length)
                    {
                        return this.mAwards[index];
                    }
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return this.mAwards[0];
            }
        }

        return null;
    }

    /// <summary>
    /// Scans indices 0 through award_idx inclusive, stopping at the award count, so award_idx is
    /// treated here as the highest reached index, not a mask.
    /// </summary>
    public override int[] GetUngetedAwardsIndex()
    {
        // Empty when there is no server data.
        List<int> lstAwardIndex = new List<int>();
        if (this.mServerData != null)
        {
            for (int i = 0; i <= this.mServerData.award_idx && i < this.GetAwardCount(); ++i)
            {
                if (this.GetAwardStateByIndex(i) == BatchAwardState.Ungeted)
                {
                    lstAwardIndex.Add(i);
                }
            }
        }

        return lstAwardIndex.ToArray();
    }

    /// <summary>
    /// Returns the lowest index whose state is Ungeted.
    /// </summary>
    public override int GetFirstUngetedAwardIndex()
    {
        if (this.mServerData != null)
        {
            // Bounds-checked against the award count, like GetUngetedAwardsIndex, because
            // award_idx may exceed the number of awards.
            for (int i = 0; i <= this.mServerData.award_idx && i < this.GetAwardCount(); ++i)
            {
                if (GetAwardStateByIndex(i) == BatchAwardState.Ungeted)
                {
                    return i;
                }
            }
        }

        // Reached when there is no server data or no Ungeted award up to award_idx.
        return base.GetFirstUngetedAwardIndex();
    }

    /// <summary>
    /// Only COND_VIP picks a different default, the award matching the player's current VIP level.
    /// </summary>
    public override int GetDefaultShowAwardIndex()
    {
        if (this.GetCondition() == WelfareCondition.COND_VIP)
        {
            return this.GetCurVipAwardIndex();
        }


        return base.GetDefaultShowAwardIndex();
    }

    /// <summary>
    /// Null when there is no award array or the index from GetFirstUngetedAwardIndex lies outside
    /// it.
    /// </summary>
    public BatchAward GetFirstUngetedAward()
    {
        if (this.mAwards != null)
        {
            int index = this.GetFirstUngetedAwardIndex();
            if (index >= 0 && index < this.mAwards.Length)
            {
                return this.mAwards[index];
            }
        }

        return null;
    }

    /// <summary>
    /// Null entries are skipped, so an empty array or one holding only nulls returns true, while a
    /// null array returns false.
    /// </summary>
    public bool HasGetAllAwards()
    {
        if (this.mAwards == null)
        {
            return false;
        }

        for (int i = 0; i < this.mAwards.Length; ++i)
        {
            if (this.mAwards[i] != null && this.mAwards[i].GetState() != BatchAwardState.Geted)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Compared through ServerDataInfo.Equals, so passing the same or equal data twice triggers no
    /// refresh. Passing null after non-null data counts as a change.
    /// </summary>
    public void SetServerData(ServerDataInfo info)
    {
        bool bRefresh = !object.Equals(this.mServerData, info);
        this.mServerData = info;
        if (bRefresh && this.mOnInfoChanged != null)
        {
            this.mOnInfoChanged();
        }
    }

    public override bool IsServerDataFormGS()
    {
        // && binds tighter than ||, so this is true when the condition's value is above 3 and is
        // not COND_CONT_CHARGE, or when it is COND_NULL.
        return (int)GetCondition() > 3 && GetCondition() != WelfareCondition.COND_CONT_CHARGE || GetCondition() == WelfareCondition.COND_NULL;
    }

    public bool HasServerData()
    {
        return this.mServerData != null;
    }

    /// <summary>
    /// No template means no restriction. With server data the server's flag decides, and a value of
    /// 0 means not qualified.
    /// </summary>
    public override bool HasQualification()
    {
        if (this.mTempl == null)
        {
            return true;
        }

        if (this.mServerData != null)
        {
            return this.mServerData.award_qualification > 0;
        }

        return base.HasQualification();
    }

    /// <summary>
    /// Only COND_BUY_DAY cards are counted here. Card length comes from the period in hours divided
    /// by 24; a period of 0 means 7 days for a week card and 30 days for the default card type.
    /// </summary>
    public override int GetCardLeftDays()
    {
        if (GetCondition() == WelfareCondition.COND_BUY_DAY)
        {
            SyraTix game = UEGlobal.GetGame();
            if (game != null)
            {
                int startTime = this.GetLastAwardTime();
                // Integer division drops partial days, so a period of 170 hours gives 7.
                int lastDays = this.GetPeriodTime() / 24;
                if (lastDays == 0 && this.GetCardType() == WelfareCardType.WeekCard)
                {
                    lastDays = 7;
                }

                if (lastDays == 0 && GetCardType() == default(WelfareCardType))
                {
                    lastDays = 30;
                }

                // A lifetime card never runs out once server data is present.
                if (this.GetCardType() == WelfareCardType.LifeTimeCard && HasServerData())
                {
                    return int.MaxValue;
                }

                // Without a positive start time this falls through to the base value. Both times
                // are shifted by the same amount, so each lands on the same local day as the 05:00
                // cut-off.
                if (startTime > 0)
                {
                    return this.GetLeftDaysForCard(startTime - game.TimeZonebias * 60, game.GetServGMTTime() - game.TimeZonebias * 60, lastDays);
                }

            }
        }
        return base.GetCardLeftDays();
    }

    public int GetLastAwardTime()
    {
        if (mServerData != null)
        {
            return mServerData.last_award_time;
        }
        return -1;
    }

    /// <summary>
    /// Only award_cond 12 maps award_cond_param1 to a card type, and only for values 0 through 5;
    /// others use the base value.
    /// </summary>
    public override WelfareCardType GetCardType()
    {
        if (this.mTempl != null && this.mTempl.award_cond == 12)
        {
            if (mTempl.award_cond_param1 > -1 && mTempl.award_cond_param1 < 6)
                return (WelfareCardType)mTempl.award_cond_param1;
        }
        return base.GetCardType();
    }

    /// <summary>
    /// Adds lastDays to the start and snaps the end to the 05:00 boundary at or before it, then
    /// counts whole days to it. Start day 1 10:00 with 7 days gives day 8 05:00; from day 3 12:00
    /// that is 4 days 17 hours, so 4. TimeSpan.Days truncates toward zero, so under one day left
    /// gives 0.
    /// </summary>
    private int GetLeftDaysForCard(int startTime, int curServerTime, int lastDays)
    {
        DateTime startDate = UETimeUtil.MakeTime(startTime, DateTimeKind.Unspecified);
        startDate = startDate.AddDays(lastDays);
        DateTime curDate = UETimeUtil.MakeTime(curServerTime, DateTimeKind.Unspecified);
        // An end before 05:00 belongs to the previous day's cycle; for example, day 8 03:00
        // becomes day 7 05:00.
        if (startDate.Hour >= 5)
        {
            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 5, 0, 0);
        }
        else
        {
            startDate = startDate.AddDays(-1);
            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 5, 0, 0);
        }
        return (startDate - curDate).Days;
    }

    /// <summary>
    /// Checked in order: the server, role and visibility limits; then rules per condition; then the
    /// time window.
    /// </summary>
    public override ActivityState GetState()
    {
        // Failing the visibility limits hides the activity as OutofDate, whatever the time.
        if (mTempl != null && !this.CheckSpecialLimit(this.mTempl.GetInvisibleServer(), (ReturnServerShowType)this.mTempl.visible_server, (ReturnRoleShowType)this.mTempl.visible_role))
        {
            return ActivityState.OutofDate;
        }

        WelfareCondition condition = GetCondition();

        if (condition == WelfareCondition.COND_OPEN_SERVER)
        {
            // Running only while the mask bit for the current day (award_value - 1) is set:
            // award_value 2 needs bit 1, i.e. mask & 2.
            if (mServerData == null || ((1 << (mServerData.award_value - 1)) & mServerData.award_mask) <= 0)
            {
                return ActivityState.OutofDate;
            }
            return ActivityState.Doing;
        }
        else if (condition == WelfareCondition.COND_ACC_SIGN_IN)
        {
            return ActivityState.Doing;
        }
        else
        {
            ActivityState state = this.GetStateByTime();
            // Applies only to activities hidden once all awards are claimed. Without server data
            // the activity shows as NotBuy; once every award is Geted it becomes OutofDate.
            if (state == ActivityState.Doing && this.IsHideIfAllAwardsGeted() && state != ActivityState.Delay)
            {
                if (mServerData == null)
                {
                    state = ActivityState.NotBuy;
                }
                else
                {
                    //先判断全部奖励是否已经完成
                    if (this.GetAwardCountByState(BatchAwardState.Geted) == this.mAwards.Length)
                    {
                        state = ActivityState.OutofDate;
                    }
                }
            }

            return state;
        }
    }

    /// <summary>
    /// Without server data the base class decides.
    /// </summary>
    public override BatchAwardState GetAwardStateByIndex(int index)
    {
        if (this.mServerData != null)
        {
            WelfareCondition condition = this.GetCondition();
            // For these conditions award_idx is a bit set of reached awards; an unreached award is
            // Unfinished, and a reached one goes on to the award_mask check below.
            if (condition == WelfareCondition.COND_BUY || condition == WelfareCondition.COND_BLACK_CAT)
            {
                if (((1 << index) & mServerData.award_idx) == 0)
                {
                    return BatchAwardState.Unfinished;
                }
            }
            else if (condition == WelfareCondition.COND_VIP)
            {

                // VIP awards depend on the award's own remaining number: above 0 gives Unfinished,
                // 0 or below gives Geted. An index with no award falls through to the mask check.
                BatchAward award = this.GetAward(index);
                if (award != null)
                {
                    if (award.GetNumber() > 0)
                    {
                        return BatchAwardState.Unfinished;
                    }
                    else
                    {
                        return BatchAwardState.Geted;
                    }
                }
            }
            else if (condition == WelfareCondition.COND_OPEN_SERVER)
            {
                // Every index gets the same answer, based on the current day's mask bit, as in
                // GetState.
                if (((1 << mServerData.award_value - 1) & mServerData.award_mask) > 0)
                {
                    return BatchAwardState.Unfinished;
                }
                else
                {
                    return BatchAwardState.Geted;
                }
            }
            else
            {
                // Indices past the highest reached award_idx are Unfinished. With award_idx 2 and
                // award_mask 5 (binary 101), indices 0 to 3 give Ungeted, Geted, Ungeted,
                // Unfinished.
                if (index > mServerData.award_idx)
                {
                    return BatchAwardState.Unfinished;
                }
            }

            if (((1 << index) & mServerData.award_mask) != 0)
            {
                return BatchAwardState.Ungeted;
            }
            else
            {
                return BatchAwardState.Geted;
            }
        }

        return base.GetAwardStateByIndex(index);
    }


    /// <summary>
    /// COND_CONT_CHARGE reports -1 when server data has not arrived yet.
    /// </summary>
    public override int GetAwardIndex()
    {
        if (this.mServerData != null)
        {
            return this.mServerData.award_idx;
        }
        else if (this.GetCondition() == WelfareCondition.COND_CONT_CHARGE)
        {
            return -1;
        }

        return base.GetAwardIndex();
    }

    protected override DateTime GetBeginTime()
    {
        if (this.mTempl != null)
        {
            return GetDateTimeByStr(this.mTempl.time_begin);
        }

        return base.GetBeginTime();
    }

    protected override DateTime GetEndTime()
    {
        if (this.mTempl != null)
        {
            return this.GetDateTimeByStr(this.mTempl.time_end);
        }

        return base.GetEndTime();
    }

    protected override int GetDelayTime()
    {
        if (this.mTempl != null)
        {
            return this.mTempl.delay;
        }

        return base.GetDelayTime();
    }

    protected override int GetPeriodTime()
    {
        if (this.mTempl != null)
        {
            return this.mTempl.period;
        }

        return base.GetPeriodTime();
    }

    protected override OpenTimeType GetOpenTimeType()
    {
        if (this.mTempl != null)
        {
            return (OpenTimeType)this.mTempl.open_time_type;
        }

        return base.GetOpenTimeType();
    }

    public override int GetParam1()
    {
        if (this.mTempl != null)
        {
            return this.mTempl.award_cond_param1;
        }

        return base.GetParam1();
    }

    public override int GetParam2()
    {
        if (this.mTempl != null)
        {
            return this.mTempl.award_cond_param2;
        }
        return base.GetParam2();
    }

    public override int GetParam3()
    {
        if (this.mTempl != null)
        {
            return this.mTempl.award_cond_param3;
        }
        return base.GetParam3();
    }

    public override WelfareCondition GetCondition()
    {
        if (this.mTempl != null)
        {
            return (WelfareCondition)this.mTempl.award_cond;
        }

        return base.GetCondition();
    }

    /// <summary>
    /// Negative once the delay period has ended.
    /// </summary>
    public int GetDelayLeftSeconds()
    {
        DateTime startTime;
        DateTime endTime;
        DateTime showTime;
        DateTime delayEndTime;

        this.GetTime(out startTime, out endTime, out showTime, out delayEndTime);
        return (int)(delayEndTime - UETimeUtil.GetServDateTime()).TotalSeconds;
    }

    /// <summary>
    /// Start and end default to an open window (MinValue, MaxValue). Relative types take their
    /// start from a reference time and add the period in hours, and a period of 0 means no end. The
    /// preview time is pre_notice_time hours before the start, and the delay end is the delay in
    /// hours after it.
    /// </summary>
    public override void GetTime(out DateTime startTime, out DateTime endTime, out DateTime previewTime, out DateTime delayEndTime)
    {
        startTime = DateTime.MinValue;
        endTime = DateTime.MaxValue;
        previewTime = DateTime.MinValue;
        delayEndTime = DateTime.MinValue;

        switch (this.GetOpenTimeType())
        {
            case OpenTimeType.Unlimited:
                {
                    // 无限制，不用额外计算
                    break;
                }
            case OpenTimeType.AbsoluteTime:
                {
                    // 绝对时间，直接从模板读取
                    startTime = this.GetBeginTime();
                    endTime = this.GetEndTime();
                    break;
                }
            case OpenTimeType.RelativeToServerOpen:
            case OpenTimeType.RelativeToRoleCreate:
            case OpenTimeType.RelativeToServerMerge:
            case OpenTimeType.RelativeToReturnTIme:
                {
                    // 相对时间
                    if (this.GetOpenTimeType() == OpenTimeType.RelativeToServerOpen)
                    {
                        startTime = UEWelfareUtil.GetServerOpenDateTime();
                    }
                    else if (this.GetOpenTimeType() == OpenTimeType.RelativeToRoleCreate)
                    {
                        startTime = UEWelfareUtil.GetRoleCreateDateTime();
                    }
                    else if (this.GetOpenTimeType() == OpenTimeType.RelativeToServerMerge)
                    {
                        startTime = UEWelfareUtil.GetServerMerageDateTime();
                    }
                    else if (this.GetOpenTimeType() == OpenTimeType.RelativeToReturnTIme)
                    {
                        UEHostPlayer host = UEGlobal.GetHostPlayer();
                        if (host != null)
                            startTime = UETimeUtil.MakeTime(host.last_return_time, DateTimeKind.Unspecified);
                    }
                    if (this.GetPeriodTime() == 0)
                    {
                        endTime = DateTime.MaxValue;
                    }
                    else
                    {
                        endTime = startTime.AddHours(this.GetPeriodTime());
                    }

                    // For server-merge activities the window is cut down to the template's
                    // absolute begin and end times.
                    if (this.GetOpenTimeType() == OpenTimeType.RelativeToServerMerge && this.mTempl != null)
                    {
                        DateTime begin = this.GetDateTimeByStr(this.mTempl.time_begin);
                        DateTime end = this.GetDateTimeByStr(this.mTempl.time_end);
                        if (CommonUtility.CompareDateTime(begin, startTime) > 0)
                        {
                            startTime = begin;
                        }
                        if (CommonUtility.CompareDateTime(end, endTime) < 0)
                        {
                            endTime = end;
                        }
                        // An empty overlap is marked by start MaxValue and end MinValue, and the
                        // check below keys on that.
                        if (CommonUtility.CompareDateTime(startTime, endTime) > 0)
                        {
                            startTime = DateTime.MaxValue;
                            endTime = DateTime.MinValue;
                        }
                    }

                    break;
                }
            default:
                break;
        }

        // When start is a marker value, preview and delay end copy it, so no hours are added to
        // MinValue or MaxValue.
        if (startTime != DateTime.MinValue && startTime != DateTime.MaxValue)
        {
            if (this.mUIData != null)
            {
                previewTime = startTime.AddHours(-1 * this.mUIData.pre_notice_time);
            }
            delayEndTime = startTime.AddHours(this.GetDelayTime());
        }
        else
        {
            previewTime = startTime;
            delayEndTime = startTime;
        }
    }

    /// <summary>
    /// A negative server value counts as unset and defers to the base value.
    /// </summary>
    public override int GetCurValue()
    {
        if (this.mServerData != null && mServerData.award_value >= 0)
        {
            return mServerData.award_value;
        }

        return base.GetCurValue();
    }

    /// <summary>
    /// The progress value comes from local player data: sign-in count, fight power or level,
    /// depending on the condition. Other conditions use the base value.
    /// </summary>
    protected override int GetCurValueFromLocal()
    {
        UEWelfareMan wel = UEGlobal.GetWelfareMan();
        if (wel != null)
        {
            WelfareCondition condition = this.GetCondition();
            if (condition == WelfareCondition.COND_ACC_SIGN_IN)
            {
                UEWelfareActivity activity = wel.GetSignInActivity();
                if (activity != null)
                {
                    // Progress here is the number of sign-in awards already claimed in the sign-in
                    // activity.
                    return activity.GetAwardCountByState(BatchAwardState.Geted);
                }
            }
            else if (condition == WelfareCondition.COND_FIGHT_VALUE)
            {
                if (UEGlobal.GetHostPlayer() != null)
                {
                    return UEGlobal.GetHostPlayer().FightPower;
                }
            }
            else if (condition == WelfareCondition.COND_LEVEL)
            {
                if (UEGlobal.GetHostPlayer() != null)
                {
                    return UEGlobal.GetHostPlayer().Level;
                }
            }
        }
        return base.GetCurValueFromLocal();
    }

    /// <summary>
    /// Random-purchase activities charge a price that depends on how many purchases have been made
    /// so far.
    /// </summary>
    public override int GetPrice()
    {
        if (this.GetCondition() == WelfareCondition.COND_RAND)
        {
            return this.GetRandomBuyCostThisTime();
        }

        return base.GetPrice();
    }

    /// <summary>
    /// Linear search; the first entry whose idx matches wins.
    /// </summary>
    public override int GetServerNumber(int index)
    {
        if (this.mServerData != null && this.mServerData.idxInfos != null && this.mServerData.idxInfos.Length > 0)
        {
            for (int i = 0; i < this.mServerData.idxInfos.Length; ++i)
            {
                if (this.mServerData.idxInfos[i].idx == index)
                {
                    return this.mServerData.idxInfos[i].number;
                }
            }
        }

        return base.GetServerNumber(index);
    }


    #region 随机奖励
    /// <summary>
    /// Costs [10, 20, 30] with award_value 1 leave 2 purchases. -1 means no price list is
    /// configured.
    /// </summary>
    public int GetRandomBuyLeftTimes()
    {
        if (this.mRandomAwardsCosts != null)
        {
            return this.mRandomAwardsCosts.Count - this.GetRandomBuyTimes();
        }

        return -1;
    }

    /// <summary>
    /// award_value counts completed random purchases; 0 until server data arrives.
    /// </summary>
    private int GetRandomBuyTimes()
    {
        if (this.mRandomAwardsCosts != null && this.mServerData != null)
        {
            return this.mServerData.award_value;
        }

        return 0;
    }

    /// <summary>
    /// The purchase count indexes the cost list: with costs [10, 20, 30] and one purchase made, the
    /// next costs 20. Running past the list gives -1.
    /// </summary>
    private int GetRandomBuyCostThisTime()
    {
        if (this.mRandomAwardsCosts != null)
        {
            int times = this.GetRandomBuyTimes();
            if (times >= 0 && times < this.mRandomAwardsCosts.Count)
            {
                return this.mRandomAwardsCosts[times];
            }
        }

        return -1;
    }

    #endregion

    /// <summary>
    /// param2 chooses the currency. For COND_RAND, values 0 to 3 map to BindCash, Cash,
    /// OnlyBindCash and Item, and any other value gives Default. itemId is written only for Item,
    /// so callers should preset it.
    /// </summary>
    public CostType GetCostType(ref uint itemId)
    {
        WelfareCondition condition = this.GetCondition();
        if (condition == WelfareCondition.COND_VIP || condition == WelfareCondition.COND_OPEN_SERVER)
        {
            if (this.GetParam2() == 0)
            {
                return UEWelfareActivity.CostType.BindCash;
            }

            return CostType.Cash;
        }
        else if (condition == WelfareCondition.COND_RAND)
        {
            int paramType = this.GetParam2();
            if (paramType == 0)
            {
                return CostType.BindCash;
            }
            else if (paramType == 1)
            {
                return CostType.Cash;
            }
            else if (paramType == 2)
            {
                return CostType.OnlyBindCash;
            }
            else if (paramType == 3)
            {
                // For item costs, param3 holds the item ID.
                itemId = (uint)this.GetParam3();
                return CostType.Item;
            }
        }

        return CostType.Default;
    }

    /// <summary>
    /// Default cost type yields an empty icon name.
    /// </summary>
    public string GetCostIcon()
    {
        uint costItemId = 0;
        CostType costType = this.GetCostType(ref costItemId);
        string icon = string.Empty;
        if (costType == CostType.BindCash || costType == CostType.OnlyBindCash)
        {
            icon = "common_ico_diamond_blue";
        }
        if (costType == CostType.Cash)
        {
            icon = "common_ico_diamond_gold";
        }
        if (costType == CostType.Item)
        {
            icon = UEDataUtil.GetFileIcon(costItemId);
        }

        return icon;
    }

    /// <summary>
    /// award_value starts at 1 and award indices start at 0, so award_value 3 matches index 2.
    /// </summary>
    public override bool IsOpenServerAwardIndex(int awardIdx)
    {
        if (this.mServerData != null)
        {
            return this.mServerData.award_value - 1 == awardIdx;
        }

        return base.IsOpenServerAwardIndex(awardIdx);
    }

    /// <summary>
    /// An activity that is OutofDate never pushes. With no push conditions it always pushes.
    /// </summary>
    public override bool MeetPushCondition()
    {
        if (GetState() == ActivityState.OutofDate)
        {
            return false;
        }

        if (this.mPushAwardConds == null || this.mPushAwardConds.Length <= 0)
        {
            return true;
        }

        // A single condition with index -2 always matches. Index -1 means every award must meet
        // it, and it passes when there is no server data.
        if (this.mPushAwardConds.Length == 1 && this.mPushAwardConds[0] != null)
        {
            if (this.mPushAwardConds[0].index == -2)
            {
                return true;
            }
            else if (this.mPushAwardConds[0].index == -1)
            {
                if (this.mServerData != null)
                {
                    // The loop checks the state of every award index.
                    for (int i = 0; i < this.GetAwardCount(); ++i)
                    {
                        if (!this.mPushAwardConds[0].MeetAwardState(this.GetAwardStateByIndex(i)))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        // Otherwise any single condition met by its award's state is enough.
        for (int i = 0; i < this.mPushAwardConds.Length; ++i)
        {
            if (this.mPushAwardConds[i] != null)
            {
                if (this.mPushAwardConds[i].MeetAwardState(this.GetAwardStateByIndex(this.mPushAwardConds[i].index)))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public override WelfareType GetWelfareType()
    {
        return WelfareType.WELFARE_ACTIVITY;
    }
    /// <summary>
    /// redPointType is set on every path, including the false ones; callers should read it only
    /// when true is returned.
    /// </summary>
    public override bool CanShowRed(ref DlgButton.RedPointType redPointType)
    {
        redPointType = DlgButton.RedPointType.Red;

        if (this.IsOpenServerActivity())
        {
            // Open-server activities need a showable award, a high enough player level and a state
            // other than OutofDate.
            return this.HasCanShowAward() && UEGlobal.GetPlayerLevel() >= GetOpenServerActivityMinPlayerLevel() && (GetState() != ActivityState.OutofDate);
        }
        else if (this.GetCondition() == WelfareCondition.COND_SIGN_IN)
        {
            return base.CanShowRed(ref redPointType);
        }
        else
        {
            // Checked in priority order: New, then Yellow for an unclaimed award, then TimeLimit.
            if (this.IsNew())
            {
                redPointType = DlgButton.RedPointType.New;
                return true;
            }

            if (this.HasUngetedAward())
            {
                redPointType = DlgButton.RedPointType.Yellow;
                return true;
            }
            //在时限紧迫的时候要显示活动时限
            redPointType = DlgButton.RedPointType.TimeLimit;
            return IsTimeLimit();
        }
    }

    public override bool IsContinueCharge()
    {
        if (this.GetCondition() == WelfareCondition.COND_CONT_CHARGE)
        {
            return true;
        }

        return base.IsContinueCharge();
    }

    /// <summary>
    /// Without server data the base class decides.
    /// </summary>
    public override bool HasFinishCurAward()
    {
        if (this.mServerData != null)
        {
            return this.mServerData.award_cur_finish_state > 0;
        }

        return base.HasFinishCurAward();
    }
}
