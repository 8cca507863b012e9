/*
 * Builds the reward entries of a welfare activity and works out which of them a player sees.
 * `BatchAward` holds one reward row and reads its claim state, remaining count and current
 * progress back through the activity it belongs to. `UEWelfareBase` holds the configured UI data
 * and the award array, filters awards through `BatchAward.CanShow`, and derives the activity's
 * time window and state from server time. It also decides whether to push the activity to the
 * player from index/state conditions parsed at `Init`, and keeps a "new" flag for activities that
 * come back from out-of-date. Subclasses override the virtual time, condition and award-state
 * hooks; the base versions return neutral defaults.
 */
using System;
using System.Collections.Generic;
using UEngine;
using BelraVex;

namespace UEWelfare
{
    /// <summary>
    /// One reward row of a welfare activity. State, remaining count and progress are not stored
    /// here; they are asked of the owning `mWelfare` by `mIndex`, so the index must match the
    /// activity's own award numbering.
    /// </summary>
    public class BatchAward
    {
        /// <summary>
        /// Owning activity; may be null, in which case `GetState` reports Unfinished,
        /// `GetCondNeedValue` returns 0 and `CanShow` skips every activity-specific filter.
        /// </summary>
        private UEWelfareBase mWelfare;

        private int mIndex;

        private int mDoubleVip;

        private int mWelfareCardParam;

        private int mThreshold;

        private int mLimitVip;

        private int mNum;

        private int mPrice;

        private int mOriPrice;

        private int mWeight;

        private string mChargeID;

        /// <summary>
        /// Buy-back template; its id is the key used to ask a buy-back activity for the remaining
        /// purchase count.
        /// </summary>
        private UIDataBuyBack mUIDataBuyBackTempl;

        private int mTaskDataIds;

        /// <summary>
        /// Player level window for buy-back rows, with the minimum inclusive and the maximum
        /// exclusive; the defaults leave it open until `SetLevelLimit` narrows it.
        /// </summary>
        private int mMinLevel = int.MinValue;

        private int mMaxLevel = int.MaxValue;

        private AwardData mAwardData;

        /// <summary>
        /// Profession-filtered award list, filled lazily by `ProfAwards`.
        /// </summary>
        private List<Award> mProfAwards;

        /// <summary>
        /// Computed once, from the host player's profession, on the first read after award data
        /// exists; later reads return that same list even if `InitAward` loads new data. Returns
        /// null, and retries on the next read, while no award data is loaded.
        /// </summary>
        public List<Award> ProfAwards
        {
            get
            {
                if (mProfAwards == null && mAwardData != null)
                {
                    mProfAwards = mAwardData.GetProfAwards(UEGlobal.GetHostPlayer().Profession);
                }
                return mProfAwards;
            }
        }

        /// <summary>
        /// Only stores configuration. Award content comes later from `InitAward`, and the level
        /// window and buy-back template come from their setters. `itemID` is kept as the charge id.
        /// </summary>
        public BatchAward(UEWelfareBase welfare, int index, int doubleVip, int welfareCardParam, int threshold, string itemID, int limitVip, int num, int price, int oriPrice, int weight)
        {
            mWelfare = welfare;
            mIndex = index;
            mDoubleVip = doubleVip;
            mWelfareCardParam = welfareCardParam;
            mThreshold = threshold;
            mChargeID = itemID;
            mLimitVip = limitVip;
            mNum = num;
            mPrice = price;
            mOriPrice = oriPrice;
            mWeight = weight;
        }

        public string GetName()
        {
            if (mAwardData != null)
            {
                return mAwardData.GetName();
            }
            return null;
        }

        public int GetID()
        {
            if (mAwardData != null)
            {
                return mAwardData.GetID();
            }
            return -1;
        }

        public string GetIcon()
        {
            if (mAwardData != null)
            {
                return mAwardData.GetIcon();
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns 0 when no award data has been loaded yet, so totals summed over rows skip
        /// uninitialised ones.
        /// </summary>
        public int GetAwardCountByType(AwardType awardType)
        {
            if (mAwardData != null)
            {
                return mAwardData.GetAwardCountByType(awardType);
            }
            return 0;
        }

        /// <summary>
        /// Replaces any earlier award data. The cached `mProfAwards` is not cleared here.
        /// </summary>
        public void InitAward(int id)
        {
            mAwardData = new AwardData();
            mAwardData.InitAward(id);
        }

        public int GetTaskDataId()
        {
            return mTaskDataIds;
        }

        public BatchAwardState GetState()
        {
            if (mWelfare != null)
            {
                return mWelfare.GetAwardStateByIndex(mIndex);
            }
            return BatchAwardState.Unfinished;
        }

        public UEWelfareBase GetActivity()
        {
            return mWelfare;
        }

        public int GetDoubleVipLevel()
        {
            return mDoubleVip;
        }

        public int GetWelfCardParam()
        {
            return mWelfareCardParam;
        }

        public int GetThreshold()
        {
            return mThreshold;
        }

        public int GetPrice()
        {
            return mPrice;
        }

        public int GetOriPrice()
        {
            return mOriPrice;
        }

        /// <summary>
        /// The stored charge id goes through the platform text lookup. `CanShow` compares the raw
        /// stored value instead.
        /// </summary>
        public string GetChargeID()
        {
            return UEUITools.GetTextByPlatfrom(mChargeID);
        }

        /// <summary>
        /// How much progress is still missing. For continuous-charge activities it is measured
        /// against this row's price, otherwise against its threshold. Example: threshold 100 with
        /// current value 30 gives 70. The result goes negative once the current value passes the
        /// target.
        /// </summary>
        public int GetCondNeedValue()
        {
            if (mWelfare != null)
            {
                if (mWelfare.GetCondition() == WelfareCondition.COND_CONT_CHARGE)
                {
                    return mPrice - mWelfare.GetCurValue();
                }
                return mThreshold - mWelfare.GetCurValue();
            }
            return 0;
        }

        /// <summary>
        /// Treats a missing VIP info as level 0, so rows with a positive VIP limit stay hidden
        /// until that info exists.
        /// </summary>
        private bool VipLvValid()
        {
            int vipLevel = (UEGlobal.GetVipInfo() != null) ? UEGlobal.GetVipInfo().VipLevel : 0;
            return vipLevel >= mLimitVip;
        }

        /// <summary>
        /// Filters run in this order: VIP limit, then the function-switch hide rule, then rules
        /// that depend on the activity type. Rows that are neither buy-back nor open-server pass
        /// once the first two checks succeed.
        /// </summary>
        public bool CanShow()
        {
            if (!VipLvValid())
            {
                return false;
            }
            // Hides a row only when the function switch is off and the client config names both
            // this activity's id and this row's raw charge id.
            if (!UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_SHOW_6YUAN_WELFARE) && UEGlobal.GetClientSpecialConf() != null && mWelfare != null && UEGlobal.GetClientSpecialConf().Welfare6YuanConfID == mWelfare.GetID() && UEGlobal.GetClientSpecialConf().Welfare6YuanConfChargeID == mChargeID)
            {
                return false;
            }
            if (mWelfare != null)
            {
                if (mWelfare.IsBuyBackActivity())
                {
                    // Level window check. Example: min 30, max 50 shows the row to levels 30
                    // through 49.
                    if (UEGlobal.GetPlayerLevel() < mMinLevel || UEGlobal.GetPlayerLevel() >= mMaxLevel)
                    {
                        return false;
                    }
                    // A buy-back row with no purchases left is hidden.
                    if (GetNumber() <= 0)
                    {
                        return false;
                    }
                }
                else if (mWelfare.IsOpenServerActivity())
                {
                    // Open-server rows return here, so they need both an open-server award index
                    // and an activity state of Doing.
                    return mWelfare.IsOpenServerAwardIndex(mIndex) && mWelfare.GetState() == UEWelfareBase.ActivityState.Doing;
                }
            }
            return true;
        }

        /// <summary>
        /// Remaining count. For buy-back activities it comes from the buy-back activity keyed by
        /// template id. Otherwise a non-negative server number is subtracted from the configured
        /// count: num 5 with server 2 gives 3, and the base default of -1 leaves 5.
        /// </summary>
        public int GetNumber()
        {
            if (mWelfare != null && mWelfare.IsBuyBackActivity())
            {
                return ((UEWelfareActivityBuyBack)mWelfare).GetLeftTimes(GetBuyBackID());
            }
            int serverNumber = mWelfare.GetServerNumber(mIndex);
            if (serverNumber >= 0)
            {
                return mNum - serverNumber;
            }
            return mNum;
        }

        /// <summary>
        /// VIP rows treat the threshold as the VIP level they belong to; the activity's VIP lookups
        /// match on this value.
        /// </summary>
        public int GetCurVip()
        {
            return GetThreshold();
        }

        public void SetBuyBackTempl(UIDataBuyBack uiDataBuyBackTempl)
        {
            mUIDataBuyBackTempl = uiDataBuyBackTempl;
        }

        /// <summary>
        /// Returns 0 when no template is set.
        /// </summary>
        public uint GetBuyBackID()
        {
            if (mUIDataBuyBackTempl != null)
            {
                return (uint)mUIDataBuyBackTempl.id;
            }
            return 0u;
        }

        /// <summary>
        /// Overrides the open default window used by the buy-back check in `CanShow`.
        /// </summary>
        public void SetLevelLimit(int minLevel, int maxLevel)
        {
            mMinLevel = minLevel;
            mMaxLevel = maxLevel;
        }
    }
}

/// <summary>
/// Base of every welfare activity. It supplies the shared award filtering, the time and state
/// logic, push conditions and the new-mark handling. Subclasses fill `mAwards` in `InitAwards` and
/// override the virtual hooks.
/// </summary>
public class UEWelfareBase
{
    public enum ActivityState
    {
        Preview,
        NotBuy,
        Delay,
        Doing,
        OutofDate
    }

    public enum LeftTimeFormart
    {
        Default,
        Days,
        Second
    }

    public enum ReturnServerShowType
    {
        AllServer,
        NormalServer,
        ReturnServer
    }

    public enum WelfareRestraintType
    {
        AllServerVisible,
        SelectServersVisible,
        SelectServersInVisible,
        Count
    }

    public enum ReturnRoleShowType
    {
        AllRole,
        NormalRole,
        ReturnRole
    }

    /// <summary>
    /// One push rule parsed from config: an award index and the award state that makes the activity
    /// pushable.
    /// </summary>
    protected class PushAwardCondition
    {
        public int index;

        public int state;

        public bool MeetAwardState(UEWelfare.BatchAwardState awardState)
        {
            // State 3 matches either Unfinished or Geted.
            if (state == 3)
            {
                if (awardState == UEWelfare.BatchAwardState.Unfinished || awardState == UEWelfare.BatchAwardState.Geted)
                {
                    return true;
                }
                return false;
            }
            // Any other state value must equal the award state's integer value exactly.
            return state == (int)awardState;
        }
    }

    protected UIDataWelfare mUIData;

    protected UEWelfare.BatchAward[] mAwards;

    /// <summary>
    /// Parsed date-times keyed by their source string, filled by `GetDateTimeByStr`.
    /// </summary>
    protected Dictionary<string, DateTime> mDataTimeCache = new Dictionary<string, DateTime>();

    /// <summary>
    /// Actions already combined into `mOnInfoChanged`, kept so the same action is not added twice.
    /// </summary>
    protected List<Action> mActionList = new List<Action>();

    protected Action mOnInfoChanged;

    /// <summary>
    /// Null when no push indices are configured; `MeetPushCondition` then allows pushing.
    /// </summary>
    protected PushAwardCondition[] mPushAwardConds;

    protected bool mIsNew;

    /// <summary>
    /// State captured at `Init`; `CheckNewMark` compares against it.
    /// </summary>
    protected ActivityState mLastState;

    /// <summary>
    /// Reused buffer returned by `GetAwards`.
    /// </summary>
    protected List<UEWelfare.BatchAward> mAwardLst = new List<UEWelfare.BatchAward>();

    public UEWelfareBase()
    {
    }

    /// <summary>
    /// The parameterless constructor skips `Init`; this one runs it right after storing the UI
    /// data.
    /// </summary>
    public UEWelfareBase(UIDataWelfare uidata)
    {
        mUIData = uidata;
        Init();
    }

    /// <summary>
    /// With `add` true the action is combined into the delegate once, and repeats are ignored. With
    /// `add` false the delegate is replaced outright and the list is cleared, so the replacing
    /// action is not recorded; adding it again later combines it a second time.
    /// </summary>
    public virtual void SetOnInfoChangeCallback(Action onInfoChanged, bool add = true)
    {
        if (add)
        {
            if (mActionList.Contains(onInfoChanged))
            {
                return;
            }
            mOnInfoChanged = (Action)Delegate.Combine(mOnInfoChanged, onInfoChanged);
            mActionList.Add(onInfoChanged);
        }
        else
        {
            mActionList.Clear();
            mOnInfoChanged = onInfoChanged;
        }
    }

    /// <summary>
    /// Clears only the dedup list. `mOnInfoChanged` keeps its handlers, so they can be combined
    /// again by a later add.
    /// </summary>
    public void ClearInfoChangeCallBack()
    {
        mActionList.Clear();
    }

    /// <summary>
    /// Returns the shared `mAwardLst`. Each call clears and refills it, so a list held by a caller
    /// changes on the next call. Indices into it are positions among visible awards, not positions
    /// in `mAwards`.
    /// </summary>
    public List<UEWelfare.BatchAward> GetAwards()
    {
        mAwardLst.Clear();
        if (mAwards != null)
        {
            for (int i = 0; i < mAwards.Length; i++)
            {
                if (mAwards[i] != null && mAwards[i].CanShow())
                {
                    mAwardLst.Add(mAwards[i]);
                }
            }
        }
        return mAwardLst;
    }

    public bool HasCanShowAward()
    {
        if (mAwards != null)
        {
            for (int i = 0; i < mAwards.Length; i++)
            {
                if (mAwards[i] != null && mAwards[i].CanShow())
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Here `index` is a position in `mAwards`, unlike the filtered indices used elsewhere. A row
    /// that exists but cannot show returns null.
    /// </summary>
    public UEWelfare.BatchAward GetAward(int index)
    {
        if (mAwards != null && index >= 0 && index < mAwards.Length && mAwards[index] != null && mAwards[index].CanShow())
        {
            return mAwards[index];
        }
        return null;
    }

    /// <summary>
    /// Returns the first visible award whose threshold equals the player's VIP level, or null when
    /// none matches or VIP info is missing.
    /// </summary>
    public UEWelfare.BatchAward GetCurVipAward()
    {
        if (UEGlobal.GetVipInfo() != null)
        {
            List<UEWelfare.BatchAward> awards = GetAwards();
            for (int i = 0; i < awards.Count; i++)
            {
                if (awards[i] != null && awards[i].GetCurVip() == UEGlobal.GetVipInfo().VipLevel)
                {
                    return awards[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The index returned is a position in the filtered `GetAwards` list.
    /// </summary>
    public int GetCurVipAwardIndex()
    {
        if (UEGlobal.GetVipInfo() != null)
        {
            List<UEWelfare.BatchAward> awards = GetAwards();
            for (int i = 0; i < awards.Count; i++)
            {
                if (awards[i] != null && awards[i].GetCurVip() == UEGlobal.GetVipInfo().VipLevel)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Walks the visible awards in list order. An exact VIP match picks the entry after it;
    /// otherwise the first threshold above the VIP level is picked. Example: thresholds 0, 3, 5
    /// with VIP 3 gives the 5 row, VIP 4 also gives 5, and VIP 5 or 6 gives null.
    /// </summary>
    public UEWelfare.BatchAward GetNextVipAward()
    {
        if (UEGlobal.GetVipInfo() != null)
        {
            List<UEWelfare.BatchAward> awards = GetAwards();
            int nextIndex = -1;
            for (int i = 0; i < awards.Count; i++)
            {
                if (awards[i] != null)
                {
                    if (awards[i].GetThreshold() == UEGlobal.GetVipInfo().VipLevel)
                    {
                        nextIndex = i + 1;
                        break;
                    }
                    if (awards[i].GetThreshold() > UEGlobal.GetVipInfo().VipLevel)
                    {
                        nextIndex = i;
                        break;
                    }
                }
            }
            // Guards the match-on-last-entry case, where `nextIndex` runs one past the end.
            if (nextIndex >= 0 && nextIndex < awards.Count)
            {
                return awards[nextIndex];
            }
        }
        return null;
    }

    /// <summary>
    /// Same filter as `GetAwards`, but into a new list, so the result is not overwritten by later
    /// calls.
    /// </summary>
    public List<UEWelfare.BatchAward> GetVipAwards()
    {
        List<UEWelfare.BatchAward> list = new List<UEWelfare.BatchAward>();
        if (mAwards != null)
        {
            for (int i = 0; i < mAwards.Length; i++)
            {
                if (mAwards[i] != null && mAwards[i].CanShow())
                {
                    list.Add(mAwards[i]);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Ignores `CanShow` and can return a null array entry.
    /// </summary>
    public virtual UEWelfare.BatchAward GetSingleAward()
    {
        if (mAwards != null && mAwards.Length >= 1)
        {
            return mAwards[0];
        }
        return null;
    }

    /// <summary>
    /// Awards are built before the push conditions and the state snapshot. `mLastState` records the
    /// state at construction, which `CheckNewMark` treats as the baseline.
    /// </summary>
    public virtual void Init()
    {
        InitAwards();
        InitPushAwardConditions();
        mLastState = GetState();
        InitRandomWelfare();
    }

    protected virtual void InitAwards()
    {
    }

    /// <summary>
    /// Indices and states come from two comma-separated strings and are paired by position after
    /// the indices that fail to parse are dropped. Example: indices "1,x,3" with states "0,1,2"
    /// pairs 1 with 0 and 3 with 1.
    /// </summary>
    private void InitPushAwardConditions()
    {
        if (mUIData == null)
        {
            return;
        }
        if (!string.IsNullOrEmpty(mUIData.push_award_indexs))
        {
            // Only the index string is checked for emptiness before the state string is split.
            string[] indexParts = mUIData.push_award_indexs.Split(',');
            string[] stateParts = mUIData.push_award_states.Split(',');
            if (indexParts != null && indexParts.Length > 0)
            {
                List<int> list = new List<int>();
                for (int i = 0; i < indexParts.Length; i++)
                {
                    if (int.TryParse(indexParts[i], out var awardIndex))
                    {
                        list.Add(awardIndex);
                    }
                }
                if (list != null && list.Count > 0)
                {
                    mPushAwardConds = new PushAwardCondition[list.Count];
                    for (int j = 0; j < list.Count; j++)
                    {
                        // State used when no state string is given at that position.
                        int awardState = 2;
                        if (j >= 0 && j < stateParts.Length && !string.IsNullOrEmpty(stateParts[j]))
                        {
                            // A state that fails to parse becomes 0, because `TryParse` zeroes its
                            // out value on failure.
                            int.TryParse(stateParts[j], out awardState);
                        }
                        mPushAwardConds[j] = new PushAwardCondition();
                        mPushAwardConds[j].index = list[j];
                        mPushAwardConds[j].state = awardState;
                    }
                }
            }
        }
    }

    protected virtual void InitRandomWelfare()
    {
    }

    public string GetName()
    {
        if (mUIData != null)
        {
            return UEUITools.GetTextByPlatfrom(mUIData.name);
        }
        return string.Empty;
    }

    public string GetTitle1()
    {
        if (mUIData != null)
        {
            return UEUITools.GetTextByPlatfrom(mUIData.title1);
        }
        return string.Empty;
    }

    public string GetTitle2()
    {
        if (mUIData != null)
        {
            return UEUITools.GetTextByPlatfrom(mUIData.title2);
        }
        return string.Empty;
    }

    public string GetIcon()
    {
        if (mUIData != null)
        {
            return UEUITools.GetTextByPlatfrom(mUIData.icon);
        }
        return string.Empty;
    }

    public string GetIcon2()
    {
        if (mUIData != null)
        {
            return UEUITools.GetTextByPlatfrom(mUIData.icon2);
        }
        return string.Empty;
    }

    public string GetDesc1()
    {
        if (mUIData != null)
        {
            return UEUITools.GetTextByPlatfrom(mUIData.desc1);
        }
        return string.Empty;
    }

    public string GetDesc2()
    {
        if (mUIData != null)
        {
            return GetDescWithTime(mUIData.desc2);
        }
        return string.Empty;
    }

    public string GetDesc3()
    {
        if (mUIData != null)
        {
            return GetDescWithTime(mUIData.desc3);
        }
        return string.Empty;
    }

    public string GetDesc4()
    {
        if (mUIData != null)
        {
            return GetDescWithTime(mUIData.desc4);
        }
        return string.Empty;
    }

    public string GetDesc5()
    {
        if (mUIData != null)
        {
            return GetDescWithTime(mUIData.desc5);
        }
        return string.Empty;
    }

    public virtual string GetThresholdString()
    {
        return string.Empty;
    }

    /// <summary>
    /// Fills `{0}` with the remaining-time text. The raw platform text comes back when there is no
    /// placeholder or no remaining-time text. A format error, such as a `{1}` in the text, is
    /// logged and the unformatted text is returned.
    /// </summary>
    protected string GetDescWithTime(string desc)
    {
        desc = UEUITools.GetTextByPlatfrom(desc);
        try
        {
            if (desc.Contains("{0}"))
            {
                string leftTimeDesc = GetLeftTimeDesc();
                if (!string.IsNullOrEmpty(leftTimeDesc))
                {
                    return string.Format(desc, leftTimeDesc);
                }
            }
        }
        catch (Exception ex)
        {
            UELogMan.LogError("GetDesc Error : desc == " + desc + "\n" + ex.ToString());
        }
        return desc;
    }

    /// <summary>
    /// The pop background is used only when the activity pops at login and the caller asks for the
    /// pop variant.
    /// </summary>
    public string GetBgIcon(bool isPop)
    {
        if (mUIData != null)
        {
            if (mUIData.pop_if_login_role && isPop)
            {
                return UEUITools.GetTextByPlatfrom(mUIData.pop_bg);
            }
            return UEUITools.GetTextByPlatfrom(mUIData.bg);
        }
        return string.Empty;
    }

    public int GetLinkID()
    {
        if (mUIData != null)
        {
            return mUIData.link_id;
        }
        return -1;
    }

    public int GetWelfareID()
    {
        if (mUIData != null)
        {
            return mUIData.id;
        }
        return -1;
    }

    public virtual int GetID()
    {
        if (mUIData != null)
        {
            return mUIData.active_id;
        }
        return -1;
    }

    public virtual int GetPreActiveId()
    {
        return 0;
    }

    public virtual int GetFirstUngetedAwardIndex()
    {
        return -1;
    }

    public virtual int GetDefaultShowAwardIndex()
    {
        return GetFirstUngetedAwardIndex();
    }

    public virtual int[] GetUngetedAwardsIndex()
    {
        return new List<int>().ToArray();
    }

    public virtual bool HasUngetedAward()
    {
        return GetFirstUngetedAwardIndex() >= 0;
    }

    public string GetRefAwardPanelName()
    {
        if (mUIData != null)
        {
            return mUIData.award_ui_name;
        }
        return string.Empty;
    }

    public string GetRefBuyPanelName()
    {
        if (mUIData != null)
        {
            return mUIData.buy_ui_name;
        }
        return string.Empty;
    }

    public virtual bool IsServerDataFormGS()
    {
        return true;
    }

    /// <summary>
    /// Activities with a dedicated buy panel count as unqualified here, which makes
    /// `GetStateByTime` report NotBuy instead of Doing.
    /// </summary>
    public virtual bool HasQualification()
    {
        if (!HasSpecialBuyDlg())
        {
            return true;
        }
        return false;
    }

    protected bool HasSpecialBuyDlg()
    {
        if (mUIData != null)
        {
            return !string.IsNullOrEmpty(mUIData.buy_ui_name);
        }
        return false;
    }

    public virtual int GetCardLeftDays()
    {
        return -1;
    }

    public virtual UEWelfare.WelfareCardType GetCardType()
    {
        return UEWelfare.WelfareCardType.Invalid;
    }

    /// <summary>
    /// Activity id 6 always hides once all awards are taken; every other id follows the config
    /// flag.
    /// </summary>
    protected bool IsHideIfAllAwardsGeted()
    {
        if (GetID() == 6)
        {
            return true;
        }
        if (mUIData != null)
        {
            return mUIData.hide_if_all_awards_geted;
        }
        return false;
    }

    public bool IsPopIfLogin()
    {
        if (mUIData != null)
        {
            return mUIData.pop_if_login_role;
        }
        return false;
    }

    public virtual ActivityState GetState()
    {
        return ActivityState.Doing;
    }

    /// <summary>
    /// Returns false when any filter fails: the server-type rule, the cluster id being in the
    /// invisible list, or the return-role rule. A missing server manager or host player skips the
    /// filters that need it.
    /// </summary>
    protected bool CheckSpecialLimit(List<int> invisible, ReturnServerShowType severVisible, ReturnRoleShowType roleVisibel)
    {
        UEServerMan serverListMan = UEGlobal.GetServerListMan();
        if (severVisible != ReturnServerShowType.AllServer && serverListMan != null)
        {
            if (severVisible == ReturnServerShowType.NormalServer && serverListMan.IsReturnServer)
            {
                return false;
            }
            if (severVisible == ReturnServerShowType.ReturnServer && !serverListMan.IsReturnServer)
            {
                return false;
            }
        }
        if (invisible != null && serverListMan != null && serverListMan.SelectInfo != null)
        {
            for (int i = 0; i < invisible.Count; i++)
            {
                if (invisible[i] == serverListMan.SelectInfo.ServerClusterId)
                {
                    return false;
                }
            }
        }
        if (roleVisibel != ReturnRoleShowType.AllRole)
        {
            UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
            if (hostPlayer != null)
            {
                if (roleVisibel == ReturnRoleShowType.NormalRole && hostPlayer.is_return_role)
                {
                    return false;
                }
                if (roleVisibel == ReturnRoleShowType.ReturnRole && !hostPlayer.is_return_role)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Classifies server time against the window from `GetTime`. Example: start 10:00, notice 24 h,
    /// delay 2 h, period 48 h. Before 10:00 the day before, or after the end, it is OutofDate;
    /// before 10:00 it is Preview; before 12:00 it is Delay; after that it is Doing or NotBuy.
    /// </summary>
    public ActivityState GetStateByTime()
    {
        DateTime servDateTime = UETimeUtil.GetServDateTime();
        GetTime(out var startTime, out var endTime, out var previewTime, out var delayEndTime);
        if (CommonUtility.CompareDateTime(servDateTime, previewTime) < 0 || CommonUtility.CompareDateTime(servDateTime, endTime) > 0)
        {
            return ActivityState.OutofDate;
        }
        // Preview covers the time between the preview time and the start time.
        if (CommonUtility.CompareDateTime(servDateTime, startTime) < 0)
        {
            return ActivityState.Preview;
        }
        // With zero delay, `delayEndTime` equals the start, so this branch never matches once the
        // start has passed.
        if (CommonUtility.CompareDateTime(servDateTime, delayEndTime) < 0)
        {
            return ActivityState.Delay;
        }
        if (HasQualification())
        {
            return ActivityState.Doing;
        }
        return ActivityState.NotBuy;
    }

    public virtual UEWelfare.BatchAwardState GetAwardStateByIndex(int index)
    {
        return UEWelfare.BatchAwardState.Unfinished;
    }

    /// <summary>
    /// Fills the activity window from the open-time type. Relative types start at a role or server
    /// event and last `GetPeriodTime` hours, with 0 meaning no end. Preview and delay end are then
    /// offset from the start in hours; when the start is MinValue or MaxValue they collapse onto
    /// it.
    /// </summary>
    public virtual void GetTime(out DateTime startTime, out DateTime endTime, out DateTime previewTime, out DateTime delayEndTime)
    {
        startTime = DateTime.MinValue;
        endTime = DateTime.MaxValue;
        previewTime = DateTime.MinValue;
        delayEndTime = DateTime.MinValue;
        switch (GetOpenTimeType())
        {
            case UEWelfare.OpenTimeType.AbsoluteTime:
                startTime = GetBeginTime();
                endTime = GetEndTime();
                break;
            case UEWelfare.OpenTimeType.RelativeToRoleCreate:
            case UEWelfare.OpenTimeType.RelativeToServerOpen:
            case UEWelfare.OpenTimeType.RelativeToServerMerge:
            case UEWelfare.OpenTimeType.RelativeToReturnTIme:
                if (GetOpenTimeType() == UEWelfare.OpenTimeType.RelativeToServerOpen)
                {
                    startTime = UEWelfareUtil.GetServerOpenDateTime();
                }
                else if (GetOpenTimeType() == UEWelfare.OpenTimeType.RelativeToRoleCreate)
                {
                    startTime = UEWelfareUtil.GetRoleCreateDateTime();
                }
                else if (GetOpenTimeType() == UEWelfare.OpenTimeType.RelativeToServerMerge)
                {
                    startTime = UEWelfareUtil.GetServerMerageDateTime();
                }
                else if (GetOpenTimeType() == UEWelfare.OpenTimeType.RelativeToReturnTIme)
                {
                    UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
                    if (hostPlayer != null)
                    {
                        startTime = UETimeUtil.MakeTime(hostPlayer.last_return_time, DateTimeKind.Unspecified);
                    }
                }
                // Example: period 72 with the server opening at noon ends the window three days
                // later at noon.
                if (GetPeriodTime() == 0)
                {
                    endTime = DateTime.MaxValue;
                }
                else
                {
                    endTime = startTime.AddHours(GetPeriodTime());
                }
                break;
            case UEWelfare.OpenTimeType.Unlimited:
                break;
        }
        if (startTime != DateTime.MinValue && startTime != DateTime.MaxValue)
        {
            if (mUIData != null)
            {
                // Preview begins `pre_notice_time` hours before the start.
                previewTime = startTime.AddHours(-mUIData.pre_notice_time);
            }
            else
            {
                previewTime = startTime;
            }
            delayEndTime = startTime.AddHours(GetDelayTime());
        }
        else
        {
            // An unbounded start skips the hour offsets; it also keeps `AddHours` off the extreme
            // values, where it would throw.
            previewTime = startTime;
            delayEndTime = startTime;
        }
    }

    public virtual int GetAwardIndex()
    {
        return 0;
    }

    /// <summary>
    /// The indices are positions in the filtered `GetAwards` list. Out-of-range or null entries are
    /// skipped, and only Item-type award counts are summed.
    /// </summary>
    public int GetItemAwardCount(int[] awardIndexArray)
    {
        int itemCount = 0;
        if (awardIndexArray == null || awardIndexArray.Length == 0)
        {
            return 0;
        }
        List<UEWelfare.BatchAward> awards = GetAwards();
        if (awards != null)
        {
            for (int i = 0; i < awardIndexArray.Length; i++)
            {
                int index = awardIndexArray[i];
                if (index >= 0 && index < awards.Count && awards[index] != null)
                {
                    itemCount += awards[index].GetAwardCountByType(AwardType.Item);
                }
            }
        }
        return itemCount;
    }

    /// <summary>
    /// Each distinct string is parsed once and then served from the cache. The key must be
    /// non-null, because the cache is a dictionary.
    /// </summary>
    protected DateTime GetDateTimeByStr(string timeStr)
    {
        if (!mDataTimeCache.TryGetValue(timeStr, out var value))
        {
            value = CommonUtility.ConverStringToDateTime(timeStr, true);
            mDataTimeCache.Add(timeStr, value);
        }
        return value;
    }

    protected virtual DateTime GetBeginTime()
    {
        return default(DateTime);
    }

    protected virtual DateTime GetEndTime()
    {
        return default(DateTime);
    }

    protected virtual int GetDelayTime()
    {
        return 0;
    }

    protected virtual int GetPeriodTime()
    {
        return 0;
    }

    protected virtual UEWelfare.OpenTimeType GetOpenTimeType()
    {
        return UEWelfare.OpenTimeType.Unlimited;
    }

    public virtual int GetParam1()
    {
        return 0;
    }

    public virtual int GetParam2()
    {
        return 0;
    }

    public virtual int GetParam3()
    {
        return 0;
    }

    public virtual UEWelfare.WelfareCondition GetCondition()
    {
        return UEWelfare.WelfareCondition.COND_NULL;
    }

    /// <summary>
    /// Counts over all of `mAwards`, hidden rows included.
    /// </summary>
    public int GetAwardCountByState(UEWelfare.BatchAwardState batchAwardState)
    {
        int awardCount = 0;
        if (mAwards != null)
        {
            for (int i = 0; i < mAwards.Length; i++)
            {
                if (mAwards[i] != null && mAwards[i].GetState() == batchAwardState)
                {
                    awardCount++;
                }
            }
        }
        return awardCount;
    }

    public int GetAwardCount()
    {
        if (mAwards != null)
        {
            return mAwards.Length;
        }
        return 0;
    }

    /// <summary>
    /// Seconds until the end of the window, against server time; negative once the window has
    /// ended.
    /// </summary>
    public int GetLeftSeconds()
    {
        GetTime(out var _, out var endTime, out var _, out var _);
        return (int)(endTime - UETimeUtil.GetServDateTime()).TotalSeconds;
    }

    /// <summary>
    /// Only the formatting differs between cases; every case uses the same remaining seconds.
    /// </summary>
    public string GetLeftTimeDesc(LeftTimeFormart format = LeftTimeFormart.Default)
    {
        switch (format)
        {
            case LeftTimeFormart.Days:
                return UIUtility.TimeToStringDays(GetLeftSeconds(), colorful: true);
            case LeftTimeFormart.Second:
                return UIUtility.TimeToString(GetLeftSeconds());
            default:
                return UIUtility.TimeToString2(GetLeftSeconds(), true);
        }
    }

    /// <summary>
    /// The string key embeds the condition's integer value. For example, a condition value of 4
    /// reads the key "WELFARE_COND_4_BTN".
    /// </summary>
    public string GetCondBtnText()
    {
        return UEGlobal.GetString("WELFARE_COND_" + (int)GetCondition() + "_BTN");
    }

    public string GetCondLeftDesc()
    {
        return UEGlobal.GetString("WELFARE_COND_" + (int)GetCondition() + "_LEFT_DESC");
    }

    public string GetCondParam2Desc()
    {
        return UEGlobal.GetString("WELFARE_COND_" + (int)GetCondition() + "_PARAM_" + GetParam2());
    }

    /// <summary>
    /// A positive link id runs the configured link with an empty parameter, so `linkParam` is
    /// unused there. Link id -2 buys the item named by `linkParam`. Any other id does nothing.
    /// </summary>
    public void DoLink(string linkParam)
    {
        if (GetLinkID() > 0)
        {
            if (UEGlobal.GetLinkOperateMan() != null)
            {
                UEGlobal.GetLinkOperateMan().LinkOperate(GetLinkID(), string.Empty);
            }
        }
        else if (GetLinkID() == -2)
        {
            // For link id -2, `linkParam` is passed on as the item to buy.
            UEGlobal.BuyItem(linkParam);
        }
    }

    public virtual int GetCurValue()
    {
        return GetCurValueFromLocal();
    }

    protected virtual int GetCurValueFromLocal()
    {
        return 0;
    }

    public virtual int GetPrice()
    {
        return GetParam2();
    }

    public int GetPushPriority()
    {
        if (mUIData != null)
        {
            return mUIData.push_priority;
        }
        return 0;
    }

    /// <summary>
    /// An out-of-date activity is never pushed. Otherwise the activity is pushed when any rule's
    /// award index currently has its required state.
    /// </summary>
    public virtual bool MeetPushCondition()
    {
        if (GetState() == ActivityState.OutofDate)
        {
            return false;
        }
        // With no push rules configured, any activity that is not out of date is pushed.
        if (mPushAwardConds == null || mPushAwardConds.Length <= 0)
        {
            return true;
        }
        // A single rule with index -1 or -2 allows pushing regardless of award states.
        if (mPushAwardConds.Length == 1 && mPushAwardConds[0] != null)
        {
            if (mPushAwardConds[0].index == -2)
            {
                return true;
            }
            if (mPushAwardConds[0].index == -1)
            {
                return true;
            }
        }
        for (int i = 0; i < mPushAwardConds.Length; i++)
        {
            if (mPushAwardConds[i] != null && mPushAwardConds[i].MeetAwardState(GetAwardStateByIndex(mPushAwardConds[i].index)))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Falls back from the name to title 1 to title 2, and returns null when all three are empty.
    /// </summary>
    public string GetPushName()
    {
        if (!string.IsNullOrEmpty(GetName()))
        {
            return GetName();
        }
        if (!string.IsNullOrEmpty(GetTitle1()))
        {
            return GetTitle1();
        }
        if (!string.IsNullOrEmpty(GetTitle2()))
        {
            return GetTitle2();
        }
        return null;
    }

    /// <summary>
    /// Once raised, the mark stays on until `ClearNewMark`. It is raised only for absolute-time
    /// activities whose state at `Init` was OutofDate and whose state has since changed.
    /// </summary>
    public bool CheckNewMark()
    {
        if (GetOpenTimeType() == UEWelfare.OpenTimeType.AbsoluteTime)
        {
            if (!mIsNew)
            {
                // `mLastState` is reassigned only with OutofDate, so an activity that was not out
                // of date at `Init` never gets the mark.
                if (mLastState == ActivityState.OutofDate)
                {
                    ActivityState state = GetState();
                    if (state != ActivityState.OutofDate)
                    {
                        mIsNew = true;
                        return true;
                    }
                    mLastState = state;
                }
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    public bool IsNew()
    {
        return mIsNew;
    }

    public void ClearNewMark()
    {
        mIsNew = false;
    }

    /// <summary>
    /// Mirrors `GetTime`: a relative window with period 0 has no end, so it counts as unlimited.
    /// </summary>
    public bool IsTimeLimit()
    {
        if (GetOpenTimeType() == UEWelfare.OpenTimeType.Unlimited)
        {
            return false;
        }
        if ((GetOpenTimeType() == UEWelfare.OpenTimeType.RelativeToRoleCreate || GetOpenTimeType() == UEWelfare.OpenTimeType.RelativeToServerOpen || GetOpenTimeType() == UEWelfare.OpenTimeType.RelativeToServerMerge || GetOpenTimeType() == UEWelfare.OpenTimeType.RelativeToReturnTIme) && GetPeriodTime() == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// -1 tells `BatchAward.GetNumber` that there is no server count, so the configured count is
    /// used unchanged.
    /// </summary>
    public virtual int GetServerNumber(int index)
    {
        return -1;
    }

    public bool IsBuyBackActivity()
    {
        return GetWelfareType() == UEWelfare.WelfareType.WELFARE_BUYBACK;
    }

    public bool IsOpenServerActivity()
    {
        return GetCondition() == UEWelfare.WelfareCondition.COND_OPEN_SERVER;
    }

    public bool IsMultiWelfare()
    {
        return GetWelfareType() == UEWelfare.WelfareType.WELFARE_MULTI_WELFARE;
    }

    public int GetOpenServerActivityMinPlayerLevel()
    {
        return GetParam1();
    }

    public virtual bool IsOpenServerAwardIndex(int awardIdx)
    {
        return false;
    }

    public UEWelfare.WelfareShowType GetWelfareShowType()
    {
        if (mUIData != null)
        {
            return (UEWelfare.WelfareShowType)mUIData.welfare_show_type;
        }
        return UEWelfare.WelfareShowType.INVALID;
    }

    public virtual UEWelfare.WelfareType GetWelfareType()
    {
        if (mUIData != null)
        {
            return (UEWelfare.WelfareType)mUIData.welfare_type;
        }
        return UEWelfare.WelfareType.INVALID;
    }

    public int GetRankNum()
    {
        if (mUIData != null)
        {
            return mUIData.rank_num;
        }
        return 0;
    }

    /// <summary>
    /// The base version sets the type to Red but returns false, so no red point shows unless a
    /// subclass overrides this.
    /// </summary>
    public virtual bool CanShowRed(ref DlgButton.RedPointType redPointType)
    {
        redPointType = DlgButton.RedPointType.Red;
        return false;
    }

    public virtual bool IsContinueCharge()
    {
        return false;
    }

    public virtual bool HasFinishCurAward()
    {
        return false;
    }
}
