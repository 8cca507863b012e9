/*
 * Drives the mount seal panel, which has two parts. On the left is a scroll list of mounts,
 * filtered by display type. On the right are three equipment slots for the selected mount, plus
 * upgrade, empower and lottery controls. InitDisPlayDataAndPanel builds the filtered list and
 * picks a starting mount. Selecting a list cell sets mCurSelMountID and rebuilds the slot grid;
 * selecting a slot sets mSlot, which the upgrade button state and the upgrade command then read.
 * Tick polls the seal manager every frame for queued upgrade effects and empower requests, and
 * every 500 ms refreshes the power label and lottery red point.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgMountSeal : DlgPanel
{
    public DlgScrollView LeftScrollView;
    public DlgGridView MountEquipSlotGridView;
    public GameObject UpgradeFull;
    public DlgButton UpgradeBtn;
    public UILabel UpgradeCostLabel;
    public UILabel TitleLabel;
    public GameObject EmpowerNode;
    public DlgButton ButtonLottery;
    public DlgButton EmPowerBtn;
    public UILabel MyPowerLabel;
    public UISprite CrystalSprite;
    public Transform EffectNode;
    public Transform EffectNodeForver;
    public string UpgradeEffectPath = "Effect&UI&Prefabs&UI_DianJin_Jin_BaoGuang";
    public string ChongNengEffectPath = "Effect&UI&Prefabs&UI_ChongNeng";
    /// <summary>
    /// PlayEffectSlot is how many seconds before PlayEMEffectAllTime ends the slot effect fires.
    /// With the defaults (2.0 - 0.5), the slot effect plays at 1.5 s and the button state is
    /// restored at 2.0 s.
    /// </summary>
    public float PlayEffectSlot = 0.5f;
    /// <summary>
    /// Delay before the empower effect's finish coroutine restores the upgrade button and clears
    /// the effect gate.
    /// </summary>
    public float PlayEMEffectTime = 2.0f;
    public float PlayEMEffectAllTime = 2.0f;
    public string ChongNengEffectForverPath = "Effect&UI&Prefabs&UI_chongnengshuijing";

    private UEHostMount mMount;
    private UEMountMan mountMan;
    private UEMountSealMan sealMan;
    /// <summary>
    /// Tracks whether the looping crystal effect is attached under EffectNodeForver, so
    /// InitEmpowerForver adds or destroys it only when the power state changes.
    /// </summary>
    private bool mHaveEffectForever = false;
    /// <summary>
    /// Throttles RefreshNormal. It is created only when OnInit finds all three managers; otherwise
    /// Tick skips the periodic refresh.
    /// </summary>
    private UECounter mCounter;
    /// <summary>
    /// Filtered, seal-ordered mounts backing the left list; list cell indexes map directly to
    /// entries here.
    /// </summary>
    private List<MountCell> typeMountData = new List<MountCell>();
    /// <summary>
    /// The selected mount ID and slot index are read as a pair by the slot handlers, the upgrade
    /// button state and the server commands, so both must be set before SetUpgradeBtnState or
    /// UpgradeBtnOnclick runs.
    /// </summary>
    int mCurSelMountID = 0;
    int mSlot = 0;
    /// <summary>
    /// Filter last applied by RefreshCacheData. GetFirstCanDo passes it to the seal manager so the
    /// first equippable mount is looked up within the same filter.
    /// </summary>
    MountDisPlayType cachedDisPlayType = MountDisPlayType.All;

    /// <summary>
    /// True while an upgrade or empower effect is playing. Tick dequeues no further upgrade effect
    /// until a finish coroutine or the discard path in Tick clears it.
    /// </summary>
    private bool PlayingMountEquipUpgradeEffect = false;

    public override void OnInit()
    {
        base.OnInit();

        mMount = UEGlobal.GetHostMount();
        mountMan = UEGlobal.GetMountMan();
        sealMan = UEGlobal.GetMountSealMan();
        // If any manager is missing, the panel stays unwired: no counter and no button callbacks.
        if (mMount == null || sealMan == null || mountMan == null)
        {
            return;
        }

        mCounter = new UECounter();
        // Tick feeds elapsed milliseconds into the counter, so RefreshNormal fires about twice a
        // second.
        mCounter.period = 500;

        if (UpgradeBtn != null)
        {
            UpgradeBtn.SetOnClickCallback(UpgradeBtnOnclick);
            // Upgrade stays disabled until a filled slot is selected and SetUpgradeBtnState
            // enables it.
            UpgradeBtn.SetEnable(false);
        }
        if (EmPowerBtn != null)
        {
            EmPowerBtn.SetOnClickCallback(EmPowerBtnOnclick);
        }
        if (ButtonLottery != null)
        {
            ButtonLottery.SetOnClickCallback(OnButtonLotteryClick);
        }

    }

    /// <summary>
    /// Rebuilds the list for a display filter and selects a starting mount. Selection is reset
    /// first so IDs from the previous filter are not reused. The first mount the seal manager
    /// reports as equippable is selected; if there is none or it is out of range, index 0 is used.
    /// For example, GetFirstCanDo returning -1 with 5 cells selects cell 0.
    /// </summary>
    public void InitDisPlayDataAndPanel(MountDisPlayType disPlayType = MountDisPlayType.All)
    {
        mCurSelMountID = 0;
        mSlot = 0;

        RefreshCacheData(disPlayType);

        if(typeMountData == null)
        {
            return;
        }

        int cellCount = typeMountData.Count;
        int firstCanDo = 0;
        firstCanDo = GetFirstCanDo();

        if (LeftScrollView != null)
        {
            // An empty filter result initializes the list with no cells or callbacks and selects
            // nothing (-1).
            if (cellCount <= 0)
            {
                LeftScrollView.Init(0, null, null);
                LeftScrollView.UpdateView(-1);
            }
            else
            {
                LeftScrollView.Init(cellCount, OnCreateScrollCell, OnSelectCell);
                if (firstCanDo < 0 || firstCanDo >= cellCount)
                {
                    firstCanDo = 0;
                }
                LeftScrollView.UpdateView(firstCanDo);
            }
        }
        // The right pane is reset whether or not a mount ended up selected.
        InitView();
    }

    /// <summary>
    /// Refreshes and sorts the mount manager's cell data, then copies into typeMountData either all
    /// cells, or only those whose mount has a UIDataMount entry with the same tid and the requested
    /// display type. On either early return, typeMountData keeps its previous contents and
    /// cachedDisPlayType is not updated.
    /// </summary>
    private void RefreshCacheData(MountDisPlayType disPlayType = MountDisPlayType.All)
    {
        if (mountMan == null || mountMan.cellData == null)
        {
            return;
        }

        // The refresh precedes the sort, and both precede the copy, so the list holds current data
        // in seal order.
        mountMan.DataRefresh();
        mountMan.SortCellDataForSeal();
        List<UIDataMount> mountData = UIDataUtil.GetLstMount();
        if (mountData == null)
        {
            return;
        }
        cachedDisPlayType = disPlayType;

        List<MountCell> lstData = mountMan.cellData;
        typeMountData.Clear();
        MountCell tmpMount = null;
        UIDataMount tmpData = null;
        if(disPlayType == MountDisPlayType.All)
        {
            for (int i = 0, imax = lstData.Count; i < imax; ++i)
            {
                typeMountData.Add(lstData[i]);
            }
        }
        else
        {
            for (int i = 0, imax = lstData.Count; i < imax; ++i)
            {
                tmpMount = lstData[i];
                for (int j = 0, jmax = mountData.Count; j < jmax; ++j)
                {
                    tmpData = mountData[j];
                    if (tmpData.tid == tmpMount.mountID && (int)disPlayType == tmpData.disPlayType)
                    {
                        typeMountData.Add(lstData[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps the seal manager's first equippable mount ID for the cached filter to its index in
    /// typeMountData. Returns -1 when a manager is missing, the ID is not positive, or the mount is
    /// not in the filtered list.
    /// </summary>
    public int GetFirstCanDo()
    {
        UEMountMan uman = UEGlobal.GetMountMan();
        if (uman == null)
        {
            return -1;
        }

        if (sealMan == null)
        {
            return -1;
        }

        int retID = 0;
        retID = sealMan.GetFirstCanEquipMountId(cachedDisPlayType);

        if (retID > 0 && typeMountData != null)
        {
            for (int i = 0; i < typeMountData.Count; ++i)
            {
                if (typeMountData[i] != null && typeMountData[i].mountID == retID)
                {
                    return i;
                }
            }
        }

        return -1;
    }
    public void OnCreateScrollCell(DlgGridCell item, int index)
    {
        // The index is bounds-checked because OnRefreshSelectedMountEquip also calls this, with an
        // index that falls back to 0 when the mount is not found.
        DlgMountSealCell mountItem = item as DlgMountSealCell;
        if (mountItem != null && mountMan != null && typeMountData != null && index >= 0 && index < typeMountData.Count && typeMountData[index] != null)
        {
            mountItem.Init(index, typeMountData[index]);

        }
    }

    public void OnSelectCell(DlgGridCell cell, int index)
    {
        if (mMount == null || sealMan == null || mountMan == null)
        {
            return;
        }

        // Selection is ignored while the equipment select dialog is shown and still tweening into
        // position, so the right pane is not rebuilt mid-animation.
        DlgMountEquipSelect selectGemPanel = UEGlobal.GetUIMan().GetDialog<DlgMountEquipSelect>();
        if (selectGemPanel != null && selectGemPanel.IsShow() && selectGemPanel.TweenPos.enabled)
        {
            return;
        }
        if (typeMountData == null || typeMountData.Count <= index || index < 0 || typeMountData[index] == null)
        {
            return;
        }
        mCurSelMountID = typeMountData[index].mountID;
        RefreshRightView();
    }

    public override void OnShow()
    {
        base.OnShow();
        // Each show resets the right pane and re-syncs the empower crystal state.
        InitView();
    }

    public void OnButtonLotteryClick()
    {
        SPECIAL_ID_CONFIG conf = UEDataUtil.GetSpecialIDConfig();
        if (conf != null)
        {
            // The lottery opens only at or above the unlock level from the special ID config;
            // below it, the required level is shown as an error notice.
            if (conf.mount_equip_unlock_level <= UEGlobal.GetHostPlayerLevel())
            {
                DlgLottery lotteryPanel = UEGlobal.GetUIMan().OpenDialog<DlgLottery>(false);
                if (lotteryPanel != null)
                {
                    lotteryPanel.ShowLotteryType(DlgLottery.SHOW_LOTTERY_TYPE.MOUNT);
                }
            }
            else
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MOUNT_EQUIP_CANNOT_UNLOCK_LEVEL"), conf.mount_equip_unlock_level), DlgTipMan.MessageType.ERROR);
            }
        }
    }
    /// <summary>
    /// Keeps the crystal sprite gray exactly when mount equip power is zero, calling SetGray only
    /// when the current state differs. The looping effect is attached when power is positive, and
    /// removed by destroying every child of EffectNodeForver when power is zero or below. Because
    /// the flag stores AddUIEffect's result, a failed attach is retried on the next call.
    /// </summary>
    public void InitEmpowerForver()
    {
        if (EffectNodeForver != null && CrystalSprite != null)
        {
            if ((mMount.MountequipPower != 0)==CrystalSprite.IsGray())
            {
                CrystalSprite.SetGray((mMount.MountequipPower == 0));
            }
            if (mMount.MountequipPower > 0 && mHaveEffectForever == false)
            {
                mHaveEffectForever = UEGlobal.AddUIEffect(ChongNengEffectForverPath, EffectNodeForver);
            }
            else if (mMount.MountequipPower <= 0 && mHaveEffectForever == true)
            {
                UEMonoTools.DestroyAllChildren(EffectNodeForver.gameObject);
                mHaveEffectForever = false;
            }
        }
    }

    /// <summary>
    /// Clears the seal manager's request flag so Tick triggers this once per request. It disables
    /// upgrading during the effect and schedules PlayEffectEMFinish to restore the button after
    /// PlayEMEffectTime seconds.
    /// </summary>
    public void PlayEmpowerEffect()
    {
        if (mMount != null && sealMan != null && mountMan != null)
        {
            sealMan.NeedPlayEmpowerEffect = false;
            if (UpgradeBtn != null)
            {
                UpgradeBtn.SetEnable(false);
            }

            UEGlobal.AddUIEffect(ChongNengEffectPath, EffectNode);
        }

        // The finish coroutine starts even when a manager is missing, so the effect gate is still
        // cleared.
        StartCoroutine(PlayEffectEMFinish());
    }

    System.Collections.IEnumerator PlayEffectEMFinish()
    {
        yield return new WaitForSeconds(PlayEMEffectTime);
        SetUpgradeBtnState();
        PlayingMountEquipUpgradeEffect = false;
    }

    /// <summary>
    /// Plays the upgrade burst and starts two timers from the same moment: the slot effect at
    /// PlayEMEffectAllTime - PlayEffectSlot seconds, and the button restore at PlayEMEffectAllTime.
    /// </summary>
    public void PlayMountEquipEffect()
    {
        if (mMount != null && sealMan != null && mountMan != null)
        {
            sealMan.NeedPlayEmpowerEffect = false;
            if (UpgradeBtn != null)
            {
                UpgradeBtn.SetEnable(false);
            }

            UEGlobal.AddUIEffect(UpgradeEffectPath, EffectNode);
        }

        StartCoroutine(PlaySlotEffect());
        StartCoroutine(PlayEffectAllFinish());
    }

    System.Collections.IEnumerator PlaySlotEffect()
    {
        yield return new WaitForSeconds(PlayEMEffectAllTime - PlayEffectSlot);
        if (mMount != null && sealMan != null && mountMan != null)
        {
            // The selection may have changed during the wait, so the slot effect plays only if the
            // effect still belongs to the shown mount.
            if (sealMan.effectInfo.mountId == mCurSelMountID)
            {
                var cell = MountEquipSlotGridView.GetCell(sealMan.effectInfo.slotIndex);
                DlgMountEquipSlotItem slot = cell.GetComponent<DlgMountEquipSlotItem>();
                if (slot != null)
                {
                    slot.PlayEffect();
                }
            }
        }
    }

    System.Collections.IEnumerator PlayEffectAllFinish()
    {
        yield return new WaitForSeconds(PlayEMEffectAllTime);
        SetUpgradeBtnState();
        PlayingMountEquipUpgradeEffect = false;
    }

    /// <summary>
    /// Reads the selected slot's equipment. When the slot is filled, the button shows only while
    /// the level allows another upgrade, and the full marker shows otherwise. The cost label gets
    /// the power needed for the next level, in red when it exceeds current power (cost 120 with
    /// power 80 is red). With no grid selection or an empty slot, it resets to a disabled button
    /// and cost 0.
    /// </summary>
    public void SetUpgradeBtnState()
    {
        if (UpgradeCostLabel != null && UpgradeBtn != null && UpgradeFull != null && sealMan != null)
        {
            int mountEquipId = 0;
            // mSlot is used only while the grid has a selection, so after InitView clears the grid
            // selection no equipment is found.
            if (MountEquipSlotGridView.CurSelectlIndex >= 0)
            {
                mountEquipId = mMount.GetMountEquipIdBySlotPos(mCurSelMountID, mSlot);
            }

            if (mountEquipId > 0)
            {
                UpgradeBtn.Show(sealMan.CanUpgradeByMountEquipLevel((uint)mountEquipId));
                UpgradeBtn.SetEnable(true);
                UpgradeFull.SetActive(!sealMan.CanUpgradeByMountEquipLevel((uint)mountEquipId));
                int nextLevelNeedPower = 0;
                sealMan.CanUpgradeMountEquip((uint)mountEquipId, out nextLevelNeedPower);
                UpgradeCostLabel.text = nextLevelNeedPower.ToString();
                if (nextLevelNeedPower > mMount.MountequipPower)
                {
                    UpgradeCostLabel.color = Color.red;
                }
                else
                {
                    UpgradeCostLabel.color = Color.white;
                }
            }
            else
            {
                UpgradeBtn.Show(true);
                UpgradeBtn.SetEnable(false);
                UpgradeFull.SetActive(false);
                UpgradeCostLabel.text = "0";
            }
        }
    }

    /// <summary>
    /// Resets the right pane: hides the select dialog, clears the slot grid selection, zeroes the
    /// cost, disables upgrading and syncs the crystal. RefreshView does the same but leaves the
    /// slot grid selection alone.
    /// </summary>
    public void InitView()
    {
        if (EmpowerNode != null)
        {
            EmpowerNode.SetActive(true);
        }

        DlgMountEquipSelect selectGemPanel = UEGlobal.GetUIMan().GetDialog<DlgMountEquipSelect>();
        if (selectGemPanel != null)
        {
            selectGemPanel.Hide();
        }

        if (MountEquipSlotGridView != null)
        {
            MountEquipSlotGridView.UpdateView(-1);
        }

        if (UpgradeCostLabel != null)
        {
            UpgradeCostLabel.text = "0";
            UpgradeCostLabel.color = Color.white;
        }

        if (UpgradeBtn != null)
        {
            UpgradeBtn.Show(true);
            UpgradeBtn.SetEnable(false);
        }

        if (UpgradeFull != null)
        {
            UpgradeFull.SetActive(false);
        }

        InitEmpowerForver();
    }

    public void RefreshView()
    {
        if (EmpowerNode != null)
        {
            EmpowerNode.SetActive(true);
        }

        DlgMountEquipSelect selectGemPanel = UEGlobal.GetUIMan().GetDialog<DlgMountEquipSelect>();
        if (selectGemPanel != null)
        {
            selectGemPanel.Hide();
        }

        if (UpgradeCostLabel != null)
        {
            UpgradeCostLabel.text = "0";
            UpgradeCostLabel.color = Color.white;
        }

        if (UpgradeBtn != null)
        {
            UpgradeBtn.Show(true);
            UpgradeBtn.SetEnable(false);
        }

        if (UpgradeFull != null)
        {
            UpgradeFull.SetActive(false);
        }

        InitEmpowerForver();
    }
    protected override void Tick()
    {
        base.Tick();

        if (mCounter != null && mCounter.IncCounter((uint)(Time.deltaTime * 1000)))
        {
            RefreshNormal();
            mCounter.Reset();
        }
        if (mMount != null && sealMan != null && mountMan != null)
        {
            // At most one queued upgrade effect is taken per frame, and only when none is playing.
            if (sealMan.effectInfoList != null && sealMan.effectInfoList.Count > 0 && !PlayingMountEquipUpgradeEffect)
            {
                PlayingMountEquipUpgradeEffect = true;
                UEMountSealMan.UpgradeEffectInfo info = sealMan.effectInfoList.Dequeue();
                // Effects for other mounts are dropped rather than kept. Only the selected mount's
                // effect is stored, for PlaySlotEffect to read.
                if (info.mountId == mCurSelMountID)
                {
                    sealMan.effectInfo = info;
                    PlayMountEquipEffect();

                }
                else
                {
                    // No finish coroutine runs on this path, so the gate is cleared here.
                    sealMan.effectInfo = new UEMountSealMan.UpgradeEffectInfo();
                    PlayingMountEquipUpgradeEffect = false;
                }

            }

            // Empower requests are polled every frame and are not gated by
            // PlayingMountEquipUpgradeEffect; PlayEmpowerEffect clears the flag.
            if (sealMan.NeedPlayEmpowerEffect)
            {
                PlayEmpowerEffect();
            }
        }
    }
    /// <summary>
    /// Periodic refresh: updates the current power label, and shows a yellow red point on the
    /// lottery button when the player level meets the unlock level and a free mount draw is
    /// available.
    /// </summary>
    public void RefreshNormal()
    {
        if (MyPowerLabel != null && mMount != null)
        {
            MyPowerLabel.text = mMount.MountequipPower.ToString();
        }
        if (ButtonLottery != null)
        {
            UELotteryMan lotteryMan = UEGlobal.GetLottery();
            if (lotteryMan != null)
            {
                SPECIAL_ID_CONFIG conf = UEDataUtil.GetSpecialIDConfig();
                if (conf != null)
                {
                    ButtonLottery.ShowRedPoint(conf.mount_equip_unlock_level <= UEGlobal.GetHostPlayerLevel() && lotteryMan.CanFreeLotteryMount(), DlgButton.RedPointType.Yellow);
                }
            }
        }

    }

    /// <summary>
    /// Re-validates the selected slot's equipment with CanUpgradeMountEquip before sending the
    /// upgrade command for the selected mount and slot. Nothing is sent for an empty slot or when
    /// the grid has no selection.
    /// </summary>
    public void UpgradeBtnOnclick()
    {
        if (sealMan != null && mMount != null)
        {
            int mountEquipId = 0;
            if (MountEquipSlotGridView.CurSelectlIndex >= 0)
            {
                mountEquipId = mMount.GetMountEquipIdBySlotPos(mCurSelMountID, mSlot);
            }

            if (mountEquipId > 0)
            {
                int nextLevelNeedPower = 0;
                if(sealMan.CanUpgradeMountEquip((uint)mountEquipId, out nextLevelNeedPower, true))
                {
                    UEC2SCmd.MountEquipUpgrade(mCurSelMountID, mSlot);
                }
            }
        }
    }
    public void EmPowerBtnOnclick()
    {
        DlgMountSealCompose composePanel = UEGlobal.GetUIMan().OpenDialog<DlgMountSealCompose>(false);
    }

    /// <summary>
    /// InitView runs first so upgrade state from the previous mount is cleared before the title and
    /// slot grid are rebuilt.
    /// </summary>
    public void RefreshRightView()
    {
        InitView();
        if (TitleLabel != null)
        {
            TitleLabel.text = mMount.GetCellName(mCurSelMountID);
        }
        RefreshMountEquipSlot();
    }

    public void RefreshMountEquipSlot()
    {
        if (MountEquipSlotGridView != null)
        {
            MountEquipSlotGridView.Clear();
            // The grid always has three cells; OnCreateMountEquipSlotCell leaves any cell beyond
            // the mount's slot quality list uninitialized.
            MountEquipSlotGridView.Init(3, OnCreateMountEquipSlotCell, OnSelectMountEquipSlotCell);
            MountEquipSlotGridView.SetOnLongPressCallback(OnLongSelectMountEquipSlotCell);
            MountEquipSlotGridView.UpdateView(-1);
        }
    }

    /// <summary>
    /// Re-renders the list cell for mountID in place and reselects it, then selects the given slot
    /// in the slot grid. An unknown mount ID maps to index 0, so the first cell is refreshed
    /// instead.
    /// </summary>
    public void OnRefreshSelectedMountEquip(int mountID, int slot)
    {
        int cellIndex = GetCellIndexByMountId(mountID);
        if (LeftScrollView != null)
        {
            DlgGridCell cell = LeftScrollView.GetCell(cellIndex);
            if (cell != null)
            {
                OnCreateScrollCell(cell, cellIndex);
                LeftScrollView.SelectCell(cellIndex);
            }
        }
        if (MountEquipSlotGridView != null)
        {
            MountEquipSlotGridView.UpdateView(slot);
        }
    }

    /// <summary>
    /// Returns 0, not -1, when the mount is absent, so callers fall back to the first cell.
    /// </summary>
    private int GetCellIndexByMountId(int mountID)
    {
        if (typeMountData != null)
        {
            for (int i = 0; i < typeMountData.Count; i++)
            {
                if (typeMountData[i] != null && mountID == typeMountData[i].mountID)
                {
                    return i;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Fills a slot cell from the selected mount: quality comes from the slot quality list and the
    /// equipment ID from the unlock info. The red point marks an empty slot that can be filled, or
    /// a filled slot whose equipment can be upgraded. A mount without unlock info shows no
    /// equipment and no red point.
    /// </summary>
    public void OnCreateMountEquipSlotCell(DlgGridCell item, int index)
    {
        if (mMount == null || sealMan == null || mountMan == null)
        {
            return;
        }

        DlgMountEquipSlotItem slotItem = item.GetComponent<DlgMountEquipSlotItem>();
        if (slotItem != null && mMount.GetMountEquipSlotQuilty(mCurSelMountID) != null && mMount.GetMountEquipSlotQuilty(mCurSelMountID).Count > index)
        {
            slotItem.Init(index, (int)(mMount.GetMountEquipSlotQuilty(mCurSelMountID)[index]));

            UEHostMount.MountInfo.UnLockMount unlockMountData = mMount.GetUnlockMountInfo(mCurSelMountID);
            if (unlockMountData != null)
            {
                slotItem.SetGemId((uint)unlockMountData.MountEquipId[index]);
                if(unlockMountData.MountEquipId[index] <= 0)
                {
                    item.ShowRedPoint(mountMan.CanEquipInMountAboutSlot(mCurSelMountID), DlgButton.RedPointType.Red);
                }
                else
                {
                    int nextLevelNeedPower;
                    item.ShowRedPoint(sealMan.CanUpgradeMountEquip((uint)unlockMountData.MountEquipId[index], out nextLevelNeedPower), DlgButton.RedPointType.Red);
                }
            }
            else
            {
                item.ShowRedPoint(false, DlgButton.RedPointType.Red);
                slotItem.SetGemId(0);
            }
            slotItem.SetInlayFlag(mountMan.CanEquipInMountAboutSlot(mCurSelMountID));

            // The unload callback sends the unload command for the selected mount with the slot
            // index the item reports.
            slotItem.SetUnlayClickHandler(UnlayHandler);
        }

    }

    void UnlayHandler(int slot)
    {
        UEC2SCmd.MountUnLoadEquip(mCurSelMountID, slot);
    }

    /// <summary>
    /// Records the slot before SetUpgradeBtnState, which reads mSlot. A filled slot hides the
    /// select dialog and shows the empower node. An empty slot opens the select dialog for this
    /// slot and hides the empower node, but only if equipping is possible; otherwise nothing else
    /// changes.
    /// </summary>
    public void OnSelectMountEquipSlotCell(DlgGridCell item, int index)
    {
        if (mMount == null || sealMan == null || mountMan == null)
        {
            return;
        }

        DlgMountEquipSelect selectGemPanel = UEGlobal.GetUIMan().GetDialog<DlgMountEquipSelect>();
        if (selectGemPanel != null && selectGemPanel.IsShow() && selectGemPanel.TweenPos.enabled)
        {
            return;
        }

        mSlot = index;
        int slotEquip = mMount.GetMountEquipIdBySlotPos(mCurSelMountID, mSlot);
        SetUpgradeBtnState();
        if (slotEquip > 0)
        {
            if (selectGemPanel != null)
            {
                selectGemPanel.Hide();
            }
            if (EmpowerNode != null)
            {
                EmpowerNode.SetActive(slotEquip > 0);
            }
        }
        else
        {
            if (mountMan.CanEquipInMountAboutSlot(mCurSelMountID, true))
            {
                if (selectGemPanel != null)
                {
                    selectGemPanel.Init(index, mCurSelMountID);
                    selectGemPanel.Show();
                }
                if (EmpowerNode != null)
                {
                    EmpowerNode.SetActive(slotEquip > 0);
                }
            }
        }


    }

    /// <summary>
    /// A long press shows an item hover for the equipment in that slot; empty slots do nothing.
    /// </summary>
    public void OnLongSelectMountEquipSlotCell(DlgGridCell item, int index)
    {
        if (mMount == null || sealMan == null || mountMan == null)
        {
            return;
        }

        int mountequipId = mMount.GetMountEquipIdBySlotPos(mCurSelMountID, index);
        if (mountequipId > 0)
        {
            UIUtility.ShowIvtrItemHover((uint)mountequipId, DlgEquipHover.From.Other);
        }
    }
    /// <summary>
    /// Selects the list cell for mountId, then the slot if it is within the grid's cell count.
    /// Since unknown IDs map to 0, the else branch runs only when the index reaches the list's cell
    /// count, for example with an empty list.
    /// </summary>
    public void SelectSlot(int mountId, int slotIndex)
    {
        if (mountMan == null)
        {
            return;
        }

        int cellIndex = GetCellIndexByMountId(mountId);
        int cellCount = LeftScrollView.GetCellCount();
        if (cellIndex >= 0 && cellIndex < cellCount)
        {
            LeftScrollView.SelectCell(cellIndex);
            if (MountEquipSlotGridView != null && slotIndex >= 0 &&  slotIndex < MountEquipSlotGridView.GetCellCount())
            {
                MountEquipSlotGridView.SelectCell(slotIndex);
            }
        }
        else
        {
            LeftScrollView.SelectCell(0);
        }
    }
}
