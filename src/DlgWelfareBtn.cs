/*
 * Drives the row of welfare shortcut buttons. OnInit wires the click handler of each assigned
 * button and records the buttons in left-to-right order. CheckPushWelfare then decides which
 * buttons are visible, which activity the push and extra buttons point at, and where red points
 * appear. Tick reruns that check about every 2000 ms of frame time, and each run ends by repacking
 * the visible buttons into the slots given by XPosition. The activities chosen for the push and
 * extra buttons are cached so their click handlers can read them later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgWelfareBtn : DlgChild
{
    public DlgButton WelfarePushBtn;
    public DlgButton WelfareExtraBtn;
    public DlgButton WelfareSevenDaysBtn;
    public DlgButton WelfareWonderfulBtn;
    public DlgButton LotteryBtn;
    public DlgButton LuckyWheelBtn;
    /// <summary>
    /// Target x coordinates of the layout slots, indexed by a button's rank after SortByShow; it
    /// must have at least as many entries as there are registered buttons, because
    /// SetButtonPosition reads one entry per button.
    /// </summary>
    public float[] XPosition;
    public UILabel WelfareName;
    public UILabel WelfareExtraName;
    /// <summary>
    /// Activity last chosen for WelfarePushBtn by CheckPushWelfare. It is null when nothing is
    /// pushed, and then WelfareFirstChargeBtnOnClick does nothing.
    /// </summary>
    UEWelfareBase mPushWelfare = null;
    /// <summary>
    /// Activity from the welfare manager's negative-priority push, kept only while it owns
    /// WelfareExtraBtn; WelfareExtraBtnOnClick reads it, so it must match the callback
    /// CheckPushWelfare binds to that button.
    /// </summary>
    UEWelfareBase mExtraPushWelfare = null;
    UECounter mSlowTickCounter = null; // CPU optimize

    /// <summary>
    /// Counted in milliseconds, because Tick adds deltaTime * 1000 to mSlowTickCounter, so
    /// CheckPushWelfare runs about every two seconds instead of every frame.
    /// </summary>
    private const int SLOW_TICK_FRAME_INTERNAL = 2000;  // CPU optimize
    /// <summary>
    /// Priorities of the non-activity entries that can take over WelfareExtraBtn. They are compared
    /// with the extra activity's GetPushPriority: the larger number wins and a tie goes to the
    /// activity. NONE means no special entry is available.
    /// </summary>
    private enum SpecialPushPriority
    {
            WHATS_NEW = -30,
            WELFARE_PACKAGE = -20,
            WELFARE_SEVEN_DAY = -10,
            NONE = 0,
    }
    /// <summary>
    /// Pairs a button with its rank in the initial left-to-right order, so SortByShow can keep that
    /// order among buttons with the same visibility.
    /// </summary>
    private class ButtonIndex
    {
        public DlgButton button ;
        public int index ;
    }
    /// <summary>
    /// Buttons in layout order, reordered in place by SetButtonPosition on every check.
    /// </summary>
    List<ButtonIndex> welfareButtonPostions = new List<ButtonIndex>();
    /// <summary>
    /// Original x of each button at OnInit, parallel to the initial order; later only its count is
    /// read, as a bound in SetButtonPosition.
    /// </summary>
    List<float> buttonXpostion = new List<float>();
    //设置最多显示按钮个数
    public int ShowBtnNumWithBuff = 2;

    // DlgChild Impl

    public override void OnInit()
    {
        base.OnInit();
        mSlowTickCounter = new UECounter(); // CPU optimize
        mSlowTickCounter.period = SLOW_TICK_FRAME_INTERNAL; // CPU optimize

        // Only assigned buttons join the layout. The wonderful button also needs an in-date
        // activity; without one it is hidden and left out of the list, so it never takes a slot.
        List<DlgButton> buttons = new List<DlgButton>();
        if (WelfarePushBtn != null)
        {
            WelfarePushBtn.SetOnClickCallback(WelfareFirstChargeBtnOnClick);
            WelfarePushBtn.Show(true);
            buttons.Add(WelfarePushBtn);
        }
        if (WelfareExtraBtn != null)
        {
            WelfareExtraBtn.SetOnClickCallback(WelfareExtraBtnOnClick);
            WelfareExtraBtn.Show(true);
            buttons.Add(WelfareExtraBtn);
        }
        if (WelfareSevenDaysBtn != null)
        {
            WelfareSevenDaysBtn.SetOnClickCallback(WelfareSevenDaysBtnOnClick);
            WelfareSevenDaysBtn.Show(true);
            buttons.Add(WelfareSevenDaysBtn);
        }
        if (WelfareWonderfulBtn != null)
        {
            if (UEGlobal.GetWelfareMan().IsHaveNormalActivitysInDate(UEWelfare.WelfareShowType.WELFARE_WONDERFUL))
            {
                WelfareWonderfulBtn.SetOnClickCallback(WelfareWonderfulBtnOnClick);
                WelfareWonderfulBtn.Show(true);
                buttons.Add(WelfareWonderfulBtn);
            }
            else
            {
                WelfareWonderfulBtn.Show(false);
            }
        }
        if (LotteryBtn != null)
        {
            LotteryBtn.SetOnClickCallback(LotteryBtnOnClick);
            LotteryBtn.Show(true);
            buttons.Add(LotteryBtn);
        }
        if (LuckyWheelBtn != null)
        {
            LuckyWheelBtn.SetOnClickCallback(LuckyWheelBtnOnClick);
            LuckyWheelBtn.Show(true);
            buttons.Add(LuckyWheelBtn);
        }
        // Sorting by current x gives each button an index that matches its place in the scene, and
        // SortByShow keeps that order later.
        buttons.Sort(SortByPosition);
        //改为位置排布，不能问StartPosition排布
        buttonXpostion.Clear();
        welfareButtonPostions.Clear();
        for (int i = 0; i < buttons.Count; ++i)
        {
            ButtonIndex bfi = new ButtonIndex();
            bfi.button = buttons[i];
            bfi.index = i;
            welfareButtonPostions.Add(bfi);
            buttonXpostion.Add(buttons[i].transform.localPosition.x);
        }
        // Runs the check once right away, so visibility and layout are correct before the first
        // slow tick fires.
        CheckPushWelfare();
    }

    /// <summary>
    /// Shown buttons sort before hidden ones, and among buttons in the same state the smaller local
    /// x comes first; a null argument compares as equal.
    /// </summary>
    private int SortByPosition(DlgButton a, DlgButton b)
    {
        if (a == null || b == null)
        {
            return 0;
        }
        if (a.IsShow() && !(b.IsShow()))
        {
            return -1;
        }
        if (b.IsShow() && !(a.IsShow()))
        {
            return 1;
        }
        return (a.transform.localPosition.x < b.transform.localPosition.x ? -1 : 1);
    }

    /// <summary>
    /// Works like SortByPosition, but ties are broken by the stored index rather than the live x,
    /// because SetButtonPosition moves the buttons and their x no longer reflects the original
    /// order.
    /// </summary>
    private int SortByShow(ButtonIndex a, ButtonIndex b)
    {
        if (a.button.IsShow() && !(b.button.IsShow()))
        {
            return -1;
        }
        if (b.button.IsShow() && !(a.button.IsShow()))
        {
            return 1;
        }
        return (a.index < b.index ? -1 : 1);
    }

    private void SetButtonPosition()
    {
        if (welfareButtonPostions != null && buttonXpostion != null)
        {
            // Example: buttons A, B and C have indices 0, 1 and 2, and B is hidden; they sort to
            // A, C, B, so A gets XPosition[0], C gets XPosition[1] and hidden B takes
            // XPosition[2], closing the gap. Only x changes; y and z are kept.
            welfareButtonPostions.Sort(SortByShow);
            for (int i = 0; i < welfareButtonPostions.Count; i++)
            {
                if (buttonXpostion.Count > i)
                {
                    welfareButtonPostions[i].button.transform.localPosition = new Vector3(XPosition[i], welfareButtonPostions[i].button.transform.localPosition.y, welfareButtonPostions[i].button.transform.localPosition.z);
                }
            }
        }
    }

    /// <summary>
    /// Hides every button ranked at ShowBtnNumWithBuff or later, but only while the host player
    /// buff dialog exists and is not empty; with the default of 2, the third and later buttons in
    /// the current layout order are hidden. It never calls Show(true), so these buttons come back
    /// only when CheckPushWelfare shows them.
    /// </summary>
    public void SetButtonShow()
    {
        DlgHostPlayerBuff dlgBuff = UEGlobal.GetUIMan().GetDialog<DlgHostPlayerBuff>();
        if (welfareButtonPostions != null)
        {
            for (int i = 0; i < welfareButtonPostions.Count; i++)
            {
                // hide extra buttons
                if (i >= ShowBtnNumWithBuff && dlgBuff != null && !dlgBuff.isEmpty())
                {
                    welfareButtonPostions[i].button.Show(false) ;
                }
            }
        }
    }
    public override void OnShow()
    {
        base.OnShow();
        // Resetting before playing restarts tween 0 from its beginning each time the panel is
        // shown.
        UEUITools.ResetTween(this, 0, true, false);
        UEUITools.PlayTween(this, 0, true);
    }

    protected override void Tick()
    {
        base.Tick();
        // CPU optimize
        if (mSlowTickCounter != null)
        {
            // Frame time is added in whole milliseconds: at 60 fps each frame adds 16, so 125
            // frames fill the 2000 ms period.
            mSlowTickCounter.IncCounter((uint)( Time.deltaTime * 1000));
            if (mSlowTickCounter.IsFull())
            {
                // The counter is reset before the check, so counting toward the next period starts
                // immediately.
                mSlowTickCounter.Reset(false);
                CheckPushWelfare();
            }
        }
    }

    /// <summary>
    /// Recomputes the visibility, caption, click target and red point of each managed button from
    /// the welfare manager, then repacks the layout; it does nothing when the welfare manager is
    /// missing.
    /// </summary>
    public void CheckPushWelfare()
    {
        UEWelfareMan welfareMan = UEGlobal.GetWelfareMan();
        if (welfareMan != null)
        {
            // Push Welfare
            if (WelfarePushBtn != null && welfareMan != null)
            {
                // The activity is cached so that WelfareFirstChargeBtnOnClick opens the same
                // activity the caption names.
                mPushWelfare = welfareMan.GetCurPushActivity();
                if (mPushWelfare != null)
                {
                    WelfarePushBtn.Show(true);
                    if (WelfareName != null)
                    {
                        WelfareName.text = mPushWelfare.GetPushName();
                    }
                }
                else
                {
                    WelfarePushBtn.Show(false);
                }

                // The red point is refreshed in both branches, with whatever activity was found.
                DlgWelfareCell.HandleWelfareRedPoint(mPushWelfare, WelfarePushBtn);

            }

            // Extra Push Welfare
            if (WelfareExtraBtn != null && welfareMan != null)
            {
                mExtraPushWelfare = welfareMan.GetCurPushActivity_negtive_priority();
                // Without a manager activity, the extra button falls back to the special entry
                // from MaxAvailablePriority, or hides when there is none.
                if (mExtraPushWelfare == null)
                {
                    SpecialPushPriority specialPriority = MaxAvailablePriority();
                    if (specialPriority == SpecialPushPriority.NONE)
                    {
                        WelfareExtraBtn.Show(false);
                    }
                    else
                    {
                        WelfareExtraBtn.Show(true);

                        if (specialPriority == SpecialPushPriority.WELFARE_SEVEN_DAY)
                        {
                            // The callback is rebound on every check because the extra button
                            // switches between several handlers depending on which entry owns it.
                            WelfareExtraBtn.SetOnClickCallback(WelfareSevenDaysBtnOnClick);
                            if (WelfareExtraName != null)
                            {
                                WelfareExtraName.text = UEGlobal.GetString("WELFARE_SEVEN_DAY");
                            }

                            DlgWelfareCell.HandleWelfareRedPoint(mExtraPushWelfare, WelfareExtraBtn);
                        }
                        else if (specialPriority == SpecialPushPriority.WELFARE_PACKAGE)
                        {
                            WelfareExtraBtn.SetOnClickCallback(WelfarePackageBtnOnClick);
                            if (WelfareExtraName != null)
                            {
                                WelfareExtraName.text = UEGlobal.GetString("WELFARE_PACKAGE");
                            }

                        }
                        else if (specialPriority == SpecialPushPriority.WHATS_NEW)
                        {
                            // The district configuration decides which handler opens the
                            // what's-new entry; the caption is the same either way.
                            if (UEDistrictConf.Is3rdPartyWhatsNew())
                            {
                                WelfareExtraBtn.SetOnClickCallback(LineInGameNoticeBtnOnClick);
                            }
                            else
                            {
                                WelfareExtraBtn.SetOnClickCallback(LatestGameOnClick);
                            }
                            if (WelfareExtraName != null)
                            {
                                WelfareExtraName.text = UEGlobal.GetString("WHATS_NEW");
                            }
                        }
                    }
                }
                else if (mExtraPushWelfare != null)
                {
                    WelfareExtraBtn.Show(true);

                    // Both a manager activity and a special entry may be available here, and their
                    // numeric priorities decide which one owns the button.
                    SpecialPushPriority specialPriority = MaxAvailablePriority();

                    // if special priority cannot be taken, then take from welfare manager
                    if (specialPriority == SpecialPushPriority.NONE)
                    {
                        WelfareExtraBtn.SetOnClickCallback(WelfareExtraBtnOnClick);
                        if (WelfareExtraName != null)
                        {
                            WelfareExtraName.text = mExtraPushWelfare.GetPushName();
                        }
                        DlgWelfareCell.HandleWelfareRedPoint(mExtraPushWelfare, WelfareExtraBtn);
                    }
                    else if ((int)specialPriority <= mExtraPushWelfare.GetPushPriority()) // from welfare manager
                    {
                        WelfareExtraBtn.SetOnClickCallback(WelfareExtraBtnOnClick);
                        if (WelfareExtraName != null)
                        {
                            WelfareExtraName.text = mExtraPushWelfare.GetPushName();
                        }
                        DlgWelfareCell.HandleWelfareRedPoint(mExtraPushWelfare, WelfareExtraBtn);
                    }
                    else if ((int)specialPriority > mExtraPushWelfare.GetPushPriority())           // from special
                    {
                        if (specialPriority == SpecialPushPriority.WELFARE_PACKAGE)
                        {
                            WelfareExtraBtn.SetOnClickCallback(WelfarePackageBtnOnClick);
                            if (WelfareExtraName != null)
                            {
                                WelfareExtraName.text = UEGlobal.GetString("WELFARE_PACKAGE");
                            }
                        }
                        else if (specialPriority == SpecialPushPriority.WHATS_NEW)
                        {
                            if (UEDistrictConf.Is3rdPartyWhatsNew())
                            {
                                WelfareExtraBtn.SetOnClickCallback(LineInGameNoticeBtnOnClick);
                            }
                            else
                            {
                                WelfareExtraBtn.SetOnClickCallback(LatestGameOnClick);
                            }
                            if (WelfareExtraName != null)
                            {
                                WelfareExtraName.text = UEGlobal.GetString("WHATS_NEW");
                            }
                        }
                    }
                }
            }

            // Seven Days Activity
            if (WelfareSevenDaysBtn != null && welfareMan != null)
            {
                // Seven days stays visible only while its activity exists and meets its push
                // condition.
                UEWelfareActivity sevenDaysActivity = welfareMan.GetSevenDayActivity();
                if (sevenDaysActivity != null && sevenDaysActivity.MeetPushCondition())
                {
                    WelfareSevenDaysBtn.Show(true);
                }
                else
                {
                    WelfareSevenDaysBtn.Show(false);
                }
            }

            // Lucky Wheel
            if (LuckyWheelBtn != null && welfareMan != null)
            {
                UEWelfareLuckyWheel luckyWheel = welfareMan.GetWelfareByType(
                                UEWelfare.WelfareType.WELFARE_LUCKYWHEEL, -1) as UEWelfareLuckyWheel;

                // The lucky wheel shows until its activity state is OutofDate, and its red point
                // follows CanDivination(false).
                if (luckyWheel != null &&
                    luckyWheel.GetState() != UEWelfareBase.ActivityState.OutofDate)
                {
                    LuckyWheelBtn.Show(true);
                    LuckyWheelBtn.ShowRedPoint(luckyWheel.CanDivination(false), DlgButton.RedPointType.Red);
                }
                else
                {
                    LuckyWheelBtn.Show(false);
                }
            }

            // The lottery button keeps the visibility OnInit gave it; only its red point changes,
            // following whether a free draw is available.
            if (LotteryBtn != null && UEGlobal.GetLottery() != null)
            {
                LotteryBtn.ShowRedPoint(UEGlobal.GetLottery().CanFreeLottery(), DlgButton.RedPointType.Red);
            }

            // Repacks after all the visibility changes above, so the shown buttons fill the
            // leftmost slots.
            SetButtonPosition();
        }
    }

    void LatestGameOnClick()
    {
        // Only the chaos maze guard applies before the what's-new dialog opens.
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        DlgWhatsNewMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgWhatsNewMain>(false);
    }

    void WelfareWonderfulBtnOnClick()
    {
        // The guards run in this order, and the first one that matches shows its error and stops;
        // a player on a central server therefore sees ARENA_FORBID even if the other conditions
        // also hold.
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEGlobal.GetBloodArenaMan().IsInBloodArenaInstance())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("BLOOD_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEGlobal.GetUIMan().OpenDialog<DlgWelfareWonderfulMain>(false);
    }

    void WelfareSevenDaysBtnOnClick()
    {
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEGlobal.GetBloodArenaMan().IsInBloodArenaInstance())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("BLOOD_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEGlobal.GetUIMan().OpenDialog<DlgWelfareSevenDays>(false);
    }
    void WelfareFirstChargeBtnOnClick()
    {
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEGlobal.GetBloodArenaMan().IsInBloodArenaInstance())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("BLOOD_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        // Does nothing when CheckPushWelfare found no push activity.
        if (mPushWelfare != null)
        {
            UEWelfare.WelfareShowType showType = mPushWelfare.GetWelfareShowType();
            DlgChargeMain dlgWelfare = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>(false);
            if (dlgWelfare != null)
            {
                // Recharge-type activities open the recharge tab and all others the general
                // welfare tab; the activity is passed through an as-cast, so a
                // non-UEWelfareActivity arrives as null.
                if (showType == UEWelfare.WelfareShowType.WELFARE_RECHARGE)
                {
                    dlgWelfare.ClickTab(DlgChargeMain.ChargeTab.WELFARE_RECHARE, mPushWelfare as UEWelfareActivity);
                }
                else
                {
                    dlgWelfare.ClickTab(DlgChargeMain.ChargeTab.WELFARE, mPushWelfare as UEWelfareActivity);
                }
                // If the separate welfare dialog is open, it is also pointed at the same activity
                // by ID.
                DlgWelfare dlgWelfareOld = UEGlobal.GetUIMan().GetDialog<DlgWelfare>();
                if (dlgWelfareOld != null)
                {
                    dlgWelfareOld.SelectActivity(mPushWelfare.GetID());
                }
            }

            // For a first-charge activity, an SDK event is reported after the dialog has been
            // opened.
            UEWelfare.WelfareCondition condition = mPushWelfare.GetCondition();
            if (condition == UEWelfare.WelfareCondition.COND_FIRST_CHARGE){
                SDKMan.GetInstance().ReportEvent(20001);
            }else if( condition == UEWelfare.WelfareCondition.COND_LEVEL_BUY){
            }

        }
    }

    void LotteryBtnOnClick()
    {
        // The lottery dialog is opened on its LUCK view.
        DlgLottery dlg = UEGlobal.GetUIMan().OpenDialog<DlgLottery>(false) ;
        if (dlg != null)
        {
            dlg.ShowLotteryType(DlgLottery.SHOW_LOTTERY_TYPE.LUCK) ;
        }
    }

    void LuckyWheelBtnOnClick()
    {
        DlgWelfareLuckyWheel dlg = UEGlobal.GetUIMan().OpenDialog<DlgWelfareLuckyWheel>(false) ;
    }

    void LineInGameNoticeBtnOnClick()
    { }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The lists are dropped on destroy; SetButtonPosition and SetButtonShow check them for
        // null, so later calls change nothing.
        welfareButtonPostions = null;
        buttonXpostion = null;
    }

    void WelfarePackageBtnOnClick()
    {
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        // Works as a toggle: it opens the package dialog when that dialog is missing or hidden,
        // and closes it when it is showing.
        DlgWelfarePackage dlg = UEGlobal.GetUIMan().GetDialog<DlgWelfarePackage>();
        if(dlg== null || !dlg.IsShow())
        {
            UEGlobal.GetUIMan().OpenDialog<DlgWelfarePackage>(false) ;
        }
        else
        {
            UEGlobal.GetUIMan().CloseDialog<DlgWelfarePackage>() ;
        }
    }

    void WelfareExtraBtnOnClick()
    {
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEGlobal.GetBloodArenaMan().IsInBloodArenaInstance())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("BLOOD_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        // Mirrors WelfareFirstChargeBtnOnClick but uses mExtraPushWelfare, so it acts only when
        // CheckPushWelfare left a manager activity on the extra button.
        if (mExtraPushWelfare != null)
        {
            UEWelfare.WelfareShowType showType = mExtraPushWelfare.GetWelfareShowType();
            DlgChargeMain dlgWelfare = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>(false);
            if (dlgWelfare != null)
            {
                if (showType == UEWelfare.WelfareShowType.WELFARE_RECHARGE)
                {
                    dlgWelfare.ClickTab(DlgChargeMain.ChargeTab.WELFARE_RECHARE, mExtraPushWelfare as UEWelfareActivity);
                }
                else
                {
                    dlgWelfare.ClickTab(DlgChargeMain.ChargeTab.WELFARE, mExtraPushWelfare as UEWelfareActivity);
                }
                DlgWelfare dlgWelfareOld = UEGlobal.GetUIMan().GetDialog<DlgWelfare>();
                if (dlgWelfareOld != null)
                {
                    dlgWelfareOld.SelectActivity(mExtraPushWelfare.GetID());
                }
            }

            UEWelfare.WelfareCondition condition = mExtraPushWelfare.GetCondition();
            if (condition == UEWelfare.WelfareCondition.COND_FIRST_CHARGE){
                SDKMan.GetInstance().ReportEvent(20001);
            }else if( condition == UEWelfare.WelfareCondition.COND_LEVEL_BUY){
            }
        }
    }

    SpecialPushPriority MaxAvailablePriority()
    {
        // Packages come first: any package, while not on a central server, gives WELFARE_PACKAGE.
        // Otherwise what's-new is offered when a latest-game object exists and either the district
        // uses the third-party notice or all news display.
        if (UEGlobal.GetWelfareMan() != null)
        {
            UEWelfareBase[] packages = UEGlobal.GetWelfareMan().GetWelfarePackage();
            if (packages != null && packages.Length > 0 && !UEGlobal.IsServerCentral())
            {
                return SpecialPushPriority.WELFARE_PACKAGE;
            }
        }
        if (UEGlobal.GetLatestGame() != null && (UEDistrictConf.Is3rdPartyWhatsNew() || UEGlobal.GetLatestGame().DoesAllNewsDisplay()))
        {
            return SpecialPushPriority.WHATS_NEW;
        }
        return SpecialPushPriority.NONE;
    }
}
