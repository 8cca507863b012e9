/*
 * Lists every lucky-wheel award in a scroll view. OnInit binds the wheel activity and caches its
 * award list, OnShow sizes the view to that list, and each created cell is given its matching
 * award.
 */
using System;
using System.Collections.Generic;

//******************************
// Filename:    DlgWelfareLuckyWheelRewardPreview.cs
// Date:        2015/9/23
// Summary:     幸运转盘奖励预览界面
//******************************
public class DlgWelfareLuckyWheelRewardPreview : DlgWelfareBase
{
    public DlgScrollView AwardView;
    private UEWelfareLuckyWheel mWelfareLuckyWheel;
    // 物品奖励数组
    private List<UEWelfareLuckyWheel.WheelAward> mWheelAwardLst;


    public override void OnInit()
    {
        base.OnInit();
        InitActivity(UEGlobal.GetWelfareMan().GetWelfareByType(UEWelfare.WelfareType.WELFARE_LUCKYWHEEL, -1));

        if (mWelfareLuckyWheel == null)
        {
            return;
        }

        // Left null when no wheel activity was bound.
        mWheelAwardLst = mWelfareLuckyWheel.GetWheelAwards();
    }

    public override void OnShow()
    {
        base.OnShow();
        // Without a bound activity or award list, the view is never initialized and stays empty.
        if (AwardView != null && mWheelAwardLst != null)
        {
            AwardView.Init(mWheelAwardLst.Count, OnCreateAwardCell, null);
            AwardView.UpdateView(-1);
        }
    }

    private void OnCreateAwardCell(DlgGridCell cell, int index)
    {
        DlgWelfareLuckyWheelRewardPreviewCell awardCell = cell as DlgWelfareLuckyWheelRewardPreviewCell;
        if (awardCell != null)
        {
            // The index comes from the view, which was sized to this list's count.
            awardCell.SetInfo(mWheelAwardLst[index]);
        }
    }

    /// <summary>
    /// Binds the wheel only when the welfare is of lucky-wheel type.
    /// </summary>
    protected override void ChangeWelfareType()
    {
        if (mWelfare != null && mWelfare.GetWelfareType() == UEWelfare.WelfareType.WELFARE_LUCKYWHEEL)
        {
            mWelfareLuckyWheel = mWelfare as UEWelfareLuckyWheel;
        }
    }
}
