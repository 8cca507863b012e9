/*
 * Displays one cultivate entry's stage status, its item and money cost and its attribute lists,
 * and runs manual or automatic upgrades. ResetCultivateInfo loads the entry and rebuilds every
 * view. CultivateUpgrade is called by the upgrade button and, while auto-upgrade is on or a
 * purchase is pending, by Tick at the counter's period. Each call checks money, can fast-buy
 * missing items, and sends the upgrade request. The mWaitForBuyItem and mWaitForUpgrade flags,
 * with their timestamps, block a new request until the items arrive, CultivateUpgradeRe reports
 * the result, or the timeout passes.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgCommonCultivateUpgradeChild : DlgChild
{
    public GameObject MaxStageTip;
    public GameObject UnMaxStageTip;
    public UILabel MaxStageLabel;
    public UILabel UnMaxStageLabel;

    public GameObject ActiveStageTip;
    public GameObject UnActiveStageTip;
    public UILabel ActiveStageLabel;
    public UILabel UnActiveStageLabel;

    public GameObject CanActiveTip;
    public GameObject CannotActiveTip;

    public GameObject MaxStageNode;

    public GameObject UpgradeNode;
    public DlgInventoryItem NeedItem;
    public UILabel ItemNumLabel;
    public DlgButton ItemHoverBtn;
    public UILabel MoneyLabel;
    public DlgButton BuyBtn;
    public DlgButton UpgradeBtn;

    public DlgGridView AttrView;

    public GameObject PowerNode;
    public UILabel PowerLabel;

    public UILabel DescLabel;

    public DlgTabView AttributeTabView;
    public DlgFitContentScrollView BreakAttributeView;

    public DlgCheckBox AutoUpgradeCheck;
    public DlgCheckBox AutoBuyCheckBox;

    /// <summary>
    /// Entry currently shown; the refresh and upgrade methods return early while it is null.
    /// </summary>
    private UECultivateInfo mCultivateInfo;
    private UEHostPackSet mPackSet;
    private uint mCultivateId;
    private COMMON_CULTIVATE_PACKAGE_CONFIG mCultivatePackageConfig;
    /// <summary>
    /// Base attributes used both to build AttrView cells and to sum fight power.
    /// </summary>
    private List<UECultivateInfo.CultivateAttr> mAttrLst;
    private List<BreakAttribute> mBreakAttributes;
    /// <summary>
    /// State cached by RefreshStageInfo to choose between the max-stage node and the upgrade node.
    /// </summary>
    private UECultivateInfo.CultivateState mCurState;

    /// <summary>
    /// Paces automatic upgrade attempts; Tick feeds it elapsed milliseconds.
    /// </summary>
    private UECounter mAutoUpgradeCounter;
    public int AutoUpgredateTime = 200;

    /// <summary>
    /// Timeout in seconds, compared against Time.realtimeSinceStartup differences; used for both
    /// the purchase wait and the upgrade-response wait.
    /// </summary>
    private float mBuyItemTimeOut = 3f;
    private bool mAutoUpgrade;

    /// <summary>
    /// Set after a fast-shopping command is sent; while set, CultivateUpgrade only polls the bag
    /// until the item count is enough or the timeout passes.
    /// </summary>
    private bool mWaitForBuyItem;
    private float mWaitTime;
    private float mBuyItemTime;

    /// <summary>
    /// Set after the upgrade request is sent; cleared by CultivateUpgradeRe, ResetAutoSign or the
    /// timeout path in CultivateUpgrade.
    /// </summary>
    private bool mWaitForUpgrade;
    private float mUpgradeTime;


    public override void OnInit()
    {
        base.OnInit();

        // Cached pack set used for the item counts in RefreshConsumes and RefershBtnShowState;
        // CultivateUpgrade fetches its own.
        mPackSet = UEGlobal.GetHostPackSet();

        if (BuyBtn != null)
        {
            BuyBtn.SetOnClickCallback(BuyBtnOnClick);
        }

        if (UpgradeBtn != null)
        {
            UpgradeBtn.SetOnClickCallback(UpgradeBtnOnClick);
        }

        if (ItemHoverBtn != null)
        {
            ItemHoverBtn.SetOnClickCallback(ItemHoverOnClick);
        }

        if (AutoUpgradeCheck != null)
        {
            AutoUpgradeCheck.SetOnCheckCallback(AutoCheckOnClick);
            // Auto-upgrade starts unchecked; mAutoUpgrade only becomes true through
            // AutoCheckOnClick.
            AutoUpgradeCheck.SetChecked(false, true);
        }

        mAutoUpgradeCounter = new UECounter();
        mAutoUpgradeCounter.period = 200;
    }

    public override void OnShow()
    {
        base.OnShow();

        // Recounts owned items on every show, so the counts reflect bag changes made while the
        // panel was hidden.
        RefreshConsumes();
    }

    /// <summary>
    /// Wait flags are cleared and auto-upgrade is unchecked before the null test, so passing null
    /// still cancels any pending automatic sequence.
    /// </summary>
    public void ResetCultivateInfo(UECultivateInfo info)
    {
        mCultivateInfo = info;
        ResetAutoSign();
        if (AutoUpgradeCheck != null)
            AutoUpgradeCheck.SetChecked(false, true);

        if (info == null)
            return;


        mCultivateId = info.CultivateId;


        mCultivatePackageConfig = mCultivateInfo.GetPackageConfig();


        // The refresh calls below depend on this order: mBreakAttributes and mAttrLst must be
        // loaded before the tab view and the fight-power sum read them.
        if (mCultivateInfo != null && mCultivatePackageConfig != null)
        {
            mBreakAttributes = mCultivateInfo.GetBreakAttributes();
            mAttrLst = mCultivateInfo.GetCultivateAttr();
            if (mAttrLst != null && AttrView != null)
            {
                // AttrCellCreate indexes mAttrLst, so the grid is sized from that same list.
                AttrView.Init(mAttrLst.Count, AttrCellCreate);
                AttrView.UpdateView();
            }

            var stageConfig = mCultivateInfo.GetStageConfig();

            if (stageConfig != null)
            {
                if (NeedItem != null)
                {

                    NeedItem.SetItem((uint)stageConfig.need_item_id);
                }

                if (MoneyLabel != null)
                {
                    MoneyLabel.text = stageConfig.cultivate_need_money.ToString();
                }
            }

            RefreshStageInfo();
            RefreshConsumes();
            RefreshAttributeTabView();
            RefreshFightPower();
        }
    }

    /// <summary>
    /// Fills grid cell index from mAttrLst; cells of any other type are left as they are.
    /// </summary>
    private void AttrCellCreate(DlgGridCell cell, int index)
    {
        var commonCell = cell as DlgCommonCultivateAttrCell;

        if (commonCell != null)
        {
            commonCell.InitAttr(mAttrLst[index]);
        }
    }

    /// <summary>
    /// Each pair of tips is toggled as opposites from one test. For example, with CultivateStage 10
    /// and max_stage 10 the max tip shows and the not-max tip hides. Both labels of a pair show the
    /// same config value.
    /// </summary>
    private void RefreshStageInfo()
    {
        if (mCultivateInfo != null)
        {
            if (CanActiveTip != null)
            {
                CanActiveTip.SetActive(mCultivateInfo.IsCanActiveCultivate());
            }

            if (CannotActiveTip != null)
            {
                CannotActiveTip.SetActive(!mCultivateInfo.IsCanActiveCultivate());
            }


            mCurState = mCultivateInfo.StateType;

            if (MaxStageTip != null)
            {
                MaxStageTip.SetActive(mCultivateInfo.CultivateStage >= mCultivatePackageConfig.max_stage);
            }

            if (UnMaxStageTip != null)
            {
                UnMaxStageTip.SetActive(mCultivateInfo.CultivateStage < mCultivatePackageConfig.max_stage);
            }

            if (MaxStageLabel != null)
            {
                MaxStageLabel.text = mCultivatePackageConfig.max_stage.ToString();
            }

            if (UnMaxStageLabel != null)
            {
                UnMaxStageLabel.text = mCultivatePackageConfig.max_stage.ToString();
            }

            if (ActiveStageTip != null)
            {
                ActiveStageTip.SetActive(mCultivateInfo.CanActive());
            }

            if (UnActiveStageTip != null)
            {
                UnActiveStageTip.SetActive(!mCultivateInfo.CanActive());
            }

            if (ActiveStageLabel != null)
            {
                ActiveStageLabel.text = mCultivatePackageConfig.active_stage.ToString();
            }

            if (UnActiveStageLabel != null)
            {
                UnActiveStageLabel.text = mCultivatePackageConfig.active_stage.ToString();
            }

            // Only one of these nodes shows, and only in the Max or Upgrade state; in any other
            // state both are hidden.
            if (MaxStageNode != null)
            {
                MaxStageNode.SetActive(mCurState == UECultivateInfo.CultivateState.Max);
            }

            if (UpgradeNode != null)
            {
                UpgradeNode.SetActive(mCurState == UECultivateInfo.CultivateState.Upgrade);
            }
        }
    }

    /// <summary>
    /// Shows the cost as "owned/needed", for example 2 owned of 5 needed gives "2/5", then updates
    /// the button visibility from the same stage config.
    /// </summary>
    private void RefreshConsumes()
    {
        if (mCultivateInfo == null || mCultivatePackageConfig == null)
            return;

        var stageConfig = mCultivateInfo.GetStageConfig();



        if (stageConfig == null)
            return;


        var itemNum = 0;

        if (mPackSet != null)
        {
            itemNum = mPackSet.GetItemNum((int)stageConfig.need_item_id, true);
        }

        if (ItemNumLabel != null)
        {
            ItemNumLabel.text = itemNum + "/" + stageConfig.need_item_num;
        }

        RefershBtnShowState();
    }

    /// <summary>
    /// Shows the two-tab view only when there are break attributes. Tab names come from the keys
    /// COMMON_CULTIVATE_ATTRIBUTE_TAB0 and TAB1. Otherwise the tabs are hidden and only the base
    /// attribute grid shows.
    /// </summary>
    private void RefreshAttributeTabView()
    {
        var show = RefreshBreakAttributeCells();

        if (AttributeTabView != null)
        {
            if (show)
            {
                AttributeTabView.Show();
                var names = new string[2];

                for (var i = 0; i < names.Length; i++)
                {
                    names[i] = UEGlobal.GetString("COMMON_CULTIVATE_ATTRIBUTE_TAB" + i);

                }

                AttributeTabView.Init(names, OnSelectAttributeCell);
                // Keeps the tab the player had selected across refreshes; with no selection (-1)
                // it opens tab 0.
                var index = AttributeTabView.CurSelectlIndex == -1 ? 0 : AttributeTabView.CurSelectlIndex;
                AttributeTabView.UpdateView(index);
            }
            else
            {
                AttributeTabView.Show(false);
                AttrView.Show(true);
            }
        }


    }

    /// <summary>
    /// Refreshes the star views of the existing cells without rebuilding the grid, then recomputes
    /// power.
    /// </summary>
    private void RefreshAttr()
    {
        if (mCultivateInfo == null)
            return;


        if (AttrView != null)
        {
            var cellCount = AttrView.GetCellCount();

            for (var i = 0; i < cellCount; i++)
            {
                var cell = AttrView.GetCell(i) as DlgCommonCultivateAttrCell;

                if (cell != null)
                {
                    cell.RefreshStarView();
                }
            }

        }

        RefreshFightPower();

    }

    /// <summary>
    /// Sums the power of the base attributes and the break attributes. For example, 30 + 20 from
    /// attributes and 50 from breaks shows "+100". A total of zero or less only hides PowerNode and
    /// leaves the label text unchanged.
    /// </summary>
    public void RefreshFightPower()
    {
        if (mAttrLst != null && PowerLabel != null)
        {
            var powerValue = 0;

            for (int i = 0; i < mAttrLst.Count; i++)
            {
                powerValue += mAttrLst[i].GetPower();
            }

            for (int i = 0; i < mBreakAttributes.Count; i++)
            {
                powerValue += mBreakAttributes[i].GetFightPower();
            }

            if (powerValue > 0)
            {
                if (PowerNode != null)
                {
                    PowerNode.SetActive(true);
                }

                PowerLabel.text = "+" + powerValue.ToString();

            }
            else
            {
                if (PowerNode != null)
                {
                    PowerNode.SetActive(false);
                }


            }



        }
    }

    /// <summary>
    /// Rebuilds the break-attribute list from scratch and returns true only when that list exists,
    /// has at least one entry, and the view is assigned.
    /// </summary>
    public bool RefreshBreakAttributeCells()
    {
        if (mBreakAttributes != null && BreakAttributeView != null)
        {
            BreakAttributeView.Clear();
            BreakAttributeView.Init(mBreakAttributes.Count, OnCreateBreakAttributeCell);
            BreakAttributeView.UpdateView();
            return mBreakAttributes.Count != 0;
        }
        return false;
    }

    /// <summary>
    /// Tab 0 shows the base attribute grid and tab 1 shows the break attribute list.
    /// </summary>
    private void OnSelectAttributeCell(DlgGridCell cell, int index)
    {
        if (AttrView != null)
        {
            AttrView.Show(index == 0);
        }

        if (BreakAttributeView != null)
        {
            BreakAttributeView.Show(index == 1);
        }
    }

    public void OnCreateBreakAttributeCell(DlgGridCell cell, int index)
    {
        var breakAttrCell = cell as DlgBreakAttributeCell;

        if (breakAttrCell != null && mBreakAttributes != null)
        {
            breakAttrCell.Init(mBreakAttributes[index]);
        }
    }


    /// <summary>
    /// The buy button shows only when owned items are below the stage need and item buying is
    /// opened for this entry. The two checkboxes are shown or hidden by the entry's own switches.
    /// </summary>
    private void RefershBtnShowState()
    {
        if (mCultivateInfo == null)
            return;

        if (mCultivatePackageConfig == null)
            return;

        var nextStageConfig = mCultivateInfo.GetStageConfig();

        if (nextStageConfig == null)
            return;


        var itemNum = 0;

        if (mPackSet != null)
        {
            itemNum = mPackSet.GetItemNum((int)nextStageConfig.need_item_id, true);
        }

        if (BuyBtn != null)
        {
            if (itemNum < nextStageConfig.need_item_num && mCultivateInfo.IsOpenUpgradeItemBuy())
            {
                BuyBtn.Show(true);
            }
            else
            {
                BuyBtn.Show(false);
            }
        }

        if (AutoUpgradeCheck != null)
        {
            AutoUpgradeCheck.Show(mCultivateInfo.IsOpenAutoUpgrade());
        }
        if (AutoBuyCheckBox != null)
        {
            AutoBuyCheckBox.Show(mCultivateInfo.IsOpenAutoUpgradeItemBuy());
        }

    }

    protected override void Tick()
    {
        base.Tick();

        // Converts seconds to whole milliseconds by truncation; for example 0.0166 s becomes 16.
        var detaTime = (uint)(Time.deltaTime * 1000);

        // Polling also continues while a purchase is pending, not only while auto-upgrade is
        // checked.
        if (mAutoUpgrade || mWaitForBuyItem)
        {
            if (mAutoUpgradeCounter != null && mAutoUpgradeCounter.IncCounter(detaTime))
            {
                // The counter is reset once it fires, so at most one upgrade attempt is made per
                // period.
                mAutoUpgradeCounter.Reset(false);

                if (mCultivateInfo == null)
                {
                    mAutoUpgrade = false;
                    if (AutoUpgradeCheck != null)
                        AutoUpgradeCheck.SetChecked(false, false);

                    return;
                }

                CultivateUpgrade();



            }
        }

    }

    /// <summary>
    /// Hiding stops auto-upgrade but leaves the wait flags as they are.
    /// </summary>
    public override void OnHide()
    {
        base.OnHide();
        mAutoUpgrade = false;
        if (AutoUpgradeCheck != null)
            AutoUpgradeCheck.SetChecked(false, false);

    }

    /// <summary>
    /// Opens the general item-buy dialog for the item the current stage needs.
    /// </summary>
    private void BuyBtnOnClick()
    {
        var gib = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);

        if (gib != null && mCultivateInfo != null)
        {
            var config = mCultivateInfo.GetStageConfig();

            if (config != null)
            {
                gib.InitData((uint)config.need_item_id, -1);
            }
        }
    }

    private void UpgradeBtnOnClick()
    {
        CultivateUpgrade();
    }

    private void ItemHoverOnClick()
    {
        var config = mCultivateInfo.GetStageConfig();

        if (config != null)
        {
            UIUtility.ShowIvtrItemHover((int)config.need_item_id, DlgEquipHover.From.Other);
        }
    }

    /// <summary>
    /// Only sets the flag; Tick makes the actual attempts.
    /// </summary>
    private void AutoCheckOnClick(bool check)
    {
        mAutoUpgrade = check;
    }


    /// <summary>
    /// Used by both the button and Tick. The steps go in order: the pending-upgrade gate, the
    /// pending-purchase gate, then money, items (with optional fast buy), and finally the upgrade
    /// request.
    /// </summary>
    private void CultivateUpgrade()
    {
        if (mCultivateInfo != null)
        {
            // While a request is outstanding, the call only checks the timeout. After
            // mBuyItemTimeOut seconds with no response it clears all wait state and unchecks auto.
            // Either way it returns, so no second request is sent.
            if (mWaitForUpgrade)
            {
                mWaitTime = Time.realtimeSinceStartup - mUpgradeTime;

                if (mWaitTime >= mBuyItemTimeOut)
                {
                    ResetAutoSign();

                    if (AutoUpgradeCheck != null)
                        AutoUpgradeCheck.SetChecked(false, true);
                }

                return;
            }

            var hostPackSet = UEGlobal.GetHostPackSet();

            if (hostPackSet == null)
                return;

            var itemNum = hostPackSet.GetItemNum((int)mCultivateInfo.GetUpgradeNeedItemId(), true);
            var needItemNum = mCultivateInfo.GetUpgradeNeedItemNum();
            // If bought items have not arrived yet, the call waits and gives up after the timeout.
            // Once the count is enough, it clears the wait and goes on to upgrade in the same
            // call.
            if (mWaitForBuyItem)
            {
                if (itemNum < needItemNum)
                {
                    mWaitTime = Time.realtimeSinceStartup - mBuyItemTime;

                    if (mWaitTime >= mBuyItemTimeOut)
                    {
                        mBuyItemTime = 0;
                        mWaitForBuyItem = false;

                        if (AutoUpgradeCheck != null)
                            AutoUpgradeCheck.SetChecked(false, true);
                    }

                    return;
                }
                else
                {
                    mBuyItemTime = 0;
                    mWaitForBuyItem = false;
                }

            }


            var treasure = UEGlobal.GetHostTreasure();



            // Money is checked before items, so lacking money stops auto-upgrade even when items
            // are also missing.
            if (!treasure.CheckMoney(mCultivateInfo.GetUpgradeNeedMoney(), false))
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("COMMON_CULTIVATE_UPGRADE_MONEY_LESS"), DlgTipMan.MessageType.ERROR);
                AutoUpgradeCheck.SetChecked(false, true);
            }

            else if (UEGlobal.GetHostPackSet() != null && itemNum < needItemNum)
            {
                // For example, 5 needed and 2 owned gives lackNum 3; at price 10 the totalCost is
                // 30.
                var lackNum = needItemNum - itemNum;
                var price = UEGlobal.GetItemPrice((int)mCultivateInfo.GetUpgradeNeedItemId());
                var costType = UEGlobal.GetItemCostType((int)mCultivateInfo.GetUpgradeNeedItemId());

                if (price > 0 && AutoBuyCheckBox != null && AutoBuyCheckBox.IsChecked())
                {
                    long cost = 0;
                    var totalCost = lackNum * price;

                    // Buys only when the cash check passes (bind cash when the cost type is
                    // BIND_CASH) and the pack-room check passes. The command is followed by the
                    // purchase wait, which the next Tick polls.
                    if (price > 0 &&
                        treasure.CheckCash(totalCost, ref cost, costType == UEItemPriceConf.CostType.BIND_CASH, true) &&
                        UEGlobal.GetHostPackSet().CheckPackRoom(1, 0, 0, true))
                    {
                        UEC2SCmd.CmdFastShopping(mCultivateInfo.GetUpgradeNeedItemId(), lackNum);

                        mWaitForBuyItem = true;
                        mBuyItemTime = Time.realtimeSinceStartup;
                    }
                    else
                    {
                        AutoUpgradeCheck.SetChecked(false, true);
                    }
                }
                else
                {
                    // Reached when the item has no price or auto-buy is not checked.
                    UEGlobal.ShowNotify(UEGlobal.GetString("COMMON_CULTIVATE_UPGRADE_ERR_ITEM"), DlgTipMan.MessageType.ERROR);
                    AutoUpgradeCheck.SetChecked(false, true);
                }
            }


            else if (mCultivateInfo.CheckUpgrade(true))
            {
                var storageId = UEGlobal.GetCommonCultivateMan().GetCommonCultivateStorageId(mCultivateInfo.Storage);
                UEC2SCmd.GeneralGrowthOp(UECommonCultivateDef.OpType.UPGRADE, (int)storageId, (int)mCultivateInfo.CultivateId);
                mWaitForUpgrade = true;
                mUpgradeTime = Time.realtimeSinceStartup;
                return;
            }

        }
    }

    /// <summary>
    /// Clears only the wait flags and timestamps; mAutoUpgrade and the checkbox are left to
    /// callers.
    /// </summary>
    private void ResetAutoSign()
    {
        mWaitForUpgrade = false;
        mUpgradeTime = 0;
        mWaitForBuyItem = false;
        mBuyItemTime = 0;
    }


    /// <summary>
    /// Upgrade response. The wait flag is cleared before any id check, so a response for another
    /// entry also releases the gate. The grid is rebuilt and the effect played only for the shown
    /// entry, on the open cell at attrIndex. Consumes are refreshed whenever the info is set.
    /// </summary>
    public void CultivateUpgradeRe(uint stroage, uint cultivateId, int attrIndex)
    {
        mWaitForUpgrade = false;
        if (mCultivateInfo == null)
            return;

        if (cultivateId == mCultivateId)
        {

            // Stage visuals are refreshed here only when this upgrade reached Max.
            if (mCultivateInfo.StateType == UECultivateInfo.CultivateState.Max)
            {
                RefreshStageInfo();
            }

            mAttrLst = mCultivateInfo.GetCultivateAttr();
            if (mAttrLst != null && AttrView != null)
            {
                AttrView.Init(mAttrLst.Count, AttrCellCreate);
                AttrView.UpdateView();
            }


            RefreshAttr();

            if (AttrView != null)
            {
                var cellCount = AttrView.GetCellCount();

                for (var i = 0; i < cellCount; i++)
                {
                    var cell = AttrView.GetCell(i) as DlgCommonCultivateAttrCell;


                    if (cell != null && cell.IsOpen && i == attrIndex)
                    {
                        cell.PlayEffect();
                    }
                }

            }

        }
        RefreshConsumes();
    }

}
