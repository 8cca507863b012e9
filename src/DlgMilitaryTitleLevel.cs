/*
 * Shows the military-title ranks in a scrolling list, along with the selected rank's exploit
 * progress and stats, and a nine-slot medal grid that has a property panel and a medal bag beside
 * it. OnInit wires the buttons and calls RefreshAllView, which fills the list and selects a rank.
 * OnSelectScrollCell then fills the rank panels and calls RefreshMedalView to rebuild the grid and
 * property list. Clicks on slots switch between the property panel and the bag, and inlay, unlay
 * and unlock requests go out through UEC2SCmd. The server-result methods redraw only when they
 * match the stored mSelectMilitarySlot and mSelectMedalSlot. Tick rechecks the upgrade red point
 * on a counter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DlgMilitaryTitleLevel : DlgPanel
{
    public DlgScrollView TitleView;

    public List<UETitleInfo> mTitleInfo;

    public UILabel StageDesc;

    public UILabel Level;

    public UIProgressBar Progress;

    public UILabel ProgressLabel;

    public DlgGridView MedalView;

    public DlgScrollView MedalPropView;

    public UILabel MedalPropDesc;

    public GameObject MedalNoPropView;

    public DlgScrollView MedalBagView;

    public DlgContainer ProgressNode;

    public DlgButton UpgradeBtn;

    public DlgContainer UpgradeNode;

    public DlgContainer NormalLevelNode;

    public UILabel UpgradeNodeLevel;

    public UILabel UpgradeNodeStageDesc;

    public UILabel UpgradeLabel;

    public GameObject MaxLevel;

    public UILabel AtkLabel;

    public UILabel DefLabel;

    public UILabel HpLabel;

    public UISprite MilitaryIcon;

    public UISprite tweenSp;

    public TweenPosition TweenPos;

    public DlgButton GetExploitBtn;

    /// <summary>
    /// Tween group played to fly an inlaid medal's icon from the bag to its slot.
    /// </summary>
    public int NormalTweenGroup = 10;

    private UEMilitaryTitleMan mMilitaryTitleMan;

    /// <summary>
    /// Per-rank data indexed by list position; that index is also passed to the manager and the
    /// server as the big level.
    /// </summary>
    private UEMilitaryTitleMan.MilitaryTitleCell[] cellData;

    private bool mIsInalyState;

    private UEHostPlayer player;

    /// <summary>
    /// Bag contents in the same order as the bag grid cells; rebuilt by RefreshMedalBagView.
    /// </summary>
    private List<MedalSelectInfo> medalinfos;

    /// <summary>
    /// Strings shown in MedalPropView: either the rank's medalProp list or the descriptions of the
    /// medal in the selected slot.
    /// </summary>
    private List<string> mMedalPropList;

    /// <summary>
    /// Bag entry whose inlay request is pending; InlayMedalRe animates only when the reply's index
    /// matches this entry's Index.
    /// </summary>
    private MedalSelectInfo mSelectMedalInBag;

    /// <summary>
    /// Index of the selected rank, or -1 before any selection; RefreshAllView falls back to it when
    /// no level is given.
    /// </summary>
    private int mSelectMilitarySlot = -1;

    /// <summary>
    /// Selected medal slot, or -1 for none; with -1 the property panel shows the rank-wide
    /// properties.
    /// </summary>
    private int mSelectMedalSlot = -1;

    /// <summary>
    /// Nine slots laid out three per row; GetCanInlay uses the row width to group slots.
    /// </summary>
    private int mMedalViewCount = 9;

    private int mMedalViewPerLine = 3;

    private UECounter mCounterForRedPoint;

    /// <summary>
    /// Item whose hover is shown by GetExploitBtn; a value of zero makes the button do nothing.
    /// </summary>
    public UInt32 ExploitItemId = 4503u;

    public override void OnInit()
    {
        base.OnInit();

        medalinfos = new List<MedalSelectInfo>();
        // The manager and the player must be set before RefreshAllView and CheckRedPoint, because
        // both return early when either is null.
        mMilitaryTitleMan = UEGlobal.GetMilitaryTitleMan();
        player = UEGlobal.GetHostPlayer();

        if (UpgradeBtn != null)
        {
            UpgradeBtn.SetOnClickCallback(OnClickUpgrade);
        }

        if (GetExploitBtn != null)
        {
            GetExploitBtn.SetOnClickCallback(OnClickGetExploit);
        }

        // Opens the list on the player's current big level.
        RefreshAllView(player.MilitaryTitleBigLevel);

        mCounterForRedPoint = new UECounter();
        mCounterForRedPoint.period = 500;
        mCounterForRedPoint.pause = false;
        // Called once here so the red point is correct before the first 500-period tick.
        CheckRedPoint();
    }

    /// <summary>
    /// With bigLevel 3, row 3 is selected; with the default -1, the previously selected row is
    /// reselected.
    /// </summary>
    public void RefreshAllView(int bigLevel = -1)
    {
        if (mMilitaryTitleMan == null)
        {
            return;
        }

        if (player == null)
        {
            return;
        }

        // Fetched again on every call so slot states and medals are current.
        cellData = mMilitaryTitleMan.GetCellsData();

        int selectIndex = bigLevel >= 0 ? bigLevel : mSelectMilitarySlot;

        if (TitleView != null && cellData != null)
        {
            TitleView.Init(cellData.Length, OnCreateScrollCell, OnSelectScrollCell);

            TitleView.UpdateView();
            TitleView.SelectAndScrollToCell(selectIndex);
        }

        // Always returns the right-hand area to the property panel, hiding the bag.
        MedalPropView.Show(true);
        MedalBagView.Show(false);
    }

    void OnCreateScrollCell(DlgGridCell cell, int index)
    {
        DlgMilitaryTitleLevelCell titleCell = cell as DlgMilitaryTitleLevelCell;

        if (titleCell != null && player != null)
        {
            titleCell.Init(cellData[index]);
            // Ranks above the player's current big level are drawn gray.
            titleCell.SetCellGray((cellData[index].bigLevel > player.MilitaryTitleBigLevel));
        }
    }

    /// <summary>
    /// Compares the player's big level with the row's level. A passed rank shows as completed. The
    /// current rank shows progress, plus the upgrade node when CanUpgrade, or the completed view if
    /// it is the last row at max level. A higher rank is refused without changing the selection.
    /// </summary>
    void OnSelectScrollCell(DlgGridCell cell, int index)
    {
        if (cellData[index] == null || mMilitaryTitleMan == null)
        {
            return;
        }

        if (player == null)
        {
            return;
        }

        if (GetExploitBtn != null)
        {
            // The exploit shortcut is hidden on a row that is at max level.
            GetExploitBtn.Show(!cellData[index].IsMaxLevel());
        }

        if (player.MilitaryTitleBigLevel > cellData[index].bigLevel)
        {
            // Max Level

            if (MaxLevel != null)
            {
                MaxLevel.SetActive(true);
            }
            if (ProgressNode != null)
            {
                ProgressNode.Show(false);
            }
            if (UpgradeNode != null)
            {
                UpgradeNode.Show(false);
            }
            if (NormalLevelNode != null)
            {
                NormalLevelNode.Show(true);
            }
        }
        else if (player.MilitaryTitleBigLevel == cellData[index].bigLevel)
        {
            // To Be Upgrade
            if (index == cellData.Length - 1 && cellData[index].IsMaxLevel())
            {
                // max level
                if (MaxLevel != null)
                {
                    MaxLevel.SetActive(true);
                }
                if (ProgressNode != null)
                {
                    ProgressNode.Show(false);
                }
                if (UpgradeNode != null)
                {
                    UpgradeNode.Show(false);
                }
                if (NormalLevelNode != null)
                {
                    NormalLevelNode.Show(true);
                }
            }
            else
            {
                if (mMilitaryTitleMan.CanUpgrade())
                {
                    if (ProgressNode != null)
                    {
                        ProgressNode.Show(true);
                    }
                    if (UpgradeNode != null)
                    {
                        UpgradeNode.Show(true);
                    }
                    if (NormalLevelNode != null)
                    {
                        NormalLevelNode.Show(false);
                    }
                    if (MaxLevel != null)
                    {
                        MaxLevel.SetActive(false);
                    }
                    if (UpgradeLabel != null)
                    {
                        UpgradeLabel.text = mMilitaryTitleMan.GetUpgradeText();
                    }
                }
                else
                {
                    if (ProgressNode != null)
                    {
                        ProgressNode.Show(true);
                    }
                    if (UpgradeNode != null)
                    {
                        UpgradeNode.Show(false);
                    }
                    if (NormalLevelNode != null)
                    {
                        NormalLevelNode.Show(true);
                    }
                    if (MaxLevel != null)
                    {
                        MaxLevel.SetActive(false);
                    }
                }
            }

            // hostExploit is the host's exploit clamped to this rank's requirement, so the bar
            // cannot pass the requirement.
            int hostExploit = UEGlobal.GetHostExploit() > cellData[index].needMilitaryExploit ? cellData[index].needMilitaryExploit : UEGlobal.GetHostExploit();
            // Progress is measured from the previous level's threshold. With last 100, need 300
            // and host 250, the label reads "150/200" and the bar is 0.75. With host 400, the
            // label uses the unclamped value and reads "300/200", while the bar stays at 1.
            int lastNeedExploit = mMilitaryTitleMan.GetLastLevelNeedExploit(cellData[index].bigLevel);

            if (ProgressLabel != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(UEGlobal.GetHostExploit() - lastNeedExploit);
                sb.Append("/");
                sb.Append(cellData[index].needMilitaryExploit - lastNeedExploit);
                ProgressLabel.text = sb.ToString();
            }
            float value = (float)(hostExploit - lastNeedExploit) / (cellData[index].needMilitaryExploit - lastNeedExploit);
            if (Progress != null)
            {
                Progress.value = value > 1f ? 1f : value;
            }
        }
        else
        {
            // mSelectMilitarySlot is left unchanged, so SelectTitleViewBg moves the highlight back
            // to the rank that was selected before.
            UEGlobal.ShowNotify(UEGlobal.GetString("MILITARY_NOT_UNLOCK_LEVEL"), DlgTipMan.MessageType.ERROR, false);
            SelectTitleViewBg();
            return;
        }

        // Stored only once the rank is accepted; every later medal method reads cellData through
        // this index.
        mSelectMilitarySlot = index;

        if (StageDesc != null)
        {
            StageDesc.text = cellData[index].stageDesc;
        }
        if (UpgradeNodeStageDesc != null)
        {
            UpgradeNodeStageDesc.text = cellData[index].stageDesc;
        }
        if (Level != null)
        {
            Level.text = mMilitaryTitleMan.GetLevelText((int)cellData[index].bigLevel, (int)cellData[index].level);
        }
        if (UpgradeNodeLevel != null)
        {
            UpgradeNodeLevel.text = mMilitaryTitleMan.GetLevelText((int)cellData[index].bigLevel, (int)cellData[index].level);
        }

        if (MilitaryIcon != null)
        {
            UEUITools.SetSpriteName(MilitaryIcon, cellData[mSelectMilitarySlot].icon);
        }

        // Called without the selected index, so these stat labels are not filled from the selected
        // row's cell.
        UEMilitaryTitleMan.MilitaryCellBaseProp currentCellProp = mMilitaryTitleMan.GetNowLevelBaseProp();
        if (currentCellProp != null)
        {
            if (AtkLabel != null)
            {
                AtkLabel.text = currentCellProp.GetATKString();
            }
            if (DefLabel != null)
            {
                DefLabel.text = currentCellProp.GetDefString();
            }
            if (HpLabel != null)
            {
                HpLabel.text = currentCellProp.GetHPString();
            }
        }

        // Rebuilds the medal grid for the newly selected rank and clears any medal-slot selection.
        RefreshMedalView();
    }

    /// <summary>
    /// Re-reads the selected rank's data, rebuilds all mMedalViewCount slot cells, clears the slot
    /// selection, and shows the property panel. It then redraws both highlights. Rank selection,
    /// unlay replies and the end of the inlay tween all call this method.
    /// </summary>
    void RefreshMedalView()
    {
        GetCellData(mSelectMilitarySlot);

        if (MedalView != null)
        {
            MedalView.Init(mMedalViewCount, OnCreateMedalCell, OnSelectMedalCell);
            MedalView.UpdateView();
            MedalView.SetOnLongPressCallback(OnLongPressMedalCell);
        }

        mSelectMedalSlot = -1;

        RefreshMedalPropView();

        MedalPropView.Show(true);
        MedalBagView.Show(false);
        SelectTitleViewBg();
        SelectMedalViewBg();
    }
    /// <summary>
    /// 根据军衔等级 获取军衔信息
    /// </summary>
    void GetCellData(int bigLevel)
    {
        // Replaces the cached entry in place, so every later read of cellData for this rank sees
        // the fresh medals.
        if (bigLevel < cellData.Length)
        {
            cellData[bigLevel] = mMilitaryTitleMan.GetCellData(bigLevel);
        }
    }

    void RefreshMedalPropView()
    {
        if (mMilitaryTitleMan == null || cellData == null || cellData[mSelectMilitarySlot] == null || cellData[mSelectMilitarySlot].medals == null || cellData[mSelectMilitarySlot].medals.Length < mSelectMedalSlot)
        {
            return;
        }

        // With no slot selected, the rank's combined properties are shown; otherwise the
        // properties of the medal in that slot are shown.
        if (mSelectMedalSlot == -1)
        {
            mMedalPropList = cellData[mSelectMilitarySlot].medalProp;
        }
        else
        {
            mMedalPropList = mMilitaryTitleMan.GetMedalInfoPropsDesc(cellData[mSelectMilitarySlot].medals[mSelectMedalSlot].medal);
        }

        string title = string.Empty;
        // An empty selected slot still uses the generic "MEDAL_PROP" title, since there is no
        // medal name to show.
        if (mSelectMedalSlot == -1 || cellData[mSelectMilitarySlot].medals[mSelectMedalSlot].medal == null)
        {
            title = UEGlobal.GetString("MEDAL_PROP");
        }
        else
        {
            title = cellData[mSelectMilitarySlot].medals[mSelectMedalSlot].medal.Name;
        }

        if (MedalPropDesc != null)
        {
            MedalPropDesc.text = title;
        }

        if (MedalPropView != null && mMedalPropList != null)
        {
            // One property cell is created per string in mMedalPropList.
            MedalPropView.Init(mMedalPropList.Count, OnCreateMedalPropCell);
            MedalPropView.UpdateView();
        }

        if (MedalNoPropView != null)
        {
            // An empty property list shows the no-property placeholder instead.
            if (mMedalPropList.Count == 0)
            {
                MedalNoPropView.SetActive(true);
            }
            else
            {
                MedalNoPropView.SetActive(false);
            }
        }
    }

    void SelectTitleViewBg()
    {
        // Only the cell at mSelectMilitarySlot is highlighted; every other cell is cleared.
        for (int i = 0; i < TitleView.GetCellCount(); i++)
        {
            DlgMilitaryTitleLevelCell cell = TitleView.GetCell(i) as DlgMilitaryTitleLevelCell;
            if (cell != null)
            {
                cell.OnShowSelectBg(mSelectMilitarySlot == i);
            }
        }
    }

    void OnCreateMedalCell(DlgGridCell cell, int index)
    {
        DlgMilitaryMedalSlotCell medalCell = cell as DlgMilitaryMedalSlotCell;

        if (medalCell != null)
        {
            // Each slot gets its state, its rank, its position and the level it needs. The unlay
            // handler sends the removal request for the current rank.
            medalCell.Init(cellData[mSelectMilitarySlot].medals[index].slotState, mSelectMilitarySlot, index, cellData[mSelectMilitarySlot].medalNeedLevel[index]);
            medalCell.SetUnlayHandler(UnlayHandler);
        }

        DlgMedalItem itemCell = cell.GetCellComponent<DlgMedalItem>(0);
        if (itemCell != null && cellData[mSelectMilitarySlot].medals != null)
        {
            itemCell.Init(cellData[mSelectMilitarySlot].medals[index].medal);
        }
    }

    /// <summary>
    /// The action depends on the slot state. On an unlocked empty slot the click toggles selection,
    /// and selecting opens the bag to pick a medal. On a locked slot the selection is cleared and
    /// an unlock may be offered. On an occupied slot the click toggles selection so the property
    /// panel shows that medal. The properties and highlights are refreshed afterwards in every
    /// case.
    /// </summary>
    void OnSelectMedalCell(DlgGridCell cell, int index)
    {
        DlgMilitaryMedalSlotCell medalCell = cell as DlgMilitaryMedalSlotCell;

        if (medalCell == null || player == null)
        {
            return;
        }

        if (medalCell.SlotState == MedalSlotState.UNLOCK)
        {
            if (mSelectMedalSlot == index)
            {
                mSelectMedalSlot = -1;
                MedalPropView.Show(true);
                MedalBagView.Show(false);
            }
            else
            {
                mSelectMedalSlot = index;
                MedalPropView.Show(false);
                MedalBagView.Show(true);
                RefreshMedalBagView();
            }
        }
        else if (medalCell.SlotState == MedalSlotState.LOCKED)
        {
            mSelectMedalSlot = -1;
            MedalPropView.Show(true);
            MedalBagView.Show(false);

            if (CheckCanUnlockMedal(index))
            {
                string msg = string.Format(UEGlobal.GetString("MILITARY_UNLOCK_CONFIRM"), cellData[mSelectMilitarySlot].medalNeedMoney[index]);
                string title = UEGlobal.GetString("MILITARY_UNLOCK_TITLE");
                // The rank and slot travel as info1 and info2 and are unboxed to int in
                // UnlockMedalConfirm; the message shows this slot's unlock cost.
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, msg, title, UnlockMedalConfirm, mSelectMilitarySlot, index, null, false);
            }
        }
        else if (medalCell.SlotState == MedalSlotState.USING)
        {
            if (mSelectMedalSlot == index)
            {
                mSelectMedalSlot = -1;
            }
            else
            {
                mSelectMedalSlot = index;
            }
            MedalPropView.Show(true);
            MedalBagView.Show(false);
        }

        RefreshMedalPropView();
        SelectMedalViewBg();
    }

    void OnLongPressMedalCell(DlgGridCell cell, int index)
    {
        // The hover appears only for a slot that holds a medal.
        if (index < cellData[mSelectMilitarySlot].medals.Length && cellData[mSelectMilitarySlot].medals[index].medal != null)
        {
            UIUtility.ShowIvtrItemHover(cellData[mSelectMilitarySlot].medals[index].medal, DlgEquipHover.From.Other);
        }
    }

    void SelectMedalViewBg()
    {
        if (MedalView == null)
        {
            return;
        }
        for (int i = 0; i < MedalView.GetCellCount(); i++)
        {
            // Highlights the medal item in the selected slot; with -1, no item is highlighted.
            DlgMedalItem cell = MedalView.GetCell(i).GetCellComponent<DlgMedalItem>(0);
            if (cell != null)
            {
                cell.ShowSelectBg(i == mSelectMedalSlot);
            }
        }
    }

    void RefreshMedalBagView()
    {
        if (medalinfos == null)
        {
            return;
        }

        medalinfos.Clear();

        if (mMilitaryTitleMan == null)
        {
            return;
        }

        // Replaces the list object from the manager; the Clear above runs on the old list.
        medalinfos = mMilitaryTitleMan.GetHostMedals(false, false);
        // Opening the bag drops any earlier pending inlay choice.
        mSelectMedalInBag = null;

        if (MedalBagView != null && medalinfos != null)
        {
            MedalBagView.Init(medalinfos.Count, OnCreateMedalBagCell, OnSelectMedalBagCell);
            MedalBagView.UpdateView();
            MedalBagView.SetOnLongPressCallback(OnLongPressBagCell);
        }
    }

    void OnCreateMedalBagCell(DlgGridCell cell, int index)
    {
        DlgMilitaryMedalBagCell bagCell = cell as DlgMilitaryMedalBagCell;

        if (bagCell != null)
        {
            // Each bag medal is checked against the row of the selected slot.
            bagCell.SetCanInlay(GetCanInlay(index));
        }

        DlgMedalItem itemCell = cell.GetCellComponent<DlgMedalItem>(0);
        if (itemCell != null)
        {
            itemCell.Init(medalinfos[index].medal);
        }
    }

    public void OnLongPressBagCell(DlgGridCell cell, int index)
    {
        if (index < medalinfos.Count && medalinfos[index].medal != null)
        {
            UIUtility.ShowIvtrItemHover(medalinfos[index].medal, DlgEquipHover.From.Other);
        }
    }
    /// <summary>
    /// 点击奖章在奖章背包中
    /// </summary>
    void OnSelectMedalBagCell(DlgGridCell cell, int index)
    {
        DlgMilitaryMedalBagCell bagCell = cell as DlgMilitaryMedalBagCell;
        if (bagCell != null)
        {
            if (bagCell.GetCanInlay())
            {
                UEC2SCmd.MilitaryTitleInlayMedal(medalinfos[index].Index, mSelectMilitarySlot, mSelectMedalSlot);
                mSelectMedalInBag = medalinfos[index];
            }
            else
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("MILITARY_CANT_INLAY"), DlgTipMan.MessageType.ERROR, false);
            }
        }
    }

    /// <summary>
    /// A medal can be inlaid only if no slot in the same row of three already holds a medal of the
    /// same medalType. For example, slot 4 is in row 1, so slots 3, 4 and 5 are checked. With no
    /// slot selected, -1 / 3 is 0 in C#, so row 0 is checked.
    /// </summary>
    private bool GetCanInlay(int index)
    {
        if (cellData == null || cellData[mSelectMilitarySlot] == null || cellData[mSelectMilitarySlot].medals == null)
        {
            return false;
        }

        int line = mSelectMedalSlot / mMedalViewPerLine;

        for (int i = 0; i < cellData[mSelectMilitarySlot].medals.Length; i++)
        {
            if (line == i / mMedalViewPerLine)
            {
                if (cellData[mSelectMilitarySlot].medals[i].medal != null && medalinfos[index].medal.medalType == cellData[mSelectMilitarySlot].medals[i].medal.medalType)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Runs two checks in order and shows a notice for the first one that fails. The rank's level
    /// must reach the slot's required level, and every earlier slot must already be unlocked.
    /// </summary>
    private bool CheckCanUnlockMedal(int index)
    {
        if (cellData == null || cellData[mSelectMilitarySlot] == null)
        {
            return false;
        }

        int slot = 0;
        if (cellData[mSelectMilitarySlot].medalNeedLevel[index] > cellData[mSelectMilitarySlot].level)
        {
            // The notice describes the stage and level the slot needs, using the manager's text.
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MILITARY_CAN_NOT_UNLOCK_LEVEL"), mMilitaryTitleMan.GetStageLevelDesc(mSelectMilitarySlot, cellData[mSelectMilitarySlot].medalNeedLevel[index])), DlgTipMan.MessageType.ERROR, false);
            return false;
        }
        else if (!CheckHaveUnlockInfo(index, out slot))
        {
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MILITARY_NEED_UNLOCK_BEFORE"), slot), DlgTipMan.MessageType.ERROR, false);
            return false;
        }
        else if (cellData[mSelectMilitarySlot].medalNeedLevel[index] <= cellData[mSelectMilitarySlot].level)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Slots must be unlocked in order. The first locked slot before index makes the check fail,
    /// and its 1-based number is reported. For example, index 5 with slot 2 locked gives slot = 3.
    /// </summary>
    private bool CheckHaveUnlockInfo(int index, out int slot)
    {
        slot = 0;

        if (cellData == null || cellData[mSelectMilitarySlot] == null)
        {
            return false;
        }

        for (int i = 0; i < cellData[mSelectMilitarySlot].medals.Length; i++)
        {
            if (i < index && cellData[mSelectMilitarySlot].medals[i] != null && cellData[mSelectMilitarySlot].medals[i].slotState == MedalSlotState.LOCKED)
            {
                slot = i + 1;
                return false;
            }
        }

        return true;
    }

    void UnlockMedalConfirm(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        // Only OK sends the unlock request; cancel does nothing.
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            int bigLevel = (int)info1;
            int slot = (int)info2;
            UEC2SCmd.MilitaryTitleUnlockMedalSlot(bigLevel, slot);
        }
    }

    void UnlayHandler(int slot)
    {
        // Uses the rank currently shown; the slot comes from the cell's unlay button.
        UEC2SCmd.MilitaryTitleUnlayMedal(mSelectMilitarySlot, slot);
    }

    void OnCreateMedalPropCell(DlgGridCell cell, int index)
    {
        UILabel propLabel = cell.GetCellComponent<UILabel>(0);
        if (propLabel != null && mMedalPropList != null)
        {
            propLabel.text = mMedalPropList[index];
        }
    }

    void OnClickUpgrade()
    {
        if (mMilitaryTitleMan != null)
        {
            // The manager decides the upgrade type. INVALID shows an error; any other type opens
            // the upgrade dialog set to that type.
            MilitaryUpgradeType type = mMilitaryTitleMan.GetUpgradeType();
            if (type == MilitaryUpgradeType.INVALID)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("MILITARY_UPGRADE_WRONG"), DlgTipMan.MessageType.ERROR, false);
                return;
            }
            DlgMilitaryUpgrade upgrade = UEGlobal.GetUIMan().OpenDialog<DlgMilitaryUpgrade>();
            upgrade.ShowType(type);
        }
    }

    void OnClickGetExploit()
    {
        if (ExploitItemId > 0)
        {
            UIUtility.ShowIvtrItemHover(ExploitItemId, DlgEquipHover.From.Other);
        }
    }

    /// <summary>
    /// 服务器端镶嵌结果返回
    /// </summary>
    public void InlayMedalRe(int bigLevel, int medalSlot, int index)
    {
        if (mSelectMilitarySlot != bigLevel)
        {
            return;
        }
        
        if (mSelectMedalSlot != medalSlot)
        {
            return;
        }

        if (mSelectMedalInBag == null)
        {
            return;
        }

        if (mSelectMedalInBag.Index != index)
        {
            return;
        }

        Vector3 from = Vector3.zero;
        Vector3 to = Vector3.zero;
        bool play = CheckInlayTween(medalSlot, index, out from, out to);

        if (tweenSp != null && tweenSp.transform.parent != null && TweenPos != null && play)
        {
            UEUITools.SetSpriteName(tweenSp, mSelectMedalInBag.medal.GetIconName());
            tweenSp.gameObject.SetActive(true);
            // World positions are converted into the tween sprite's parent space, because
            // localPosition and the tween values are set in that space.
            Vector3 localPosFrom = tweenSp.transform.parent.InverseTransformPoint(from);
            Vector3 localPosTo = tweenSp.transform.parent.InverseTransformPoint(to);
            tweenSp.transform.localPosition = localPosFrom;

            TweenPos.from = localPosFrom;
            TweenPos.to = localPosTo;

            // InlayResultUISimplified is passed by name; it hides the sprite and rebuilds the
            // medal view.
            UEUITools.PlayTween(this, NormalTweenGroup, true, "InlayResultUISimplified");
        }
    }

    public void UnlayMedalRe(int bigLevel, int medalSlot)
    {
        // Only a reply for the rank on screen rebuilds the medal view.
        if (mSelectMilitarySlot != bigLevel)
        {
            return;
        }

        RefreshMedalView();
    }

    /// <summary>
    /// Returns false only when the bag view is missing or inactive. Otherwise it returns true, and
    /// any position it cannot find stays at Vector3.zero. The bag cell is found by matching the
    /// medal's Index, not its list position.
    /// </summary>
    bool CheckInlayTween(int medalSlot, int index, out Vector3 fromPos, out Vector3 toPos)
    {
        fromPos = Vector3.zero;
        toPos = Vector3.zero;

        if (MedalBagView == null || !MedalBagView.gameObject.activeSelf)
        {
            return false;
        }

        for (int i = 0; i < medalinfos.Count; i++)
        {
            if (medalinfos[i].Index == index)
            {
                if (medalinfos[i].medal != null)
                {
                    DlgGridCell fromCell = MedalBagView.GetCell(i);
                    if (fromCell != null)
                    {
                        fromPos = fromCell.transform.position;
                    }
                    break;
                }
                break;
            }
        }

        DlgGridCell toCell = MedalView.GetCell(medalSlot);
        if (toCell != null)
        {
            toPos = toCell.transform.position;
        }

        return true;
    }

    /// <summary>
    /// Runs after the inlay tween: it hides the flying sprite and redraws the medal grid and
    /// properties.
    /// </summary>
    void InlayResultUISimplified()
    {
        if (tweenSp != null)
        {
            tweenSp.gameObject.SetActive(false);
        }

        RefreshMedalView();
    }

    /// <summary>
    /// 根据index刷新勋章栏
    /// </summary>
    public void RefreshMedalSlot(int bigLevel, int medalSlot)
    {
        if (mSelectMilitarySlot != bigLevel)
        {
            return;
        }

        if (MedalView == null)
        {
            return;
        }

        if (medalSlot >= cellData[mSelectMilitarySlot].medals.Length)
        {
            return;
        }

        GetCellData(mSelectMilitarySlot);

        DlgMilitaryMedalSlotCell cell = MedalView.GetCell(medalSlot) as DlgMilitaryMedalSlotCell;
        if (cell != null)
        {
            cell.Init(cellData[mSelectMilitarySlot].medals[medalSlot].slotState, mSelectMilitarySlot, medalSlot, cellData[mSelectMilitarySlot].medalNeedLevel[medalSlot]);
            cell.SetUnlayHandler(UnlayHandler);
        }

        DlgMedalItem item = MedalView.GetCell(medalSlot).GetCellComponent<DlgMedalItem>(0);
        if (item != null && cellData[mSelectMilitarySlot].medals != null)
        {
            item.Init(cellData[mSelectMilitarySlot].medals[medalSlot].medal);
        }

        RefreshMedalPropView();
    }

    protected override void Tick()
    {
        base.Tick();

        // deltaTime is added in milliseconds; once the counter reaches its period, the red point
        // is rechecked and the counter restarts.
        if (mCounterForRedPoint != null && mCounterForRedPoint.IncCounter((UInt32)(Time.deltaTime * 1000)))
        {
            CheckRedPoint();
            mCounterForRedPoint.Reset(false);
        }
    }

    /// <summary>
    /// The upgrade button's red point is shown only when the selected rank is the player's current
    /// big level and the manager reports an upgrade is possible; in every other case it is cleared.
    /// </summary>
    void CheckRedPoint()
    {
        if (mMilitaryTitleMan == null)
        {
            return;
        }

        if (player == null)
        {
            return;
        }

        if (UpgradeBtn == null)
        {
            return;
        }

        bool showRedPoint = false;

        if (mSelectMilitarySlot == player.MilitaryTitleBigLevel)
        {
            if (mMilitaryTitleMan.CheckCanUpgrade())
            {
                showRedPoint = true;
            }
        }

        UpgradeBtn.ShowRedPoint(showRedPoint, DlgButton.RedPointType.Red);
    }
}
