/*
 * Implements the lucky wheel activity. Its rewards, per-spin prices and weights come from one
 * award template as parallel comma-separated lists. Server data supplies the spin count
 * (award_value), the highest reached award index (award_idx) and a bit mask of unclaimed awards
 * (award_mask). Award states, remaining spins and the price of the next spin are all derived from
 * that data. Claim requests go through WheelAward.RequestGetPrize and are recorded in a local
 * history for display. SetServerData must be called for any state beyond the base defaults. Until
 * then, the award states, indexes and prices fall back to base values or zero.
 */
using UnityEngine;
using System.Collections.Generic;
using UEWelfare;
using System.Text;

/// <summary>
/// 幸运转盘活动
/// </summary>
public class UEWelfareLuckyWheel : UEWelfareBase
{
    /// <summary>
    /// Pairs a BatchAward with display data: a quality tier chosen from its position on the wheel
    /// and its weight as a fraction of the total weight.
    /// </summary>
    public class WheelAward
    {
        public int quality;//品质
        public float weight;//权重
        public UEWelfare.BatchAward batchAward;
        public BatchAwardState GetAwardState()
        {
            return batchAward.GetState();
        }
        public bool HaveCanGetPrize()
        {
            return GetAwardState() == BatchAwardState.Ungeted;
        }
        public void RequestGetPrize()
        {
            UEWelfareBase uiActivity = batchAward.GetActivity();
            // The request carries the wheel's activity id and every unclaimed index of the owning
            // activity, not only this award's index.
            if (batchAward.GetState() == UEWelfare.BatchAwardState.Ungeted && batchAward != null && uiActivity != null)
            {
                UEC2SCmd.CmdAcceptActivityAward(UEWelfareDef.GetLuckyWheelActivityId(), uiActivity.GetUngetedAwardsIndex());
            }
        }
    }

    /// <summary>
    /// Award conditions with values above this are treated as server-driven in IsServerDataFormGS.
    /// </summary>
    private const int MAX_LOCAL_CONDITION = 3;

    UIDataActivityAwardTempl mTempl;
    UEWelfareActivity.ServerDataInfo mServerData;
    List<WheelAward> mWheelAwards;
    int mMaxTimes;
    int mPrice;
    List<int> mRandomAwardsCosts;    //随机次数的花费
    /// <summary>
    /// Filled only by TryRequestPrize when a claim is sent, not from server data, so it holds this
    /// session's requests in order.
    /// </summary>
    List<WheelAward> mGotenAwards = new List<WheelAward>();   //历史已经获取的奖励

    //构造活动
    public UEWelfareLuckyWheel(UIDataWelfare uidata, UIDataActivityAwardTempl templ)
        : base(uidata)
    {
        mTempl = templ;
        // mTempl has to be set before Init, because InitAwards and the overridden getters return
        // nothing or base values while it is null.
        mUIData = uidata;
        Init();
    }

    protected override void InitAwards()
    {
        if (mTempl == null)
        {
            return;
        }
        if (!string.IsNullOrEmpty(mTempl.award_content_id_list))
        {
            string[] vaskStr = mTempl.award_content_id_list.Split(',');
            // The threshold, price and weight lists are read by the same index as the award ids. A
            // missing or unparsable entry at an index becomes 0 for that award.
            string[] vaskThreshold = mTempl.threshold_list.Split(',');
            string[] vaskPrice = mTempl.award_price_list.Split(',');
            string[] vaskWeight = mTempl.award_weight_list.Split(',');

            // The number of price entries, including empty ones, sets the maximum number of spins:
            // one price per spin.
            mMaxTimes = vaskPrice.Length;
            int maxCOnvertValue = 0;
            int maxCOnvertValue_friend = 0;
            int convertThresholdType = 0;
            string condParam = null;
            int fTimeMaxCOnvertValue_friend = 0;

            int awardSize = 0;
            int weightMax = 0;

            if (vaskStr != null && vaskStr.Length > 0)
            {
                List<int> strIds = new List<int>();
                for (int i = 0; i < vaskStr.Length; ++i)
                {
                    int idUse;
                    if (int.TryParse(vaskStr[i], out idUse))
                    {
                        strIds.Add(idUse);
                    }
                }

                // The weight total sums every parsable entry. Each award's weight is later divided
                // by it, so weights "1,3" give 0.25 and 0.75.
                for (int i = 0; i < vaskWeight.Length; ++i)
                {
                    int value = 0;
                    if (int.TryParse(vaskWeight[i], out value))
                    {
                        weightMax += value;
                    }
                }

                if (strIds != null && strIds.Count > 0)
                {
                    mWheelAwards = new List<WheelAward>();

                    // mAwards and mWheelAwards are built in step and share indexes, so index i in
                    // server data refers to both.
                    mAwards = new BatchAward[strIds.Count];
                    for (int i = 0; i < strIds.Count; ++i)
                    {
                        int threshold = 0;
                        if(i>=0&&i<vaskThreshold.Length&&!string.IsNullOrEmpty(vaskThreshold[i]))
                        {
                            int.TryParse(vaskThreshold[i],out threshold);
                        }

                        int price = 0;
                        if (i >= 0 && i < vaskPrice.Length && !string.IsNullOrEmpty(vaskPrice[i]))
                        {
                            int.TryParse(vaskPrice[i], out price);
                        }

                        int weight = 0;
                        if (i >= 0 && i < vaskWeight.Length && !string.IsNullOrEmpty(vaskWeight[i]))
                        {
                            int.TryParse(vaskWeight[i], out weight);
                        }
                        WheelAward wAward = new WheelAward();
                        wAward.batchAward = new BatchAward(this, i,
                            awardSize,
                            maxCOnvertValue,
                            threshold,
                            condParam,
                            maxCOnvertValue_friend,
                            convertThresholdType,
                            price,
                            fTimeMaxCOnvertValue_friend,
                            weight);
                        wAward.batchAward.InitAward(strIds[i]);


                        mAwards[i] = wAward.batchAward;
                        wAward.weight = (float)weight / (float)weightMax;
                        // The quality tier depends only on position: index 0 gets 6, index 1 gets
                        // 5, indexes 2 to 4 get 4, 5 to 7 get 3 and 8 to 10 get 2. Indexes above
                        // 10 keep the default 0.
                        switch (i)
                        {
                            case 0:
                                {
                                    wAward.quality = 6;
                                }
                                break;
                            case 1:
                                {
                                    wAward.quality = 5;
                                }
                                break;
                            case 2:
                            case 3:
                            case 4:
                                {
                                    wAward.quality = 4;
                                }
                                break;
                            case 5:
                            case 6:
                            case 7:
                                {
                                    wAward.quality = 3;
                                }
                                break;
                            case 8:
                            case 9:
                            case 10:
                                {
                                    wAward.quality = 2;
                                }
                                break;
                        }
                        mWheelAwards.Add(wAward);
                    }

                }
            }

            // mRandomAwardsCosts[n] is the price of spin n+1. Unparsable entries cost 0.
            mRandomAwardsCosts = new List<int>();
            if (vaskPrice != null && vaskPrice.Length > 0)
            {
                for (int i = 0; i < vaskPrice.Length; ++i)
                {
                    int tprice = 0;
                    if (i >= 0 && i < vaskPrice.Length && !string.IsNullOrEmpty(vaskPrice[i]))
                    {
                        int.TryParse(vaskPrice[i], out tprice);
                    }
                    mRandomAwardsCosts.Add(tprice);
                }
            }
        }
    }


    //获取活动状态
    public override ActivityState GetState()
    {
        ActivityState state = GetStateByTime();
        // The extra checks apply only while the time window is open and the activity hides itself
        // once all awards are claimed. Without server data the state becomes NotBuy, and once
        // every wheel award is Geted it becomes OutofDate.
        if (state == ActivityState.Doing && IsHideIfAllAwardsGeted() && state != ActivityState.Delay)
        {
            //检查列表中的所有道具是否已经领取
            if (mServerData == null)
            {
                state = ActivityState.NotBuy;
            }
            else if (GetAwardCountByState(UEWelfare.BatchAwardState.Geted) == mWheelAwards.Count)
            {
                state = ActivityState.OutofDate;
            }
        }
        return state;
    }

    protected override UEWelfare.OpenTimeType GetOpenTimeType()
    {
        if (mTempl != null)
        {
            return (UEWelfare.OpenTimeType)mTempl.open_time_type;
        }
        return base.GetOpenTimeType();
    }

    protected override System.DateTime GetBeginTime()
    {
        if (mTempl != null)
        {
            return GetDateTimeByStr(mTempl.time_begin);
        }
        return base.GetBeginTime();
    }

    protected override System.DateTime GetEndTime()
    {
        if (mTempl != null)
        {
            return GetDateTimeByStr(mTempl.time_end);
        }
        return base.GetEndTime();
    }

    public List<WheelAward> GetWheelAwards()
    {
        return mWheelAwards;
    }
    /// <summary>
    /// 获取最大次数
    /// </summary>
    /// <returns></returns>
    public int GetMaxTimes()
    {
        return mMaxTimes;
    }
    /// <summary>
    /// 获取剩余次数
    /// </summary>
    /// <returns></returns>
    public int GetLeftTimes()
    {
        // award_value is the number of spins already used. Without server data the full mMaxTimes
        // is reported.
        int died = 0;
        if (mServerData != null)
        {
            died = mServerData.award_value;
        }
        return mMaxTimes - died;
    }
    public override UEWelfare.WelfareType GetWelfareType()
    {
        return WelfareType.WELFARE_LUCKYWHEEL;
    }
    //设置服务器数据
    public void SetServerData(UEWelfareActivity.ServerDataInfo info)
    {
        // The change callback runs only when object.Equals reports that the new info differs from
        // the stored info, so setting null over null, or an equal value again, stays silent.
        bool needRepuloat = !object.Equals(mServerData, info);
        mServerData = info;
        if (needRepuloat)
        {
            if (mOnInfoChanged != null)
            {
                mOnInfoChanged();
            }
        }
    }
    /// <summary>
    /// 检查是否还有剩余次数且材料足够
    /// </summary>
    /// <returns></returns>
    public bool CanDivination(bool notify = true)
    {
        // Remaining spins are checked before cost, so an exhausted wheel returns false without a
        // shortage notification.
        if (GetLeftTimes() <= 0)
        {
            return false;
        }
        // The cost is the price of the next spin, based on the spins already used.
        int cost = GetPrice();
        uint costItemId = 0;
        UEWelfareActivity.CostType costType = GetCostType(ref costItemId);

        if (!CheckMaterial(costType, cost, costItemId, notify))
        {
            return false;
        }
        return true;
    }


    public bool CheckMaterial(UEWelfareActivity.CostType costType, int costCash, uint costItemId, bool notify = true)
    {
        // Cash, Default and BindCash go through CheckCash, whose third argument is true only in
        // the BindCash branch. OnlyBindCash uses CheckBindCash, which has no notify path.
        if(costType == UEWelfareActivity.CostType.Cash || costType == UEWelfareActivity.CostType.Default)
        {
            long lackCash = 0;
            if (!UEGlobal.GetHostTreasure().CheckCash(costCash, ref lackCash, costType == UEWelfareActivity.CostType.BindCash, notify))
            {
                return false;
            }
        }
        else if(costType == UEWelfareActivity.CostType.BindCash)
        {
            long lackCash = 0;
            if (!UEGlobal.GetHostTreasure().CheckCash(costCash, ref lackCash, costType == UEWelfareActivity.CostType.BindCash, notify))
            {
                return false;
            }
        }
        else if(costType == UEWelfareActivity.CostType.OnlyBindCash)
        {
            if(!UEGlobal.GetHostTreasure().CheckBindCash(costCash))
            {
                return false;
            }
        }
        else if(costType == UEWelfareActivity.CostType.Item)  //item不会绑定
        {
            UEHostPackSet pkg = UEGlobal.GetHostPackSet();
            // For item costs, costCash is a quantity of costItemId items, not an amount of money.
            // Any cost type not handled here passes.
            if (pkg.GetItemNum(costItemId, false) < costCash)
            {
                if(notify)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("WELFARE_BUY_NO_ITEM"), DlgTipMan.MessageType.ERROR, false);
                }
                return false;
            }
        }
        return true;
    }

    public UEWelfareActivity.CostType GetCostType(ref uint costItemId)
    {
        // Template param2 selects the currency: 0 is BindCash, 1 is Cash, 2 is OnlyBindCash, 3 is
        // an item whose id is param3, and anything else is Default. costItemId is written only for
        // the item case.
        int param2 = GetParam2();
        if(param2 == 0)
        {
            return UEWelfareActivity.CostType.BindCash;
        }
        else if(param2 == 1)
        {
            return UEWelfareActivity.CostType.Cash;
        }
        else if (param2 == 2)
        {
            return UEWelfareActivity.CostType.OnlyBindCash;
        }
        else if (param2 == 3)
        {
            costItemId = (uint)GetParam3();
            return UEWelfareActivity.CostType.Item;
        }

        return UEWelfareActivity.CostType.Default;
    }

    public override int GetParam2()
    {
        if (mTempl != null)
        {
            return mTempl.award_cond_param2;
        }
        return base.GetParam2();
    }

    public override int GetParam3()
    {
        if (mTempl != null)
        {
            return mTempl.award_cond_param3;
        }
        return base.GetParam3();
    }

    public override int GetPrice()
    {
        if(mRandomAwardsCosts != null)
        {
            // Indexed by spins already used. For prices "0,10,20" and award_value 1 this returns
            // 10, and past the last entry it returns 0.
            int idx = GetRandomBuyTimes();
            if(idx >=0 && idx < mRandomAwardsCosts.Count)
            {
                return mRandomAwardsCosts[idx];
            }
        }

        return 0;
    }

    public override int GetID()
    {
        // The id comes from the special id config, not from mTempl, so it matches the id sent with
        // claim requests.
        return UEWelfareDef.GetLuckyWheelActivityId();
    }

    public override WelfareCondition GetCondition()
    {
        if (mTempl != null)
        {
            return (UEWelfare.WelfareCondition)mTempl.award_cond;
        }
        return base.GetCondition();
    }

    /// <summary>
    /// 获得第一个没领取的奖励
    /// </summary>
    /// <returns></returns>
    public WheelAward GetFirstUngetedAward()
    {
        if (mWheelAwards != null)
        {
            int idx = GetFirstUngetedAwardIndex();
            if (idx >= 0 && idx < mWheelAwards.Count)
            {
                return mWheelAwards[idx];
            }
        }
        return null;
    }

    /// <summary>
    /// 获取第一个没领取的奖励的下标
    /// </summary>
    /// <returns></returns>
    public override int GetFirstUngetedAwardIndex()
    {
        if(mServerData != null)
        {
            // Scans only up to award_idx and stops at the award count. Any later index is
            // Unfinished and cannot be claimed.
            for (int i = 0; i <= mServerData.award_idx; ++ i)
            {
                if (i < GetAwardCount() && GetAwardStateByIndex(i) == BatchAwardState.Ungeted)
                {
                    return i;
                }
            }
        }

        return base.GetFirstUngetedAwardIndex();
    }

    public override BatchAwardState GetAwardStateByIndex(int index)
    {
        if (mServerData != null)
        {
            // Indexes past the highest reached one are Unfinished. Up to it, a set bit in
            // award_mask means Ungeted and a clear bit means Geted. With award_idx 2 and
            // award_mask 4 (binary 100), indexes 0 and 1 are Geted, 2 is Ungeted and 3 is
            // Unfinished.
            if (index > mServerData.award_idx)
            {
                return BatchAwardState.Unfinished;
            }

            if ((1 <<index & mServerData.award_mask) != 0)
            {
                return BatchAwardState.Ungeted;
            }
            return BatchAwardState.Geted;
        }
        return base.GetAwardStateByIndex(index);
    }

    /// <summary>
    /// 获取没领取的奖励的下标
    /// </summary>
    /// <returns></returns>
    public override int[] GetUngetedAwardsIndex()
    {
        List<int> lst = new List<int>();
        if (mServerData != null)
        {
            // Produces an empty array without server data. With the example above it produces {2}.
            for (int i = 0; i <= mServerData.award_idx && i < GetAwardCount(); ++i)
            {
                if (GetAwardStateByIndex(i) == BatchAwardState.Ungeted)
                {
                    lst.Add(i);
                }
            }
        }
        return lst.ToArray();
    }
    /// <summary>
    /// 尝试发送请求领取转盘奖励
    /// </summary>
    public void TryRequestPrize()
    {
        WheelAward firstPrize = GetFirstUngetedAward();
        if (firstPrize != null)
        {
            // The award goes into the local history before the request is sent, whether or not the
            // server later grants it.
            mGotenAwards.Add(firstPrize);
            firstPrize.RequestGetPrize();
        }
    }
    /// <summary>
    /// 返回最后的一个奖励
    /// </summary>
    /// <returns></returns>
    public WheelAward GetLastAward()
    {
        if (mGotenAwards != null && mGotenAwards.Count > 0)
        {
            return mGotenAwards[mGotenAwards.Count - 1];
        }
        return null;
    }
    /// <summary>
    /// 获取已经获得的奖励列表描述
    /// </summary>
    /// <returns></returns>
    public string GetGotenAwardListDesc()
    {
        StringBuilder strList = new StringBuilder();
        if (mGotenAwards != null)
        {
            // Walks the history newest first, one formatted line per award. Only the oldest award
            // is not followed by a line break, and entries without a BatchAward are skipped.
            for (int i = mGotenAwards.Count - 1; i >= 0; --i)
            {
                if (mGotenAwards[i].batchAward != null)
                {
                    strList.Append(string.Format(UEGlobal.GetString("LUCKYWHEEL_GOTEN_AWARD"), mGotenAwards[i].batchAward.GetName()));
                    if(i!=0)
                    {
                        strList.AppendLine();
                    }
                    
                }
            }
        }
        return strList.ToString();
    }

    int GetRandomBuyTimes()
    {
        // Spins used so far are the index into the price list. Without server data the first price
        // is used.
        if(mRandomAwardsCosts != null && mServerData != null)
        {
            return mServerData.award_value;
        }
        return 0;
    }

    public override bool IsServerDataFormGS()
    {
        // Conditions above MAX_LOCAL_CONDITION, or COND_NULL, mean the award data comes from the
        // server. Lower conditions report false.
        return (int)GetCondition() > MAX_LOCAL_CONDITION || GetCondition() == WelfareCondition.COND_NULL;
    }
}
