/*
 * Drives the dialogs for welfare activities: buying an activity with cash, bound cash or items,
 * list cells that switch between an activity's buy and award panels, gift code entry, continuous
 * login grids with a month card bonus, a scratch-to-reveal eraser activity and a level gift list.
 * A DlgWelfareCell, when selected, opens a panel through the static OpenRefPanel and passes its
 * welfare to InitActivity, which the panels then read as mActivity. The static BuyWelfareByCash is
 * shared by the cash buy dialog and its eraser subclass: it checks the balance or item count,
 * optionally asks for confirmation, sends the pay command and then runs a callback.
 * DlgWelfareCell.HandleWelfareRedPoint is static, so any DlgButton can show a welfare red point.
 */
using System;
using System.Text;
using UnityEngine;

// 购买后显示奖励
public class DlgWelfareCashBuy : DlgWelfareBase
{
    public DlgButton BuyBtn;
    public DlgButton PreviewBtn;
    public UILabel CostLabel;
    public UISprite CashIcon;

    /// <summary>
    /// Each button is wired only if it is assigned, so a prefab without a preview button still
    /// works.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();
        if (BuyBtn != null)
            BuyBtn.SetOnClickCallback(BuyBtnOnClick);
        if (PreviewBtn != null)
            PreviewBtn.SetOnClickCallback(PreviewBtnOnClick);
    }

    /// <summary>
    /// This dialog closes before the activity's award panel opens, and that panel then gets the
    /// same activity. Nothing happens while no activity is set.
    /// </summary>
    protected virtual void PreviewBtnOnClick()
    {
        if (mActivity != null)
        {
            Close();
            DlgWelfareBase panel = DlgWelfareCell.OpenRefPanel(mActivity.GetRefAwardPanelName());
            if (panel != null)
                panel.InitActivity(mActivity);
        }
    }

    /// <summary>
    /// The activity's own price is the cost, and OnPayActivityAward is the callback, so subclasses
    /// react once the pay command has been sent.
    /// </summary>
    protected virtual void BuyBtnOnClick()
    {
        if (mActivity != null)
            BuyWelfareByCash(mActivity, mActivity.GetPrice(), OnPayActivityAward);
    }

    /// <summary>
    /// Checks that the player can pay, then sends PayActivityAward, either at once or after OK in a
    /// confirmation box. The callback runs right after the command is sent, not on any reply. A
    /// null activity or missing host treasure returns with nothing sent. A cost type that matches
    /// no branch skips every check and still goes on to pay.
    /// </summary>
    public static void BuyWelfareByCash(UEWelfareActivity activity, int costCash, System.Action onPayActivityAward = null)
    {
        if (activity == null || UEGlobal.GetHostTreasure() == null) return;
        // GetCostType fills itemID through ref, and only the Item branch uses it.
        uint itemID = 0;
        UEWelfareActivity.CostType costType = activity.GetCostType(ref itemID);

        // Default is priced like Cash. The BindCash comparison passed to CheckCash is always
        // false in this branch and always true in the next, so each branch fixes which balance is
        // checked.
        if (costType == UEWelfareActivity.CostType.Cash || costType == UEWelfareActivity.CostType.Default)
        {
            long cash = 0;
            if (!UEGlobal.GetHostTreasure().CheckCash(costCash, ref cash, costType == UEWelfareActivity.CostType.BindCash)) return;
        }
        else if (costType == UEWelfareActivity.CostType.BindCash)
        {
            long cash = 0;
            if (!UEGlobal.GetHostTreasure().CheckCash(costCash, ref cash, costType == UEWelfareActivity.CostType.BindCash)) return;
        }
        else if (costType == UEWelfareActivity.CostType.OnlyBindCash)
        {
            // OnlyBindCash has its own check, CheckBindCash, rather than CheckCash with a flag.
            if (!UEGlobal.GetHostTreasure().CheckBindCash(costCash)) return;
        }
        else if (costType == UEWelfareActivity.CostType.Item)
        {
            // For Item cost, costCash is the number of items needed. With a cost of 3 and 2 in the
            // pack, the notify shows and no command is sent.
            UEHostPackSet packSet = UEGlobal.GetHostPackSet();
            if (packSet.GetItemNum(itemID) < costCash)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("WELFARE_BUY_NO_ITEM"));
                return;
            }
        }

        // 根据开关决定是否弹出提示框
        if (UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_CASHPAY_DOUBLECHECK))
        {
            // Item costs name the item and count in the prompt, and every other type shows the
            // cash amount.
            string content = string.Empty;
            if (costType == UEWelfareActivity.CostType.Item)
            {
                string itemName = UEDataUtil.GetItemName(itemID);
                content = string.Format(UEGlobal.GetString("WELFARE_BUY_ITEM_CONFIRM"), itemName, costCash);
            }
            else
                content = string.Format(UEGlobal.GetString("CASH_PAY_CONFIRM_WELFARE"), costCash);
            // The activity ID and condition travel as info1 and info2 and are cast back in the
            // delegate, so the passed types (uint and WelfareCondition) must match those casts.
            // Any button other than OK sends nothing and skips the callback.
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, content, string.Empty,
                delegate(DlgMsgBox.MB_BUTTON btn, object info1, object info2, object info3)
                {
                    if (btn == DlgMsgBox.MB_BUTTON.OK)
                    {
                        UEC2SCmd.PayActivityAward((uint)info1, (UEWelfare.WelfareCondition)info2);
                        if (onPayActivityAward != null)
                            onPayActivityAward();
                    }
                }, (uint)activity.GetID(), activity.GetCondition());
        }
        else
        {
            // With the double-check switch off, payment is sent without a prompt.
            UEC2SCmd.PayActivityAward((uint)activity.GetID(), activity.GetCondition());
            if (onPayActivityAward != null)
                onPayActivityAward();
        }
    }

    /// <summary>
    /// Empty hook called after a pay command is sent; DlgWelfareEraser overrides it.
    /// </summary>
    protected virtual void OnPayActivityAward()
    {
    }

    /// <summary>
    /// Shows the price and cost icon. An empty icon name falls back to the default diamond sprite.
    /// </summary>
    protected override void OnInitActivity()
    {
        base.OnInitActivity();
        if (mActivity != null)
        {
            if (CostLabel != null)
                CostLabel.text = mActivity.GetPrice().ToString();
            if (CashIcon != null)
            {
                string iconName = mActivity.GetCostIcon();
                if (string.IsNullOrEmpty(iconName))
                    iconName = "common_ico_diamond_gold";
                UEUITools.SetSpriteName(CashIcon, iconName);
            }
        }
    }
}

/// <summary>
/// No members of its own; all behavior comes from DlgWelfareMultiAward.
/// </summary>
public class DlgWelfareCashReclaim : DlgWelfareMultiAward
{
}

/// <summary>
/// Scroll list cell for one welfare entry. It mirrors the entry's texts and icons, its red point,
/// and which of its two panels is open.
/// </summary>
public class DlgWelfareCell : DlgScrollCell
{
    public UILabel Name;
    public UILabel Title1;
    public UILabel Title2;
    public UISprite Icon;
    public UISprite Icon2;

    /// <summary>
    /// Stays null until Init gets a non-null welfare, and OnSelected, CloseAllRefPanel and
    /// OnDestroy check for that.
    /// </summary>
    private UEWelfareBase mWelfare;

    /// <summary>
    /// A null welfare is ignored and leaves the cell's previous state. Otherwise the cell registers
    /// for info changes, fills the labels, and hides each icon whose sprite name is empty.
    /// </summary>
    public void Init(UEWelfareBase welfare)
    {
        if (welfare == null) return;
        mWelfare = welfare;
        mWelfare.SetOnInfoChangeCallback(OnActivityInfoChanged, false);
        if (Name != null)
        {
            Name.text = mWelfare.GetName();
        }
        if (Title1 != null)
        {
            Title1.text = mWelfare.GetTitle1();
        }
        if (Title2 != null)
        {
            Title2.text = mWelfare.GetTitle2();
        }
        if (Icon != null)
        {
            UEUITools.SetSpriteName(Icon, mWelfare.GetIcon());
            Icon.gameObject.SetActive(!string.IsNullOrEmpty(mWelfare.GetIcon()));
        }
        if (Icon2 != null)
        {
            UEUITools.SetSpriteName(Icon2, mWelfare.GetIcon2());
            Icon2.gameObject.SetActive(!string.IsNullOrEmpty(mWelfare.GetIcon2()));
        }
        HandleRedPoint();
    }

    /// <summary>
    /// Refreshes only while the cell is selected and shown, so background changes do not pop panels
    /// open. Reopening lets a change in qualification switch between the buy and award panels.
    /// </summary>
    private void OnActivityInfoChanged()
    {
        if (Selected && IsShowInHierarchy())
        {
            OpenRefPanel();
            HandleRedPoint();
        }
    }

    private void HandleRedPoint()
    {
        HandleWelfareRedPoint(mWelfare, this);
    }

    /// <summary>
    /// Clears the red point when the welfare is null. The type starts as Red, and CanShowRed may
    /// change it through ref.
    /// </summary>
    public static void HandleWelfareRedPoint(UEWelfareBase welfare, DlgButton btn)
    {
        if (welfare == null || btn == null)
        {
            if (btn != null)
                btn.ShowRedPoint(false);
            return;
        }
        DlgButton.RedPointType redpointType = DlgButton.RedPointType.Red;
        bool isShowRedPoint = welfare.CanShowRed(ref redpointType);
        btn.ShowRedPoint(isShowRedPoint, redpointType);
    }

    /// <summary>
    /// On selection, opens the matching panel and, for a new entry, clears its new mark along with
    /// the global new red point for its show type. Other show types only clear the mark.
    /// Deselection closes both panels.
    /// </summary>
    public override void OnSelected(bool isSelected)
    {
        base.OnSelected(isSelected);
        if (mWelfare == null) return;
        if (isSelected)
        {
            OpenRefPanel();
            if (mWelfare.IsNew())
            {
                if (mWelfare.GetWelfareShowType() == UEWelfare.WelfareShowType.WELFARE)
                    UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.Welfare, false);
                else if (mWelfare.GetWelfareShowType() == UEWelfare.WelfareShowType.WELFARE_RECHARGE)
                    UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.WelfareRecharge, false);
                mWelfare.ClearNewMark();
            }
        }
        else
            CloseAllRefPanel();
    }

    /// <summary>
    /// A qualified player sees the award panel, and anyone else sees the buy panel. The other panel
    /// is closed first only when the names differ; when both are one dialog, closing it would shut
    /// the panel about to be reused.
    /// </summary>
    private void OpenRefPanel()
    {
        DlgWelfareBase panel = null;
        if (mWelfare.HasQualification())
        {
            if (mWelfare.GetRefBuyPanelName() != mWelfare.GetRefAwardPanelName())
                UEGlobal.GetUIMan().CloseDialog(mWelfare.GetRefBuyPanelName());
            panel = OpenRefPanel(mWelfare.GetRefAwardPanelName());
        }
        else
        {
            if (mWelfare.GetRefBuyPanelName() != mWelfare.GetRefAwardPanelName())
                UEGlobal.GetUIMan().CloseDialog(mWelfare.GetRefAwardPanelName());
            panel = OpenRefPanel(mWelfare.GetRefBuyPanelName());
        }

        if (panel != null)
            panel.InitActivity(mWelfare);
    }

    /// <summary>
    /// Reuses the dialog if it is already shown and opens it otherwise. Returns null when the name
    /// is empty, the open fails, or the dialog is not a DlgWelfareBase; the first two cases are
    /// logged.
    /// </summary>
    public static DlgWelfareBase OpenRefPanel(string panelName)
    {
        DlgWelfareBase basePanel = null;
        if (!string.IsNullOrEmpty(panelName))
        {
            DlgPanel panel = UEGlobal.GetUIMan().GetDialog(panelName);
            if (panel == null || !panel.IsShow())
                panel = UEGlobal.GetUIMan().OpenDialog(panelName);
            if (panel != null) basePanel = panel as DlgWelfareBase;
            else BelraVex.UELogMan.LogError("panel == null : " + panelName);
        }
        else BelraVex.UELogMan.LogError("OpenRefPanel Error: string.IsNullOrEmpty(panelName)");
        return basePanel;
    }

    /// <summary>
    /// Empty names are skipped, so an activity without one of the panels causes no close call.
    /// </summary>
    private void CloseRefPanel(string panelName)
    {
        if (!string.IsNullOrEmpty(panelName))
            UEGlobal.GetUIMan().CloseDialog(panelName);
    }

    public void CloseAllRefPanel()
    {
        if (mWelfare != null)
        {
            CloseRefPanel(mWelfare.GetRefAwardPanelName());
            CloseRefPanel(mWelfare.GetRefBuyPanelName());
        }
    }

    /// <summary>
    /// Unregisters the change callback so the welfare no longer calls into a destroyed cell.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (mWelfare != null)
            mWelfare.SetOnInfoChangeCallback(null, false);
    }
}

/// <summary>
/// Gift card redemption: the typed code is checked, upper-cased and sent to the server as bytes.
/// </summary>
public class DlgWelfareCode : DlgWelfareBase
{
    public UIInput CodeInput;
    public DlgButton GetPrizeBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (GetPrizeBtn != null)
            GetPrizeBtn.SetOnClickCallback(PrizeBtnOnClick);
    }

    /// <summary>
    /// Every character must pass CommonUtility.IsLetterOrNum, or a notify shows and nothing is
    /// sent. Each one is upper-cased and stored as one byte, so "ab12" is sent as the bytes of
    /// "AB12".
    /// </summary>
    void PrizeBtnOnClick()
    {
        if (CodeInput != null)
        {
            if (string.IsNullOrEmpty(CodeInput.value)) return;
            char[] code = CodeInput.value.ToCharArray();
            byte[] bytes = new byte[code.Length];
            for (int i = 0; i < bytes.Length; ++i)
            {
                if (!CommonUtility.IsLetterOrNum(code[i]))
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("WELFARE_GIFT_CARD_NUM_INVALIDE"));
                    return;
                }
                code[i] = char.ToUpper(code[i]);
                bytes[i] = (byte)code[i];
            }
            UEC2SCmd.UseGiftCard(bytes);
        }
    }

    /// <summary>
    /// Polled every tick so the button is enabled only while the input holds text.
    /// </summary>
    protected override void Tick()
    {
        base.Tick();
        if (GetPrizeBtn != null && CodeInput != null)
            GetPrizeBtn.SetEnable(!string.IsNullOrEmpty(CodeInput.value));
    }
}

/// <summary>
/// Shows one grid cell per award of the activity, filled once the activity is set.
/// </summary>
public class DlgWelfareContiLogin : DlgWelfareSingleOper
{
    public DlgSimpleGridView LoginView;

    protected override void OnInitActivity()
    {
        base.OnInitActivity();
        if (LoginView != null)
            LoginView.Init(OnInitLoginCell);
    }

    /// <summary>
    /// Indexes outside the award list are ignored, and cells of another type are left untouched.
    /// </summary>
    void OnInitLoginCell(DlgGridCell cell, int index)
    {
        DlgWelfareBatchAwardCellSingle awardCell = cell as DlgWelfareBatchAwardCellSingle;
        if (awardCell != null && index >= 0 && index < mActivity.GetAwards().Count)
            awardCell.Init(mActivity.GetAwards()[index], null);
    }
}

public class DlgWelfareContiLoginCell : DlgWelfareBatchAwardCellSingle
{
    public UILabel ratioLabel;  //月卡额外奖励比例

    /// <summary>
    /// With no special month card the ratio label is disabled. Otherwise it shows "x" and the
    /// card's extra award ratio, so a ratio of 2 reads "x2".
    /// </summary>
    protected override void OnInitAward()
    {
        base.OnInitAward();
        if (ratioLabel != null && UEGlobal.GetWelfareMan() != null)
        {
            UEWelfare.WelfareCardType cardType = UEGlobal.GetWelfareMan().GetSpecialMonthCardOwned();
            if (cardType == UEWelfare.WelfareCardType.Invalid)
            {
                ratioLabel.enabled = false;
                return;
            }
            ratioLabel.text = "x" + UEGlobal.GetWelfareMan().getExtraAwardRatio(cardType);
        }
    }
}

/// <summary>
/// Continuous login dialog tied to month cards: it picks buttons, card icon and bonus texts by the
/// owned card type, counts down to the end of the day, and sends both buttons to the charge dialog.
/// </summary>
public class DlgWelfareContiLogin_NA : DlgWelfareBase
{
    public DlgSimpleGridView LoginView;
    public UILabel LeftTimeLabel;
    public GameObject[] Btnstate;
    public UISprite silverCardIcon;
    public UISprite goldenCardIcon;
    public UISprite diamondCardIcon;
    public UILabel silverDescLabel;
    public UILabel goldDescLabel;
    public UILabel diamondDescLabel;
    public GameObject AwardAccepted;
    public UILabel TimeLeftLabel;
    public DlgButton BtnBuy;
    public DlgButton BtnUpGrade;

    /// <summary>
    /// Buttons, icons and labels are set first. AwardAccepted shows only when no award is left
    /// unclaimed. If the activity or AwardAccepted is missing, the method returns before the login
    /// grid is initialized.
    /// </summary>
    protected override void OnInitActivity()
    {
        base.OnInitActivity();
        ProcessBtnState();
        ProcessCardIcon();
        ProcessDescLabel();
        if (mActivity == null || AwardAccepted == null)
            return;
        if (mActivity.HasUngetedAward())
        {
            AwardAccepted.SetActive(false);
        }
        else
        {
            AwardAccepted.SetActive(true);
        }
        if (LoginView != null)
            LoginView.Init(OnInitLoginCell);
    }

    public override void OnInit()
    {
        base.OnInit();
        if (BtnBuy != null)
            BtnBuy.SetOnClickCallback(BtnGoToChargeDlg);
        if (BtnUpGrade != null)
            BtnUpGrade.SetOnClickCallback(BtnGoToChargeDlg);
    }

    protected override void Tick()
    {
        base.Tick();
        TickLeftTime();
    }

    /// <summary>
    /// Fills month-card-aware login cells; indexes outside the award list are skipped.
    /// </summary>
    void OnInitLoginCell(DlgGridCell cell, int index)
    {
        DlgWelfareContiLoginCell awardCell = cell as DlgWelfareContiLoginCell;
        if (awardCell != null && index >= 0 && index < mActivity.GetAwards().Count)
            awardCell.Init(mActivity.GetAwards()[index], null);
    }

    /// <summary>
    /// Maps the owned card to a button state index: none gives 0, silver or gold gives 1, diamond
    /// gives 2. Any other type leaves the states as they are.
    /// </summary>
    private void ProcessBtnState()
    {
        if (UEGlobal.GetWelfareMan() != null)
        {
            UEWelfare.WelfareCardType cardType = UEGlobal.GetWelfareMan().GetSpecialMonthCardOwned();
            if (cardType == UEWelfare.WelfareCardType.Invalid)
            {
                ShowBtnState(0);
            }
            else if (cardType == UEWelfare.WelfareCardType.SilverMonthCard || cardType == UEWelfare.WelfareCardType.GoldMonthCard)
            {
                ShowBtnState(1);
            }
            else if (cardType == UEWelfare.WelfareCardType.DiamondMonthCard)
            {
                ShowBtnState(2);
            }
        }
    }
    /// <summary>
    /// Hides every state object, then activates the one at the index. An index outside the array
    /// leaves all of them hidden.
    /// </summary>
    void ShowBtnState(int state)
    {
        for (int i = 0; i < Btnstate.Length; i++)
        {
            Btnstate[i].SetActive(false);
        }
        for (int i = 0; i < Btnstate.Length; i++)
        {
            if (i == state)
            {
                Btnstate[i].SetActive(true);
                return;
            }
        }
    }

    /// <summary>
    /// Needs all three icons. It disables them all, then enables only the one for the owned card,
    /// so no card shows none.
    /// </summary>
    private void ProcessCardIcon()
    {
        if (silverCardIcon == null || goldenCardIcon == null || diamondCardIcon == null)
            return;
        silverCardIcon.enabled = false;
        goldenCardIcon.enabled = false;
        diamondCardIcon.enabled = false;
        if (UEGlobal.GetWelfareMan() != null)
        {
            UEWelfare.WelfareCardType cardType = UEGlobal.GetWelfareMan().GetSpecialMonthCardOwned();
            if (cardType == UEWelfare.WelfareCardType.Invalid)
                return;
            if (cardType == UEWelfare.WelfareCardType.SilverMonthCard)
            {
                silverCardIcon.enabled = true;
                return;
            }
            if (cardType == UEWelfare.WelfareCardType.GoldMonthCard)
            {
                goldenCardIcon.enabled = true;
                return;
            }
            if (cardType == UEWelfare.WelfareCardType.DiamondMonthCard)
            {
                diamondCardIcon.enabled = true;
                return;
            }
        }
    }
    /// <summary>
    /// All three labels use the same format string, each with its own card's extra award ratio,
    /// whatever card is owned.
    /// </summary>
    private void ProcessDescLabel()
    {
        if (silverDescLabel == null || goldDescLabel == null || diamondDescLabel == null || UEGlobal.GetWelfareMan() == null)
            return;
        silverDescLabel.text = string.Format(UEGlobal.GetString("WELFARE_ACCEPT_AWARD_RATIO"), UEGlobal.GetWelfareMan().getExtraAwardRatio(UEWelfare.WelfareCardType.SilverMonthCard));
        goldDescLabel.text = string.Format(UEGlobal.GetString("WELFARE_ACCEPT_AWARD_RATIO"), UEGlobal.GetWelfareMan().getExtraAwardRatio(UEWelfare.WelfareCardType.GoldMonthCard));
        diamondDescLabel.text = string.Format(UEGlobal.GetString("WELFARE_ACCEPT_AWARD_RATIO"), UEGlobal.GetWelfareMan().getExtraAwardRatio(UEWelfare.WelfareCardType.DiamondMonthCard));
    }

    /// <summary>
    /// Counts down to the end of the current day. With a 86400-second day and 86000 seconds passed,
    /// 400 is shown through TimeToString. Zero or less clears the label.
    /// </summary>
    private void TickLeftTime()
    {
        if (TimeLeftLabel != null && mActivity != null)
        {
            int timeLeft = -1;
            timeLeft = UETimeUtil.GetOneDayTotalSeconds() - UETimeUtil.GetTodayPassSeconds();
            if (timeLeft > 0)
                TimeLeftLabel.text = UIUtility.TimeToString(timeLeft);
            else
                TimeLeftLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// Buy and upgrade both open the charge dialog on its CHARGE tab.
    /// </summary>
    private void BtnGoToChargeDlg()
    {
        DlgChargeMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>();
        if (dlg != null)
            dlg.ClickTab(DlgChargeMain.ChargeTab.CHARGE);
    }
}

// 点击某处获得黑色区域消除的奖励的活动
public class DlgWelfareEraser : DlgWelfareCashBuy
{
    public UILabel LeftTimes;
    public DlgWelfareBatchAwardCell CurVipBatchAwardCell;
    public DlgTextureEraser dlgEraser;
    public GameObject[] FinishObjs;
    public GameObject[] UnfinishObjs;
    public GameObject ShowAwardObj;
    public GameObject AfterBuyObj;
    public GameObject BuyTipObj;
    public UILabel BuyLabel;
    /// <summary>
    /// Tween IDs given to UEUITools.PlayTween when scratching finishes, after a purchase, and when
    /// no buys are left.
    /// </summary>
    public int PlayTweenIDOnFinish = 1;
    public int PlayTweenIDOnBuy = 2;
    public int PlayTweenIDOnNoTimeLeft = 3;
    /// <summary>
    /// Seconds before the prize is claimed after scratching; zero or less claims at once.
    /// </summary>
    public float GetPrizeDelayTimeOnFinish = 0;
    public Transform EffectNodeOnFinish;
    public string EffectPathOnFinish;

    /// <summary>
    /// First unclaimed award, or null when every award is claimed. GetPrize claims nothing without
    /// it.
    /// </summary>
    private UEWelfare.BatchAward mCurAward;

    /// <summary>
    /// The award cell stays hidden until the eraser reports ThresholdOut, and the buy label starts
    /// with the first-buy text.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();
        if (CurVipBatchAwardCell != null)
            CurVipBatchAwardCell.Show(false);
        if (dlgEraser != null)
            dlgEraser.Init(EraserEventCallback);
        ShowBuyAgain(false);
    }

    /// <summary>
    /// ThresholdOut reveals the award cell, ClearFinish claims and celebrates, and ClearBegin hides
    /// the after-buy group.
    /// </summary>
    private void EraserEventCallback(DlgTextureEraser.EraserEvent eraserEvent)
    {
        if (eraserEvent == DlgTextureEraser.EraserEvent.ThresholdOut)
        {
            if (CurVipBatchAwardCell != null)
                CurVipBatchAwardCell.Show(true);
        }
        else if (eraserEvent == DlgTextureEraser.EraserEvent.ClearFinish)
        {
            HandleClearFinish();
        }
        else if (eraserEvent == DlgTextureEraser.EraserEvent.ClearBegin)
        {
            ShowAfterBuy(false);
        }
    }

    // 区域刮完后
    private void HandleClearFinish()
    {
        // The delayed path calls GetPrize through Invoke by its string name, so renaming that
        // method breaks the delayed claim.
        if (GetPrizeDelayTimeOnFinish <= 0)
            GetPrize();
        else
            Invoke("GetPrize", GetPrizeDelayTimeOnFinish);
        ShowAward(true);
        UEUITools.PlayTween(this, PlayTweenIDOnFinish);
        if (EffectNodeOnFinish != null && !string.IsNullOrEmpty(EffectPathOnFinish))
        {
            UEMonoTools.DestroyAllChildren(EffectNodeOnFinish.gameObject);
            UEGlobal.GetUIMan().AddEffect(EffectPathOnFinish, EffectNodeOnFinish);
        }
        // Once no buys are left, the finish objects show and the no-time-left tween plays.
        if (mActivity.GetRandomBuyLeftTimes() <= 0)
        {
            ShowFinishObjs(true, false);
            UEUITools.PlayTween(this, PlayTweenIDOnNoTimeLeft);
        }
    }

    private void GetPrize()
    {
        if (CurVipBatchAwardCell != null && mCurAward != null)
            CurVipBatchAwardCell.RequestGetPrize();
    }

    /// <summary>
    /// Picks one of three eraser states. With a pending award, the eraser is enabled and reset.
    /// With no award and no finished scratch, the eraser is disabled and the buy tip shows. With no
    /// award but a finished scratch, the revealed award stays and the button reads buy again.
    /// </summary>
    protected override void OnInitActivity()
    {
        base.OnInitActivity();
        if (mActivity != null)
        {
            if (LeftTimes != null)
                LeftTimes.text = string.Format(UEGlobal.GetString("WELFARE_RANDOM_LEFT_NUMBER"), mActivity.GetRandomBuyLeftTimes());
            if (CostLabel != null)
                CostLabel.text = mActivity.GetPrice().ToString();
            mCurAward = mActivity.GetFirstUngetedAward();
            if (CurVipBatchAwardCell != null && mCurAward != null)
            {
                CurVipBatchAwardCell.Init();
                CurVipBatchAwardCell.Index = mActivity.GetFirstUngetedAwardIndex();
                CurVipBatchAwardCell.Init(mCurAward, null);
            }

            // 如果已经完成可以消除, 初始化阶段不需要进行再次消除操作
            bool hasFinishClear = dlgEraser.HasInvokeFinishCallback();
            if (mCurAward != null)
            {
                dlgEraser.SetEnable(true);
                dlgEraser.Reset();
                ShowBuyTip(false);
                ShowAward(false);
            }
            else if (!hasFinishClear)
            {
                dlgEraser.SetEnable(false);
                ShowBuyTip(true);
                ShowAward(false);
            }
            else
            {
                ShowBuyTip(false);
                ShowAward(true);
                ShowBuyAgain(true);
            }
                
            // Sets the finished and unfinished groups from the buys left. With none left and no
            // finished scratch, the finish objects show only when no award is pending. With buys
            // left, a pending award shows the after-buy group, and otherwise only the unfinished
            // objects show.
            if (mActivity.GetRandomBuyLeftTimes() <= 0)
            {
                ShowAfterBuy(false);
                if (!hasFinishClear)
                {
                    if (mCurAward != null)
                        ShowFinishObjs(false, false);
                    else 
                        ShowFinishObjs(true, false);
                }
            }
            else if (mCurAward != null)
            {
                ShowFinishObjs(false, false);
                ShowAfterBuy(true);
            }
            else
            {
                ShowFinishObjs(false, true);
                ShowAfterBuy(false);
            }
        }
    }

    private void ShowBuyTip(bool isShow)
    {
        if (BuyTipObj != null)
            BuyTipObj.SetActive(isShow);
    }

    /// <summary>
    /// The UnfinishObjs loop sits inside the FinishObjs null check, so it runs only when FinishObjs
    /// is assigned.
    /// </summary>
    private void ShowFinishObjs(bool isShowFinish, bool isShowUnfinish)
    {
        if (FinishObjs != null)
        {
            for (int i = 0; i < FinishObjs.Length; ++i)
            {
                if (FinishObjs[i] != null)
                    FinishObjs[i].SetActive(isShowFinish);
            }
            for (int i = 0; i < UnfinishObjs.Length; ++i)
            {
                if (UnfinishObjs[i] != null)
                    UnfinishObjs[i].SetActive(isShowUnfinish);
            }
        }
    }

    // override base
    protected override void PreviewBtnOnClick()
    {
        // Opens the eraser preview dialog by type instead of the activity's award panel name.
        if (mActivity != null)
        {
            Close();
            DlgWelfareBase panel = UEGlobal.GetUIMan().OpenDialog<DlgWelfareEraserPreview>();
            if (panel != null)
                panel.InitActivity(mActivity);
        }
    }

    /// <summary>
    /// Once the pay command is sent, the after-buy group appears and its tween plays.
    /// </summary>
    protected override void OnPayActivityAward()
    {
        base.OnPayActivityAward();
        ShowAfterBuy(true);
    }

    private void ShowAward(bool isShow)
    {
        if (ShowAwardObj != null)
            ShowAwardObj.SetActive(isShow);
    }

    /// <summary>
    /// The buy tween plays only on showing, never on hiding.
    /// </summary>
    private void ShowAfterBuy(bool isShow)
    {
        if (AfterBuyObj != null)
            AfterBuyObj.SetActive(isShow);
        if (isShow)
            UEUITools.PlayTween(this, PlayTweenIDOnBuy);
    }

    private void ShowBuyAgain(bool isBuyAgain)
    {
        if (BuyLabel != null)
        {
            if (isBuyAgain)
                BuyLabel.text = UEGlobal.GetString("WELFARE_RANDOM_BUY_AGAIN");
            else
                BuyLabel.text = UEGlobal.GetString("WELFARE_RANDOM_BUY");
        }
    }

    /// <summary>
    /// Runs the base purchase first, then clears the award cell's name. The base gives no result,
    /// so the name is cleared even when the purchase stops early.
    /// </summary>
    protected override void BuyBtnOnClick()
    {
        base.BuyBtnOnClick();
        if (CurVipBatchAwardCell != null)
            CurVipBatchAwardCell.ClearName();
    }
};

public class DlgWelfareEraserPreview : DlgWelfareMultiAward
{

}

public class DlgWelfareFirstCharge : DlgWelfareSingleAward
{
}

/// <summary>
/// Award list where each row can also show the award at the same index of a linked lifetime card
/// activity.
/// </summary>
public class DlgWelfareLevelGift : DlgWelfareMultiAward
{
    private UEWelfareActivity mLifetimeCardActivity;

    /// <summary>
    /// Param1 holds the linked lifetime card activity's ID, and 0 means none. The linked activity's
    /// changes are routed to OnActivityInfoChanged. The scroll view gets one cell per award and
    /// scrolls to the activity's default index.
    /// </summary>
    protected override void OnInitActivity()
    {
        DlgWelfareBaseOnInitActivityProxy();
        if (UEGlobal.GetWelfareMan() == null || mActivity == null || mActivity.GetAwards() == null) return;
        int lifetimeCardActivityID = mActivity.GetParam1();
        if (lifetimeCardActivityID != 0)
        {
            mLifetimeCardActivity = UEGlobal.GetWelfareMan().GetActivityByID(lifetimeCardActivityID) as UEWelfareActivity;
            if (mLifetimeCardActivity != null)
                mLifetimeCardActivity.SetOnInfoChangeCallback(OnActivityInfoChanged, true);
        }
        if (BatchAwardScrollView != null)
        {
            BatchAwardScrollView.Init(mActivity.GetAwards().Count, OnCreateWelfareCell);
            BatchAwardScrollView.UpdateView();
            BatchAwardScrollView.ScrollToCell(mActivity.GetDefaultShowAwardIndex(), false);
        }
    }

    /// <summary>
    /// Pairs the award at this index with the lifetime card award at the same index, so the index
    /// must be valid in both lists.
    /// </summary>
    protected override void OnCreateWelfareCell(DlgGridCell cell, int index)
    {
        DlgWelfareBatchAwardCell celll = cell as DlgWelfareBatchAwardCell;
        if (celll != null)
        {
            UEWelfare.BatchAward awardDaoju = mActivity.GetAwards()[index];
            UEWelfare.BatchAward awardLifetime = null;
            if (mLifetimeCardActivity != null)
                awardLifetime= mLifetimeCardActivity.GetAwards()[index];
            celll.Init(awardDaoju, awardLifetime);
        }
    }

    /// <summary>
    /// Closes the accumulated sign-in popup if one is open when this dialog closes.
    /// </summary>
    public override void OnClose()
    {
        UIManager uiMan = UEGlobal.GetUIMan();
        if (uiMan != null)
        {
            DlgWelfareSignInAccumulatePop pop = uiMan.GetDialog<DlgWelfareSignInAccumulatePop>();
            if (pop != null)
                pop.Close();
        }
    }
}
