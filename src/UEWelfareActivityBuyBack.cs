/*
 * Buy-back welfare built from every buy-back template. Each template yields one award per
 * parseable content ID. Each award gets the template's prices and a level range taken from
 * neighbouring entries of its level list. Server data arrives as one message that records
 * remaining purchase counts by buy-back ID, and each arrival raises mOnInfoChanged. The activity
 * counts as running, and shows a red point, only while some award can be shown.
 */
using System;
using System.Collections.Generic;

public class UEWelfareActivityBuyBack : UEWelfareBase
{
    private UEGSS2CBuyBackActivityInfo mBuyBackServerData;

    public UEWelfareActivityBuyBack(UIDataWelfare uidata) : base(uidata)
    {
        
    }

    /// <summary>
    /// The awards of all templates are flattened into one array, which ends up empty when there are
    /// no templates. Index i restarts at 0 for each template, so award indices repeat across
    /// templates.
    /// </summary>
    protected override void InitAwards()
    {
        List<UIDataBuyBack> tpBuyBackLst = UIDataUtil.GetLstBuyBackTempl();
        List<UEWelfare.BatchAward> tpAwardsLst = new List<UEWelfare.BatchAward>();
        if (tpBuyBackLst != null && tpBuyBackLst.Count > 0)
        {
            for (int tpI = 0; tpI < tpBuyBackLst.Count; ++tpI)
            {
                UIDataBuyBack tpItem = tpBuyBackLst[tpI];
                if (tpItem != null && !string.IsNullOrEmpty(tpItem.award_content_id_list))
                {
                    string[] awardContentIDList = tpItem.award_content_id_list.Split(new char[]
                {
                    ','
                });
                    string[] levelList = tpItem.level_list.Split(new char[]
                    {
                        ','
                    });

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
                            for (int i = 0; i < contentIDList.Count; ++i)
                            {
                                int vip = 0;
                                int threshold = 0;
                                int cardparam = 0;
                                string cash = null;
                                int showVip = 0;
                                int number = 0;
                                // Every award from one template shares that template's price and
                                // original price.
                                int price = tpItem.price;
                                int oriPrice = tpItem.ori_price;
                                int weight = 0;

                                // Level range comes from entries i and i+1: "1,30,60" gives award
                                // 0 the range 1 to 30, award 1 the range 30 to 60, and award 2 the
                                // range 60 to int.MaxValue. A missing lower bound is 0.
                                int levelLow = 0;
                                if (i >=0 && i < levelList.Length && !string.IsNullOrEmpty(levelList[i]))
                                {
                                    int.TryParse(levelList[i], out levelLow);
                                }
                                int levelHigh =  int.MaxValue;
                                if (i+1 >=0 && i+1 < levelList.Length && !string.IsNullOrEmpty(levelList[i+1]))
                                {
                                    int.TryParse(levelList[i+1], out levelHigh);
                                }
                                
                                UEWelfare.BatchAward award = new UEWelfare.BatchAward(this, i, vip, cardparam, threshold, cash, showVip, number, price, oriPrice, weight);
                                award.InitAward(contentIDList[i]);
                                award.SetBuyBackTempl(tpItem);
                                award.SetLevelLimit(levelLow, levelHigh);
                                tpAwardsLst.Add(award);
                            }
                        }
                    }
                }
            }
        }

        this.mAwards = tpAwardsLst.ToArray();
    }

    /// <summary>
    /// Unlike UEWelfareActivity.SetServerData, the callback fires on every message, even when the
    /// data has not changed.
    /// </summary>
    public void OnReceiveServerBuyBackActivityData(UEGSS2CBuyBackActivityInfo cmd)
    {
        mBuyBackServerData = cmd;
        if (mOnInfoChanged != null)
        {
            mOnInfoChanged();
        }
    }

    /// <summary>
    /// Returns the times of the first info whose tid matches; 0 when there is no data or no match.
    /// </summary>
    public int GetLeftTimes(uint buyBackID)
    {
        if (mBuyBackServerData != null)
        {
            for (int i = 0; i < mBuyBackServerData.infos.Length; i++)
            {
                if (mBuyBackServerData.infos[i].tid == buyBackID)
                {
                    return mBuyBackServerData.infos[i].times;
                }
            }
        }

        return 0;
    }

    private UEWelfare.BatchAward GetAwardByBuyBackID(uint buyBackID)
    {
        if (this.mAwards != null)
        {
            for (int i= 0; i < mAwards.Length; ++i)
            {
                if (mAwards[i] != null && mAwards[i].GetBuyBackID() == buyBackID)
                {
                    return mAwards[i];
                }
            }
        }
        return null;
    }
    
    /// <summary>
    /// Sums price times number over all awards: prices 10 and 5 with numbers 3 and 2 give 40.
    /// </summary>
    public int GetBuyAllCost()
    {
        int cost = 0;
        List<UEWelfare.BatchAward> lstAwards = this.GetAwards();
        if (lstAwards != null)
        {
            for (int i = 0; i < lstAwards.Count; ++i)
            {
                if (lstAwards[i] != null)
                {
                    cost += lstAwards[i].GetPrice() * lstAwards[i].GetNumber();
                }
            }
        }

        return cost;
    }

    public override UEWelfareBase.ActivityState GetState()
    {
        if (HasCanShowAward())
        {
            return UEWelfareBase.ActivityState.Doing;
        }
        return UEWelfareBase.ActivityState.OutofDate;
    }

    public override bool CanShowRed(ref DlgButton.RedPointType redPointType)
    {
        redPointType = DlgButton.RedPointType.Red;
        return this.HasCanShowAward();
    }
}
