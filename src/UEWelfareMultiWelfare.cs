/*
 * Welfare entry that groups child welfares named by a comma-separated id list in its UI data, and
 * derives its red point, state and time window from them. Init resolves the ids through the
 * welfare manager; until that succeeds the child list stays null and each aggregate method falls
 * back to its own default. Callbacks registered here are forwarded only to children that exist at
 * the time of the call.
 */
using System;
using System.Collections.Generic;

public class UEWelfareMultiWelfare : UEWelfareBase
{
    List<UEWelfareBase> mWelfareLst;
    UEWelfareMan mWelfareMan;
    public UEWelfareMultiWelfare(UIDataWelfare uidata) : base(uidata)
    {
    }

    public override void Init()
    {
        base.Init();
        mWelfareMan = UEGlobal.GetWelfareMan();
        // Without a welfare manager the child list is never built.
        if (mWelfareMan == null)
        {
            return;
        }
        InitWefareLst();
    }

    public override void SetOnInfoChangeCallback(Action onInfoChanged, bool add = true)
    {
        base.SetOnInfoChangeCallback(onInfoChanged, add);
        if (mWelfareLst != null)
        {
            for (int i = 0; i < mWelfareLst.Count; i++)
            {
                mWelfareLst[i].SetOnInfoChangeCallback(onInfoChanged, add);
            }
        }
    }

    void InitWefareLst()
    {
        mWelfareLst = new List<UEWelfareBase>();
        // Pieces that are not integers are skipped, and ids the manager cannot resolve are
        // dropped. For example, "3,x,5" yields at most children 3 and 5.
        string[] subIds = mUIData.child_welfare_ids.Split(new char[]{','});
        if (subIds != null && subIds.Length > 0)
        {
            for (int i = 0; i < subIds.Length; i++)
            {
                int id;
                if (int.TryParse(subIds[i], out id))
                {
                    UEWelfareBase subWelfare = mWelfareMan.GetNormalActivityByUIDataId(id);
                    if (subWelfare != null)
                    {
                        mWelfareLst.Add(subWelfare);
                    }
                }
            }
        }
    }

    public List<UEWelfareBase> GetWelfareLst()
    {
        return mWelfareLst;
    }

    public override UEWelfare.WelfareType GetWelfareType()
    {
        return UEWelfare.WelfareType.WELFARE_MULTI_WELFARE;
    }

    /// <summary>
    /// Starts from Red and raises the result to the highest value reported by any child that shows
    /// a point; each child is seeded with the level reached so far. Returns true if any child shows
    /// one.
    /// </summary>
    public override bool CanShowRed(ref DlgButton.RedPointType redPointType)
    {
        redPointType = DlgButton.RedPointType.Red;
        bool ret = false;
        if (mWelfareLst != null)
        {
            for (int i = 0; i < mWelfareLst.Count; i++)
            {
                if (mWelfareLst[i] == null)
                {
                    continue;
                }
                DlgButton.RedPointType subWelRedType = redPointType;
                if (mWelfareLst[i].CanShowRed(ref subWelRedType))
                {
                    ret = true;
                    if (subWelRedType > redPointType)
                    {
                        redPointType = subWelRedType;
                    }
                }
            }
        }
        return ret;
    }

    public override ActivityState GetState()
    {
        ActivityState state = GetStateByTime();
        // While running, and when set to hide once all awards are taken, the group becomes
        // OutofDate only if every child has as many Geted awards as awards. An empty child list
        // counts as all taken.
        if (state == ActivityState.Doing && IsHideIfAllAwardsGeted() && state != ActivityState.Delay && mWelfareLst != null)
        {
            for (int i = 0; i < mWelfareLst.Count; i++)
            {
                //order not be geted.
                if (mWelfareLst[i].GetAwardCountByState(UEWelfare.BatchAwardState.Geted) < mWelfareLst[i].GetAwards().Count)
                {
                    return state;
                }
            }
            state = ActivityState.OutofDate;
        }
        return state;
    }

    /// <summary>
    /// Merges the child windows into the earliest start and preview and the latest end and delay
    /// end. With no children, the outputs stay at MaxValue or MinValue.
    /// </summary>
    public override void GetTime(out DateTime startTime, out DateTime endTime, out DateTime previewTime, out DateTime delayEndTime)
    {
        startTime = DateTime.MaxValue;
        endTime = DateTime.MinValue;
        previewTime = DateTime.MaxValue;
        delayEndTime = DateTime.MinValue;
        DateTime subStartTime;
        DateTime subEndTime;
        DateTime subPreviewTime;
        DateTime subDelayEndTime;
        if (mWelfareLst != null)
        {
            for (int i = 0; i < mWelfareLst.Count; i++)
            {
                mWelfareLst[i].GetTime(out subStartTime, out subEndTime, out subPreviewTime, out subDelayEndTime);
                if (subStartTime < startTime)
                {
                    startTime = subStartTime;
                }
                if (subEndTime > endTime)
                {
                    endTime = subEndTime;
                }
                if (subPreviewTime < previewTime)
                {
                    previewTime = subPreviewTime;
                }
                if (subDelayEndTime > delayEndTime)
                {
                    delayEndTime = subDelayEndTime;
                }
            }
        }
    }
}
