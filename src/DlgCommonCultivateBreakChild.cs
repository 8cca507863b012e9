/*
 * Runs the break step of a cultivation entry: shows the item and money cost and the probability
 * bar, and sends break requests on a button click or automatically. ResetCultivateInfo loads the
 * entry and its stage config; RefreshConsumes and RefershBtnShowState redraw the item count and
 * which buy and auto options appear. While auto-break or a pending purchase is active, Tick drives
 * CultivateBreak on a counter. CultivateBreak may buy missing items first, then sends the break
 * and waits for a reply. BreakRe is the reply path; on failure it flies an effect to the current
 * probability and tweens the bar to it.
 */
using System.Text;
using UnityEngine;

public class DlgCommonCultivateBreakChild : DlgChild
{
    public DlgInventoryItem NeedItem;
    public UILabel ItemNumLabel;
    public DlgButton ItemHoverBtn;
    public DlgButton BuyBtn;
    public DlgButton BreakBtn;
    public UILabel NeedMoneyLabel;
    public DlgCheckBox AutoBreakCheck;
    public DlgCheckBox AutoBuyCheckBox;

    public UISlider ProbabilityProgress;
    public UILabel ProbabilityLabel;
    public UEDialog.TweenUISlider Tween;

    public GameObject EffectNodeProgressBar;
    public GameObject EffectNode;
    public string BREAKLOOPEFFECT = "Effect&UI&Prefabs&UI_RenWuJiaoXiao";
    private string mProgressEffectPath = "Effect&UI&Prefabs&UI_JingDuTiao";
    private string mFlayEffectPath = "Effect&UI&Prefabs&UI_JingYanHuoDe";
    private uint mCultivateId;
    private UECultivateInfo mCultivateInfo;
    /// <summary>
    /// Its period is set to 200 in OnInit. Tick feeds it frame time in milliseconds and makes one
    /// attempt whenever IncCounter returns true.
    /// </summary>
    private UECounter mAutoBreakCounter;
    private bool mAutoBreak = false;
    private bool mWaitForBuyItem = false;
    private float mWaitTime = 0f;
    private float mBuyItemTime = 0f;
    /// <summary>
    /// Shared by both waits, the pending purchase and the pending break reply: after 3 s without
    /// progress, auto-break gives up.
    /// </summary>
    private float mBuyItemTimeOut = 3.0f;
    private bool mWaitForBreak = false;
    private float mBreakTime = 0f;
    private COMMON_CULTIVATE_STAGE_CONFIG mStageConfig;

    private GameObject mBreakEffectNodeBegin;
    private GameObject mBreakEffectNodeEnd;
    private GameObject mBreakEffectNodeEndSecond;
    public GameObject UpgradeEffectNode;
    private GameObject mBreakLoopEffectNode;
    private GameObject mUpragdeEffectNode;
    private bool mFireBreak = false;
    private float mFireBreakTime;
    private string JINGYANEFFECT = "Effect&UI&Prefabs&UI_JingYanHuoDe";
    private bool FireEffect = false;
    private float mFlyBegin = 0f;
    private Vector3 mDeltaEffectPos = Vector3.zero;
    private bool mProgressInrc = false;
    private float mBlessDelta = 0f;
    private string BLESSEFFECT = "Effect&UI&Prefabs&UI_JingDuTiao";
    private bool mFireSecond = false;

    public override void OnInit()
    {
        base.OnInit();
        if (ItemHoverBtn != null)
        {
            ItemHoverBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(ItemHoverBtnOnClick));
        }
        if (BuyBtn != null)
        {
            BuyBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(BuyBtnOnClick));
        }
        if (BreakBtn != null)
        {
            BreakBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(BreakBtnOnClick));
        }
        mAutoBreakCounter = new UECounter();
        // Tick feeds the counter milliseconds, so 200 is a time in milliseconds between attempts.
        mAutoBreakCounter.period = 200;
        FireEffect = false;
        if (AutoBreakCheck != null)
        {
            AutoBreakCheck.SetOnCheckCallback(new DlgCheckBox.DelegateCheckBox(AutoCheckOnClick));
            AutoBreakCheck.SetChecked(false, true);
        }
        UIManager UIMan = UEGlobal.GetUIMan();
        // The anchor nodes exist only if this block runs. EffectFly, Tick and OnHide use them, and
        // ProbabilityProgress and UpgradeEffectNode must also be assigned.
        if (UIMan != null && EffectNode != null && JINGYANEFFECT != null)
        {          
            // The begin node starts at EffectNode and is the one that flies; the end and
            // second-end nodes sit under the probability bar and mark flight targets.
            mBreakEffectNodeBegin = UEMonoTools.NewGameObject();
            mBreakEffectNodeBegin.transform.parent = EffectNode.transform;
            mBreakEffectNodeBegin.transform.localPosition = Vector3.zero;
            mBreakEffectNodeBegin.transform.localScale = new Vector3(1, 1, 1);
            mBreakEffectNodeBegin.layer = 16;
            mBreakEffectNodeEnd = UEMonoTools.NewGameObject();
            mBreakEffectNodeEnd.transform.parent = ProbabilityProgress.transform;
            mBreakEffectNodeEnd.transform.localPosition = Vector3.zero;
            mBreakEffectNodeEnd.transform.localScale = new Vector3(1, 1, 1);
            mBreakEffectNodeEnd.layer = 16;

            mBreakEffectNodeEndSecond = UEMonoTools.NewGameObject();
            mBreakEffectNodeEndSecond.transform.parent = ProbabilityProgress.transform;
            mBreakEffectNodeEndSecond.transform.localPosition = Vector3.zero;
            mBreakEffectNodeEndSecond.transform.localScale = new Vector3(1, 1, 1);
            mBreakEffectNodeEndSecond.layer = 16;

            // The flying effect is attached only when CanLoadUIModel allows MOUNT; otherwise the
            // node moves with nothing visible on it.
            if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.MOUNT))
            {
                UIMan.AddEffect(JINGYANEFFECT, mBreakEffectNodeBegin.transform);
            }
            
            mBreakLoopEffectNode = UEMonoTools.NewGameObject();
            mBreakLoopEffectNode.transform.parent = UpgradeEffectNode.transform;
            mBreakLoopEffectNode.transform.localPosition = Vector3.zero;
            mBreakLoopEffectNode.transform.localScale = new Vector3(1, 1, 1);
            mBreakLoopEffectNode.layer = 16;

            // Both start hidden; EffectFly activates the begin node.
            mBreakEffectNodeBegin.SetActive(false);
            mBreakLoopEffectNode.SetActive(false);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        this.RefreshConsumes();
    }

    public void ResetCultivateInfo(UECultivateInfo info)
    {
        FireEffect = false;
        mCultivateInfo = info;
        if (info == null)
        {
            return;
        }
        if (Tween != null)
        {
            // Stops a tween left from a previous entry so it cannot overwrite the bar value
            // RefreshProgress sets.
            Tween.enabled = false;
        }
        // A null stage config leaves the item icon and money text unchanged, and RefreshConsumes
        // then skips the count.
        mStageConfig = mCultivateInfo.GetStageConfig();
        if (mStageConfig != null)
        {
            if (NeedItem != null)
            {
                NeedItem.SetItem(mStageConfig.break_item_id);
            }
            if (NeedMoneyLabel)
            {
                NeedMoneyLabel.text = mStageConfig.break_need_money.ToString();
            }
        }
        this.RefreshConsumes();
        RefreshProgress();
    }

    public void RefreshConsumes()
    {
        if (mCultivateInfo == null)
        {
            return;
        }
        UEHostPackSet HostPack = UEGlobal.GetHostPackSet();
        if (mStageConfig != null && HostPack != null)
        {
            int CultivateNum = (int)HostPack.GetItemNum(mStageConfig.break_item_id);
            if (ItemNumLabel != null)
            {
                // Shown as owned/needed, e.g. 2/5.
                ItemNumLabel.text = CultivateNum + "/" + mStageConfig.break_item_num;
            }
            this.RefershBtnShowState();
        }
    }

    private void RefreshProgress()
    {
        if (mCultivateInfo == null)
        {
            return;
        }
        if (ProbabilityProgress != null)
        {
            // BreakPro is a percentage: 45 gives a bar value of 0.45.
            ProbabilityProgress.value = mCultivateInfo.BreakPro / 100f;
        }
        if (ProbabilityLabel != null)
        {
            ProbabilityLabel.text = string.Format(UEGlobal.GetString("COMMON_CULTIVATE_BREAK_PROBABILITY"), mCultivateInfo.BreakPro);
        }
    }

    private void RefershBtnShowState()
    {
        if (mCultivateInfo == null)
        {
            return;
        }
        UEHostPackSet HostPack = UEGlobal.GetHostPackSet();
        if (mStageConfig == null || HostPack == null)
        {
            return;
        }
        int CultivateNum = (int)HostPack.GetItemNum(mStageConfig.break_item_id);
        if (BuyBtn != null)
        {
            // The buy button shows only when items are short and buying is open for the entry.
            // Owning 2 of 5 with buying open shows it; owning 5 hides it.
            if (CultivateNum < mStageConfig.break_item_num && mCultivateInfo.IsOpenBreakItemBuy())
            {
                BuyBtn.Show(true);
            }
            else
            {
                BuyBtn.Show(false);
            }
        }
        if (AutoBreakCheck != null)
        {
            AutoBreakCheck.Show(mCultivateInfo.IsOpenAutoBreak());
        }
        if (AutoBuyCheckBox != null)
        {
            AutoBuyCheckBox.Show(mCultivateInfo.IsOpenAutoBreakItemBuy());
        }
    }

    private void AutoCheckOnClick(bool check)
    {
        mAutoBreak = check;
    }

    protected override void Tick()
    {
        base.Tick();
        // Truncated to whole milliseconds, so a 16.7 ms frame counts as 16.
        int deltaMillisecs = (int)(Time.deltaTime * 1000.0f);

        // A pending purchase keeps this running even after auto-break is unchecked, so the
        // purchase wait can finish or time out.
        if (this.mAutoBreak || this.mWaitForBuyItem)
        {
            if (this.mAutoBreakCounter != null && this.mAutoBreakCounter.IncCounter((uint)deltaMillisecs) == true)
            {
                this.mAutoBreakCounter.Reset(false);
                // With no entry loaded, auto-break turns itself off instead of attempting a break.
                if (this.mCultivateInfo == null)
                {
                    this.mAutoBreak = false;
                    if (this.AutoBreakCheck != null)
                    {
                        this.AutoBreakCheck.SetChecked(false, false);
                    }
                }
                else
                {
                    this.CultivateBreak();
                }
            }
        }
        // Timing after EffectFly: the bezier flight takes 0.25 s, and from 0.25 s to 0.45 s the
        // node is moved each frame toward the second end over 0.2 s. After 0.45 s it is hidden and
        // put back at EffectNode on every frame while FireEffect stays true.
        if (FireEffect)
        {
            if (Time.realtimeSinceStartup - this.mFlyBegin > 0.25f && Time.realtimeSinceStartup - this.mFlyBegin <= 0.45f)
            {
                mFireSecond = true;
            }
            else if (Time.realtimeSinceStartup - this.mFlyBegin > 0.45f)
            {
                mFireSecond = false;
                if (mBreakEffectNodeBegin != null)
                {
                    mBreakEffectNodeBegin.SetActive(false);
                    mBreakEffectNodeBegin.transform.position = EffectNode.transform.position;
                }
            }
            if (mFireSecond)
            {
                iTween.MoveTo(mBreakEffectNodeBegin, mBreakEffectNodeEndSecond.transform.position, 0.2f);
            }
        }
    }

    private void CultivateBreak()
    {
        if (mCultivateInfo != null)
        {
            // A break was sent and no BreakRe has cleared the flag yet, so nothing is sent. After
            // 3 s of waiting, all waits are cleared and auto-break is unchecked.
            if (mWaitForBreak)
            {
                mWaitTime = Time.realtimeSinceStartup - mBreakTime;

                if (mWaitTime >= mBuyItemTimeOut)
                {
                    this.ResetAutoSign();

                    if (AutoBreakCheck != null)
                    {
                        AutoBreakCheck.SetChecked(false);
                    }
                }

                return;
            }
            UEHostPackSet HostPack = UEGlobal.GetHostPackSet();
            if (HostPack == null)
            {
                return;
            }
            int CultivateNum = (int)HostPack.GetItemNum(mCultivateInfo.GetBreakNeedItemId());
            int NeedItemNum = mCultivateInfo.GetBreakNeedItemNum();
            // After an auto-purchase, this waits until the pack holds enough. Needing 5, each
            // attempt returns while fewer are held, and after 3 s it stops waiting and unchecks
            // auto-break.
            if (mWaitForBuyItem)
            {
                if (CultivateNum < NeedItemNum)
                {
                    mWaitTime = Time.realtimeSinceStartup - mBuyItemTime;
                    if (mWaitTime >= this.mBuyItemTimeOut)
                    {
                        this.mBuyItemTime = 0.0f;
                        this.mWaitForBuyItem = false;

                        if (AutoBreakCheck != null)
                        {
                            AutoBreakCheck.SetChecked(false);
                        }
                    }
                    return;
                }
                else
                {
                    mBuyItemTime = 0.0f;
                    this.mWaitForBuyItem = false;
                }
            }
            UEHostTreasure Treasure = UEGlobal.GetHostTreasure();
            // Order of checks: money first, then missing items, then CheckBreak; only the last
            // branch sends a break.
            if (!Treasure.CheckMoney(mCultivateInfo.GetBreakNeedMoney(), false))
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("COMMON_CULTIVATE_UPGRADE_MONEY_LESS"), DlgTipMan.MessageType.ERROR);
                this.AutoBreakCheck.SetChecked(false);
            }
            else if (UEGlobal.GetHostPackSet() != null && CultivateNum < NeedItemNum)
            {
                // Buys only the shortfall: needing 5, owning 2 and a price of 20 gives BuyNum 3
                // and TotalMoney 60.
                int BuyNum = NeedItemNum - CultivateNum;
                int ItemPrice = UEGlobal.GetItemPrice((int)mCultivateInfo.GetBreakNeedItemId());
                UEItemPriceConf.CostType CostType = UEGlobal.GetItemCostType((int)mCultivateInfo.GetBreakNeedItemId());
                if (ItemPrice > 0 && AutoBuyCheckBox != null && AutoBuyCheckBox.IsChecked())
                {
                    long MoneyDif = 0;
                    int TotalMoney = BuyNum * ItemPrice;
                    // CheckCash is told to use bound cash when the item's cost type is BIND_CASH,
                    // and one free pack slot is also required.
                    if (ItemPrice > 0 && Treasure.CheckCash(TotalMoney, ref MoneyDif, CostType == UEItemPriceConf.CostType.BIND_CASH, true) && UEGlobal.GetHostPackSet().CheckPackRoom(1))
                    {
                        UEC2SCmd.CmdFastShopping(mCultivateInfo.GetBreakNeedItemId(), BuyNum);
                        // The break itself is left to a later attempt, once the bought items are
                        // counted in the pack.
                        this.mWaitForBuyItem = true;
                        mBuyItemTime = Time.realtimeSinceStartup;
                    }
                    else
                    {
                        AutoBreakCheck.SetChecked(false);
                    }
                }
                else
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("COMMON_CULTIVATE_BREAK_ERRO_ITEM"), DlgTipMan.MessageType.ERROR);
                    AutoBreakCheck.SetChecked(false);
                }
            }
            else if (mCultivateInfo.CheckBreak())
            {
                uint Storage = UEGlobal.GetCommonCultivateMan().GetCommonCultivateStorageId(mCultivateInfo.Storage);
                UEC2SCmd.GeneralGrowthOp(UECommonCultivateDef.OpType.BREAK, (int)Storage, (int)mCultivateInfo.CultivateId);
                // Blocks further automatic attempts until BreakRe clears the flag or the 3 s
                // timeout resets it.
                this.mWaitForBreak = true;
                this.mBreakTime = Time.realtimeSinceStartup;
            }
        }
    }

    private void ResetAutoSign()
    {
        this.mWaitForBreak = false;
        this.mBreakTime = 0.0f;
        this.mWaitForBuyItem = false;
        this.mBuyItemTime = 0.0f;
    }

    private void ItemHoverBtnOnClick()
    {
        if (mCultivateInfo == null)
        {
            return;
        }
        if (mStageConfig != null)
        {
            UIUtility.ShowIvtrItemHover(mStageConfig.break_item_id, DlgEquipHover.From.Other);
        }
    }

    private void BuyBtnOnClick()
    {
        if (mCultivateInfo == null)
        {
            return;
        }
        if (mStageConfig != null)
        {
            DlgGeneralItemBuy ItemBuyDlg = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);
            if (ItemBuyDlg != null)
            {
                ItemBuyDlg.InitData(mStageConfig.break_item_id);
            }
        }
    }

    private void BreakBtnOnClick()
    {
        // A manual click sends the request directly and does not set mWaitForBreak, so the
        // auto-break timeout does not track it.
        if (mCultivateInfo != null && mCultivateInfo.CheckBreak())
        {
            uint Storage = UEGlobal.GetCommonCultivateMan().GetCommonCultivateStorageId(mCultivateInfo.Storage);
            UEC2SCmd.GeneralGrowthOp(UECommonCultivateDef.OpType.BREAK, (int)Storage, (int)mCultivateInfo.CultivateId);
        }
    }

    public void BreakRe(bool success)
    {
        // DlgCommonCultivate.BreakRe forwards only failed results for the selected entry here.
        this.mWaitForBreak = false;
        this.RefreshConsumes();

        if (!success && mCultivateInfo != null)
        {
            // The effect and tween head for the entry's current BreakPro. With the bar at 0.30 and
            // BreakPro 45, the bar tweens from 0.30 to 0.45.
            EffectFly(mCultivateInfo.BreakPro);
            if (ProbabilityLabel != null)
            {
                ProbabilityLabel.text = string.Format(UEGlobal.GetString("COMMON_CULTIVATE_BREAK_PROBABILITY"), mCultivateInfo.BreakPro);
            }
            PlaySliderTween(ProbabilityProgress.value,mCultivateInfo.BreakPro/100f);
        }
    }

    #region 播放进度条缓动
    public void PlaySliderTween(float from ,float to)
    {
        if (Tween != null)
        {
            // ResetToBeginning before Play restarts from the new from value, even if an earlier
            // tween was running or had finished.
            Tween.from = from;
            Tween.to = to;
            Tween.ResetToBeginning();
            Tween.Play(true);
        }
    }
    #endregion
    public void EffectFly(short bless)
    {
        UIManager UIMan = UEGlobal.GetUIMan();
        if (UIMan == null)
        {
            return;
        }

        EffectNodeProgressBar.SetActive(false);
        FireEffect = true;
        mBreakEffectNodeBegin.SetActive(true);
        // Maps the bar's 0..1 value onto its width around the bar's position. Value 0.75, width
        // 200 and bar x 10 give x 60.
        mBreakEffectNodeEnd.transform.localPosition = new Vector3((ProbabilityProgress.value - 0.5f) * ProbabilityProgress.foregroundWidget.width + ProbabilityProgress.transform.localPosition.x, ProbabilityProgress.transform.localPosition.y, 0);

        Vector3 begin = mBreakEffectNodeBegin.transform.position;
        Vector3 end = mBreakEffectNodeEnd.transform.position;
        Vector3 delta = end - begin;
        // The first control point lies halfway along x at the start height, the second at the end
        // x halfway up, which bends the path into an arc.
        Vector3 control1 = new Vector3(0.5f * delta.x + begin.x, begin.y, 0);
        Vector3 control2 = new Vector3(end.x, begin.y + 0.5f * delta.y, 0);

        UEUITools.MoveOnRandomBezier(mBreakEffectNodeBegin, begin, end, control1, control2, 0.25f, 0.0f, iTween.EaseType.linear);
        mFlyBegin = Time.realtimeSinceStartup;

        // The second end marks the probability the same way: bless 45, width 200 and bar x 10 give
        // x 0.
        mBreakEffectNodeEndSecond.transform.localPosition = new Vector3((bless / 100f - 0.5f) * ProbabilityProgress.foregroundWidget.width + ProbabilityProgress.transform.localPosition.x, ProbabilityProgress.transform.localPosition.y, 0);
    }


    public override void OnHide()
    {
        base.OnHide();
        // Hides the flying node so it is not left visible after the panel closes.
        mBreakEffectNodeBegin.SetActive(false);
    }
}
