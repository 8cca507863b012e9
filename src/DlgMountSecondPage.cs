/*
 * Hosts the mount screen's two tab rows and opens the child dialog for the chosen pair of tabs.
 * The first row picks a display type and the second row picks a feature. Selecting a first-level
 * tab rebuilds six second-level tabs. Selecting a second-level tab closes every open child and
 * opens DlgMount, DlgMountSeal, DlgMountSealUpgrade or a DlgCommonCultivate for the current
 * display type. selectIndex and isFirstlevelTabChanged carry the current pair between callbacks,
 * and childs holds the opened dialogs so they can be closed together. Tick drives a 500 ms counter
 * that rebuilds the red dots on every tab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProtoTable;
using UNT;

public class DlgMountSecondPage : DlgPanel {
    /// <summary>
    /// Each cell index in this row is cast straight to MountDisPlayType.
    /// </summary>
    public DlgScrollView _firstLevelView;
    /// <summary>
    /// Each cell index in this row is compared with MountType values and is also used as the slot
    /// in childs.
    /// </summary>
    public DlgScrollView _secondLevelView;
    // 最大显示个数
    public int _disPlayTabCount = 4;
    /// <summary>
    /// 当前选择的索引状态
    /// </summary>
    private int[] selectIndex = new int[] { -1, -1 };
    /// <summary>
    /// 一级页签发生改变
    /// </summary>
    private bool isFirstlevelTabChanged = true;
    /// <summary>
    /// 页签等级数目
    /// </summary>
    private enum TabLevelEnum
    {
        /// <summary>
        /// 第一级节点
        /// </summary>
        FirstLevel = 0,
        /// <summary>
        /// 第二级节点
        /// </summary>
        SecondLevel,
        /// <summary>
        /// 总共的节点数目
        /// </summary>
        Count,
    }
    /// <summary>
    /// 已打开的子界面
    /// </summary>
    private DlgPanel[] childs = new DlgPanel[10];

#region 红点部分
    /// <summary>
    /// 红点刷新计数器
    /// </summary>
    private UECounter redPointRefreshCounter = new UECounter();
    /// <summary>
    /// 红点刷新周期
    /// </summary>
    private const int redPointRefreshPeriod = 500;
    /// <summary>
    /// 临时的按钮list
    /// </summary>
    private List<DlgButton> tempBtns = new List<DlgButton>();
    /// <summary>
    /// Holds the merged red-dot state for each button during one refresh pass. It is cleared at the
    /// start of every pass.
    /// </summary>
    private Dictionary<DlgButton, UERedPointMan.BtnState> mBtnDic = new Dictionary<DlgButton, UERedPointMan.BtnState>();
    /// <summary>
    /// 页签层级数目
    /// </summary>
    private const int indexLevelNum = 2;
#endregion

    public override void OnPostInit(){
        base.OnPostInit();

        // The counter fills after 500 ms of accumulated frame time. It starts unpaused so that
        // Tick begins counting at once.
        redPointRefreshCounter.period = redPointRefreshPeriod;
        redPointRefreshCounter.Reset(false);
        redPointRefreshCounter.pause = false;

        InitPanel();
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    private void InitPanel() {
        InitEmpty();

        if (_firstLevelView != null) {
            // Out-of-range settings fall back to the full count. For example, if Count were 3, a
            // setting of 4 or -1 would give 3 tabs, while 2 stays 2.
            int count = (_disPlayTabCount <= (int)MountDisPlayType.Count && _disPlayTabCount >= 0) ? _disPlayTabCount : (int)MountDisPlayType.Count;
            _firstLevelView.Init(count, OnFirstLevelTabCellCreate, OnFirstLevelTabCellSelect);
            // InitEmpty has just reset selectIndex to -1, so a select callback for cell 0 is not
            // treated as a repeat.
            _firstLevelView.UpdateView(0);
        }

        // 界面锁
        UpdateUnlockState();
    }

    /// <summary>
    /// 界面还原
    /// </summary>
    private void InitEmpty() {
        // Children are closed before the indexes reset, so no dialog outlives the selection that
        // opened it.
        ReleaseChildPanel();
        ResetSelectState();
    }

    /// <summary>
    /// 释放二级界面
    /// </summary>
    private void ReleaseChildPanel() {
        for (int i = 0; i < childs.Length; i++) {
            if (childs[i] != null) {
                childs[i].Close();
                childs[i] = null;
            }
        }
    }

    /// <summary>
    /// 重置二级界面
    /// </summary>
    private void ResetSelectState() {
        if (selectIndex != null) {
            for (int i = 0, imax = selectIndex.Length; i < imax; i++) {
                selectIndex[i] = -1;
            }
        }

        // Raising the flag lets the next second-level selection run even if it repeats the stored
        // index.
        isFirstlevelTabChanged = true;
    }
    /// <summary>
    /// 保存当前的选择状态
    /// </summary>
    /// <param name="Index"></param>
    /// <param name="IndexValue"></param>
    private void SetSelectIndex(TabLevelEnum Index, int IndexValue) {
        // Only levels 0 and 1 are stored; any other TabLevelEnum value is ignored.
        if (selectIndex != null && (int)Index >= 0 && (int)Index < indexLevelNum) {
            if (Index == TabLevelEnum.FirstLevel) {
                // The flag is raised only when the value actually differs. It is lowered again
                // only in OnSecondLevelTabCellSelect.
                if (selectIndex[(int)TabLevelEnum.FirstLevel] != IndexValue) {
                    isFirstlevelTabChanged = true;
                }

                selectIndex[(int)TabLevelEnum.FirstLevel] = IndexValue;
            }
            else if (Index == TabLevelEnum.SecondLevel) {
                selectIndex[(int)TabLevelEnum.SecondLevel] = IndexValue;
            }
        }
    }

    private void OnFirstLevelTabCellCreate(DlgGridCell item, int index) {
        DlgTabCell tabCell = item as DlgTabCell;
        if (tabCell != null) {
            if ( index < (int)MountDisPlayType.Count && index >= 0) {
                // Text keys are 1-based, so cell 0 reads MOUNT_TAB_FIRSTLEVEL_1.
                string key = "MOUNT_TAB_FIRSTLEVEL_" + (index + 1);
                tabCell.Init(UEGlobal.GetString(key));
            }
            else {
                tabCell.Init(string.Empty);
            }
        }
    }

    private void OnFirstLevelTabCellSelect(DlgGridCell item, int index) {
        MountDisPlayType tabIndex = (MountDisPlayType)index;
        // Reselecting the current first-level tab does nothing, so the second row and the open
        // child stay as they are.
        if (index == selectIndex[(int)TabLevelEnum.FirstLevel]) {
            return;
        }

        if ((int)tabIndex < (int)MountDisPlayType.Count && (int)tabIndex >= 0) {
            SetSelectIndex(TabLevelEnum.FirstLevel, (int)tabIndex);
            if (_secondLevelView != null) {
                // The second row always gets six tabs, and index 0 is passed to UpdateView.
                _secondLevelView.Init(6, OnSecondLevelTabCellCreate, OnSecondLevelTabCellSelect);
                _secondLevelView.UpdateView(0);
            }
        }
        else {
            // An index outside the display types rebuilds the whole panel from scratch.
            InitPanel();
        }

        // 界面锁
        UpdateUnlockState();
    }

    /// <summary>
    /// 更新界面锁
    /// </summary>
    private void UpdateUnlockState() {
        UIUnlockMan unlockMan = UIUnlockMan.GetInstance();
        if (unlockMan != null) {
            unlockMan.CheckLock(this);
        }
    }

    private void OnSecondLevelTabCellCreate(DlgGridCell item, int index) {
        DlgTabCell tabCell = item as DlgTabCell;
        if (tabCell != null) {
            // Second-level tabs are labelled only while a valid first-level index is stored, with
            // keys starting at MOUNT_TAB1 for cell 0. Otherwise the children are closed and the
            // selection is reset, and the cell keeps its prefab text.
            if ((int)MountDisPlayType.Count > selectIndex[(int)TabLevelEnum.FirstLevel] && selectIndex[(int)TabLevelEnum.FirstLevel] >= 0) {
                string key = "MOUNT_TAB" + (index + 1);
                tabCell.Init(UEGlobal.GetString(key));
            }
            else {
                InitEmpty();
                return;
            }
        }
    }

    private void OnSecondLevelTabCellSelect(DlgGridCell item, int index) {
        // A repeat of the stored second-level index is ignored unless the first level has just
        // changed. After a change, the flag is used up here, so picking the same feature tab again
        // reopens its child for the new display type.
        if (!isFirstlevelTabChanged) {
            if (index == selectIndex[(int)TabLevelEnum.SecondLevel]) {
                return;
            }
        }
        else {
            isFirstlevelTabChanged = false;
        }

        if ((int)MountDisPlayType.Count > selectIndex[(int)TabLevelEnum.FirstLevel] && selectIndex[(int)TabLevelEnum.FirstLevel] >= 0) {
            switch (index) {
                // Each case closes all children before opening its own, and stores the new dialog
                // at childs[index].
                case (int)MountType.MOUNT:
                    ReleaseChildPanel();
                    SetSelectIndex(TabLevelEnum.SecondLevel, (int)MountType.MOUNT);

                    DlgMount tempMount = UEGlobal.GetUIMan().OpenDialog<DlgMount>(false);
                    childs[index] = tempMount;

                    if (tempMount != null) {
                        // The stored first-level index is passed to the child as its display type.
                        tempMount.InitDisPlayDataAndPanel((MountDisPlayType)selectIndex[(int)TabLevelEnum.FirstLevel]);
                    }

                    break;
                case (int)MountType.MOUNTCREST:
                    // The seal tab opens only when GetFirstCanEquipMountId for All returns a
                    // positive id. A result of 0 or less shows an error and falls back to the
                    // mount dialog.
                    if (UEGlobal.GetMountSealMan() != null && UEGlobal.GetMountSealMan().GetFirstCanEquipMountId(MountDisPlayType.All) > 0) {
                        ReleaseChildPanel();
                        SetSelectIndex(TabLevelEnum.SecondLevel, (int)MountType.MOUNTCREST);
                        DlgMountSeal tempDlgMountSeal = UEGlobal.GetUIMan().OpenDialog<DlgMountSeal>(false);
                        childs[index] = tempDlgMountSeal;
                        if(tempDlgMountSeal != null) {
                            tempDlgMountSeal.InitDisPlayDataAndPanel((MountDisPlayType)selectIndex[(int)TabLevelEnum.FirstLevel]);
                        }
                    }
                    else {
                        UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_SEAL_CAN_NOT_OPEN"), DlgTipMan.MessageType.ERROR);
                        if (_secondLevelView != null) {
                            // 如果系统本质上无法开启该系统，则回退到坐骑界面
                            ReleaseChildPanel();
                            SetSelectIndex(TabLevelEnum.SecondLevel, (int)MountType.MOUNT);

                            DlgMount tempMountDlg = UEGlobal.GetUIMan().OpenDialog<DlgMount>(false);
                            childs[(int)MountType.MOUNT] = tempMountDlg;

                            if (tempMountDlg != null) {
                                tempMountDlg.InitDisPlayDataAndPanel((MountDisPlayType)selectIndex[(int)TabLevelEnum.FirstLevel]);
                            }

                            // The highlight moves to the mount tab so that it matches the dialog
                            // just opened in its place.
                            _secondLevelView.SelectAndScrollToCell((int)MountType.MOUNT, false, false);
                        }
                    }
                    break;
                case (int)MountType.MOUNTSLOT:
                    // This uses the same gate and fallback as the seal tab, with its own error
                    // text.
                    if (UEGlobal.GetMountSealMan() != null && UEGlobal.GetMountSealMan().GetFirstCanEquipMountId(MountDisPlayType.All) > 0) {
                        ReleaseChildPanel();
                        SetSelectIndex(TabLevelEnum.SecondLevel, (int)MountType.MOUNTSLOT);
                        DlgMountSealUpgrade tempDlgMountSealUpgrade = UEGlobal.GetUIMan().OpenDialog<DlgMountSealUpgrade>(false);
                        childs[index] = tempDlgMountSealUpgrade;

                        if (tempDlgMountSealUpgrade != null) {
                            tempDlgMountSealUpgrade.InitDisPlayDataAndPanel((MountDisPlayType)selectIndex[(int)TabLevelEnum.FirstLevel]);
                        }
                    }
                    else {
                        UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_SLOT_CAN_NOT_OPEN"), DlgTipMan.MessageType.ERROR);
                        if (_secondLevelView != null) {
                            // 如果系统本质上无法开启该系统，则回退到坐骑界面
                            ReleaseChildPanel();
                            SetSelectIndex(TabLevelEnum.SecondLevel, (int)MountType.MOUNT);

                            DlgMount tempMountDlg = UEGlobal.GetUIMan().OpenDialog<DlgMount>(false);
                            childs[(int)MountType.MOUNT] = tempMountDlg;

                            if (tempMountDlg != null) {
                                tempMountDlg.InitDisPlayDataAndPanel((MountDisPlayType)selectIndex[(int)TabLevelEnum.FirstLevel]);
                            }

                            _secondLevelView.SelectAndScrollToCell((int)MountType.MOUNT, false, false);
                        }
                    }
                    break;
                case (int)MountType.MOUNTCOMMONCULTIVATE:
                    ReleaseChildPanel();
                    // The three cultivate tabs share DlgCommonCultivate and differ only in storage
                    // type. Its Init gets the raw first-level index.
                    DlgCommonCultivate tempDlgCommonCultivate = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>(false);
                    SetSelectIndex(TabLevelEnum.SecondLevel, (int)MountType.MOUNTCOMMONCULTIVATE);
                    childs[index] = tempDlgCommonCultivate;
                    if (tempDlgCommonCultivate != null) {
                        tempDlgCommonCultivate.Init(UECommonCultivateDef.CultivateStorageType.MOUNT, selectIndex[(int)TabLevelEnum.FirstLevel]);
                    }
                    break;
                case (int)MountType.MOUNTCOMMONCULTIVATE1:
                    ReleaseChildPanel();
                    DlgCommonCultivate tempDlgCommonCultivate1 = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>(false);
                    SetSelectIndex(TabLevelEnum.SecondLevel, (int)MountType.MOUNTCOMMONCULTIVATE1);
                    childs[index] = tempDlgCommonCultivate1;
                    if (tempDlgCommonCultivate1 != null) {
                        tempDlgCommonCultivate1.Init(UECommonCultivateDef.CultivateStorageType.MOUNT1, selectIndex[(int)TabLevelEnum.FirstLevel]);
                    }
                    break;
                case (int)MountType.MOUNTCOMMONCULTIVATE2:
                    ReleaseChildPanel();
                    DlgCommonCultivate tempDlgCommonCultivate2 = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>(false);
                    SetSelectIndex(TabLevelEnum.SecondLevel, (int)MountType.MOUNTCOMMONCULTIVATE2);
                    childs[index] = tempDlgCommonCultivate2;
                    if (tempDlgCommonCultivate2 != null) {
                        tempDlgCommonCultivate2.Init(UECommonCultivateDef.CultivateStorageType.MOUNT2, selectIndex[(int)TabLevelEnum.FirstLevel]);
                    }
                    break;
                default:
                    // A second-level index with no matching case rebuilds the panel.
                    InitPanel();
                    break;
            }
        }
        else {
            // Without a valid stored first-level selection, the panel is rebuilt.
            InitPanel();
        }
    }
    
    /// <summary>
    /// 只选择二级页签
    /// </summary>
    /// <param name="SecondLevelIndex"></param>
    public void SelectPanelOnlySecondLevel(int SecondLevelIndex) {
        // Negative indexes are ignored. If no valid first-level tab is stored, the panel is
        // rebuilt first so that the second row exists before the selection is made.
        if(_firstLevelView != null && _secondLevelView != null && SecondLevelIndex >= 0) {
            if(selectIndex[(int)TabLevelEnum.FirstLevel] >= 0 && selectIndex[(int)TabLevelEnum.FirstLevel] < (int)MountDisPlayType.Count) {
                _secondLevelView.SelectAndScrollToCell(SecondLevelIndex, false, true);
            }
            else {
                InitPanel();
                _secondLevelView.SelectAndScrollToCell(SecondLevelIndex, false, true);
            }
        }
    }

    /// <summary>
    /// 跳转到指定界面
    /// </summary>
    /// <param name="FirstLevelIndex"></param>
    /// <param name="SecondLevelIndex"></param>
    public void SelectPanel(int FirstLevelIndex, int SecondLevelIndex) {
        if (_firstLevelView != null) {
            // The first row moves before the second because selecting a first-level tab rebuilds
            // the second row.
            _firstLevelView.SelectAndScrollToCell(FirstLevelIndex, false, true);

            if(_secondLevelView != null) {
                _secondLevelView.SelectAndScrollToCell(SecondLevelIndex, false, true);
            }
        }
    }

    /// <summary>
    /// 获取一级页签
    /// </summary>
    /// <param name="firstLeveIndex"></param>
    /// <returns></returns>
    public DlgGridCell GetFirstLevelTabByIndex(int firstLeveIndex) {
        if(_firstLevelView != null) {
            return _firstLevelView.GetCell(firstLeveIndex);
        }

        return null;
    }

    public DlgGridCell GetSecondLevelTabByIndex(int firstLevelSelectState, int secondLevelIndex) {
        // The second row is shared across display types. A cell is returned only when the first
        // row's current selection equals the given type; for any other type this returns null.
        if (_firstLevelView != null && _firstLevelView.CurSelectlIndex == firstLevelSelectState) {
            if (_secondLevelView != null) {
                return _secondLevelView.GetCell(secondLevelIndex);
            }
        }

        return null;
    }

    /// <summary>
    /// 红点刷新周期
    /// </summary>
    protected override void Tick() {
        base.Tick();

        if (redPointRefreshCounter != null) {
            // Frame time is truncated to whole milliseconds; for example, 0.0167 s adds 16.
            int deltaTimeMs = (int)(Time.deltaTime*1000);

            redPointRefreshCounter.IncCounter((uint)deltaTimeMs);
            // Once 500 ms have built up, the red dots are rebuilt and the counter starts again
            // from zero.
            if (redPointRefreshCounter.IsFull()) {
                RefreshRedPoint();
                redPointRefreshCounter.Reset(false);
            }
        }
    }

    /// <summary>
    /// 刷新红点
    /// </summary>
    private void RefreshRedPoint() {
        // Each pass starts from an empty map, so a button's entry reflects only this pass.
        mBtnDic.Clear();
        MountDisPlayType curType;
        // For each display type, each feature first loads tempBtns with its buttons and then
        // merges its result into them through SetRedPointDic. Second-level buttons of types other
        // than the current one come back null and are skipped.
        for (int i = 0, imax = (int)MountDisPlayType.Count; i < imax; i++) {
            curType = (MountDisPlayType)i;
            // 坐骑
            SetRedPointMountBtns(curType);
            SetRedPointDic(CanShowRedPointMount(curType), GetMountRedPointType());

            // 坐骑抽奖
            SetRedPointFreeMountLotteryBtns(curType);
            SetRedPointDic(CanShowRedPointFreeMountLottery(curType), GetFreeMountLotteryRedPointType());

            // 坐骑装备
            SetRedPointMountEquipBtns(curType);
            SetRedPointDic(CanShowRedPoinMountEquip(curType), GetMountEquipRedPointType());

            // 坐骑装备升级
            SetRedPointMountEquipUpgradeBtns(curType);
            SetRedPointDic(CanShowRedPointMountEquipUpgrade(curType), GetMountEquipUpgradeRedPointType());

            // 坐骑升阶
            SetRedPointMountUpgradeBtns(curType);
            SetRedPointDic(CanShowRedPointMountUpgrade(curType), GetMountUpgradeRedPointType());

            // 坐骑印记 
            SetRedPointMountCommonCultivateBtns(curType);
            SetRedPointDic(CanShowRedPointMountCommonCultivate(curType), GetMountCommonCultivateRedPointType());
            SetRedPointMountCommonCultivate1Btns(curType);
            SetRedPointDic(CanShowRedPointMountCommonCultivate1(curType), GetMountCommonCultivate1RedPointType());
            SetRedPointMountCommonCultivate2Btns(curType);
            SetRedPointDic(CanShowRedPointMountCommonCultivate2(curType), GetMountCommonCultivate2RedPointType());
        }
        // 显示红点
        ShowRedPoint();

    }

    /// <summary>
    /// 显示红点
    /// 只显示优先级较高的红点类型
    /// </summary>
    private void ShowRedPoint() {
        // Every button that got an entry this pass is sent its isShow value, including false,
        // together with the merged type.
        var dicEnum = mBtnDic.GetEnumerator();
        while (dicEnum.MoveNext()) {
            if (dicEnum.Current.Key != null) {
                dicEnum.Current.Key.ShowRedPoint(dicEnum.Current.Value.isShow, dicEnum.Current.Value.redPointType);
            }
        }
    }

    /// <summary>
    /// 统一设置tempBtns红点信息
    /// </summary>
    /// <param name="isShow"></param>
    /// <param name="type"></param>
    private void SetRedPointDic(bool isShow, DlgButton.RedPointType type) {
        if (tempBtns != null) {
            for (int i = 0; i < tempBtns.Count; i++) {
                if (tempBtns[i] != null) {
                    UERedPointMan.BtnState state;
                    // A button already seen this pass changes only when the new result is shown.
                    // Its fetched state takes the new type if nothing was shown yet, or if the new
                    // type has a higher enum value, and it is marked as shown. A hidden result
                    // never lowers the state.
                    if (mBtnDic.TryGetValue(tempBtns[i], out state)) {
                        if (isShow) {
                            // 之前已添加了true，考虑优先级
                            if (state.isShow) {
                                if (type > state.redPointType) {
                                    state.redPointType = type;
                                }
                            }
                            // 没有添加
                            else {
                                state.redPointType = type;
                            }

                            state.isShow = true;
                        }
                    }
                    else {
                        // The first result for a button is stored as it is, whether shown or not.
                        state = new UERedPointMan.BtnState();
                        state.isShow = isShow;
                        state.redPointType = type;

                        mBtnDic.Add(tempBtns[i], state);
                    }
                }
            }
        }
    }

    #region 坐骑
    bool CanShowRedPointMount(MountDisPlayType type) {
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null) {
            List<UIDataRedPointLevel> listRedPointLevel = UIDataUtil.GetLstRedPointLevel();
            int hostLv = UEGlobal.GetHostPlayerLevel();
            // The first row of the red-dot level table gates this check: if its mount_limit is
            // limited, no dot is shown.
            if (listRedPointLevel != null && listRedPointLevel.Count > 0 && UEGlobal.IsLimited(listRedPointLevel[0].mount_limit)) {
                return false;
            }

            UEHostMount mount = UEGlobal.GetHostUser().HostMount;
            List<UIDataMount> lstMount = UIDataUtil.GetLstMount();
            if (lstMount != null) {
                for (int i = 0; i < lstMount.Count; i++) {
                    if (lstMount[i] != null) {
                        int temp = (int)lstMount[i].tid;
                        // For All, every mount counts; otherwise only mounts whose disPlayType
                        // equals this type count. The first mount that can be time-activated or
                        // unlocked returns true.
                        if (type == MountDisPlayType.All) {
                            if (mount.CanMountBeTimeActive(temp) || mount.CanMountUnlock(temp)) {
                                return true;
                            }
                        }
                        else {
                            if (lstMount[i].disPlayType == (int)type) {
                                if (mount.CanMountBeTimeActive(temp) || mount.CanMountUnlock(temp)) {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 设置坐骑红点
    /// </summary>
    /// <param name="type"></param>
    void SetRedPointMountBtns(MountDisPlayType type) {
        tempBtns.Clear();
        int firstIndex = (int)type;
        // The first-level tab is picked by the display type's value. The second-level lookup is
        // null unless that type is the current selection.
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(firstIndex));

        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(firstIndex, (int)MountType.MOUNT));
    }

    /// <summary>
    /// 获取红点类型
    /// </summary>
    /// <returns></returns>
    DlgButton.RedPointType GetMountRedPointType() {
        // The mount dot is Yellow, while the equip, upgrade and cultivate dots are Red. When
        // several apply to one button, the higher enum value wins.
        return DlgButton.RedPointType.Yellow;
    }
    #endregion

    #region 坐骑抽奖
    bool CanShowRedPointFreeMountLottery(MountDisPlayType type) {
        SPECIAL_ID_CONFIG specialIdConfig = UEDataUtil.GetSpecialIDConfig();
        // The free lottery dot needs the player's level to reach mount_equip_unlock_level and
        // GetFirstCanEquipMountId for this type to be 0 or more. Only then is CanFreeLotteryMount
        // asked.
        if (specialIdConfig != null &&
            specialIdConfig.mount_equip_unlock_level <= UEGlobal.GetHostPlayerLevel() &&
            UEGlobal.GetMountSealMan() != null &&
            UEGlobal.GetMountSealMan().GetFirstCanEquipMountId(type) >= 0 &&
            UEGlobal.GetLottery() != null
            ) {
            return UEGlobal.GetLottery().CanFreeLotteryMount();
        }
        return false;
    }

    void SetRedPointFreeMountLotteryBtns(MountDisPlayType type) {
        tempBtns.Clear();
        int firstIndex = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(firstIndex));
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(firstIndex, (int)MountType.MOUNT));
        // Lottery dots go on the first-level tab, the mount tab and the seal tab.
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(firstIndex, (int)MountType.MOUNTCREST));
    }

    DlgButton.RedPointType GetFreeMountLotteryRedPointType() {
        return DlgButton.RedPointType.Yellow;
    }
    #endregion

    #region 坐骑装备
    bool CanShowRedPoinMountEquip(MountDisPlayType type) {
        UEHostMount hostMount = UEGlobal.GetHostMount();
        if (hostMount != null) {
            // If there is no host mount, the check reports true.
            return hostMount.isAnyMountHaveEmptySlot(type);
        }

        return true;
    }

    void SetRedPointMountEquipBtns(MountDisPlayType type) {
        tempBtns.Clear();
        int firstIndex = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(firstIndex));
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(firstIndex, (int)MountType.MOUNT));
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(firstIndex, (int)MountType.MOUNTCREST));
    }

    DlgButton.RedPointType GetMountEquipRedPointType() {
        return DlgButton.RedPointType.Red;
    }
    #endregion

    #region 坐骑装备的升级
    bool CanShowRedPointMountEquipUpgrade(MountDisPlayType type) {
        UEHostMount hostMount = UEGlobal.GetHostMount();
        if (hostMount != null) {
            return hostMount.isAnyMountEquipCanUpgrade(type);
        }

        return true;
    }

    void SetRedPointMountEquipUpgradeBtns(MountDisPlayType type) {
        tempBtns.Clear();
        int firstIndex = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(firstIndex));
        // Equip upgrade dots appear only on the first-level tab and the seal tab.
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(firstIndex, (int)MountType.MOUNTCREST));
    }

    DlgButton.RedPointType GetMountEquipUpgradeRedPointType() {
        return DlgButton.RedPointType.Red;
    }
    #endregion

    #region 坐骑的升阶
    bool CanShowRedPointMountUpgrade(MountDisPlayType type) {
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null) {
            List<UIDataRedPointLevel> listRedPointLevel = UIDataUtil.GetLstRedPointLevel();
            int hostLv = UEGlobal.GetHostPlayerLevel();
            // This uses the same level gate as the mount dot. After that, the first matching mount
            // that CanMountBeUpgraded returns true.
            if (listRedPointLevel != null && listRedPointLevel.Count > 0 && UEGlobal.IsLimited(listRedPointLevel[0].mount_limit)) {
                return false;
            }

            UEHostMount mount = UEGlobal.GetHostUser().HostMount;
            List<UIDataMount> lstMount = UIDataUtil.GetLstMount();
            if (lstMount != null) {
                for (int i = 0; i < lstMount.Count; i++) {
                    if (lstMount[i] != null) {
                        if (type == MountDisPlayType.All) {
                            int temp = (int)lstMount[i].tid;
                            if (mount.CanMountBeUpgraded(temp)) {
                                return true;
                            }
                        }
                        else {
                            if (lstMount[i].disPlayType == (int)type) {
                                int temp = (int)lstMount[i].tid;
                                if (mount.CanMountBeUpgraded(temp)) {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    void SetRedPointMountUpgradeBtns(MountDisPlayType type) {
        tempBtns.Clear();
        int firstIndex = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(firstIndex));

        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(firstIndex, (int)MountType.MOUNT));
    }


    DlgButton.RedPointType GetMountUpgradeRedPointType() {
        return DlgButton.RedPointType.Red;
    }
    #endregion

    #region 坐骑印记
    bool CanShowRedPointMountCommonCultivate(MountDisPlayType type) {
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null) {
            List<UIDataRedPointLevel> listRedPointLevel = UIDataUtil.GetLstRedPointLevel();
            int hostLv = UEGlobal.GetHostPlayerLevel();
            if (listRedPointLevel != null && listRedPointLevel.Count > 0 && UEGlobal.IsLimited(listRedPointLevel[0].mount_limit)) {
                return false;
            }

            List<UIDataMount> lstMount = UIDataUtil.GetLstMount();
            if (lstMount != null) {
                for (int i = 0; i < lstMount.Count; i++) {
                    if (lstMount[i] != null) {
                        if (type == MountDisPlayType.All) {
                            uint temp = lstMount[i].tid;
                            // For All, the cultivate check is given 0 as the display type; for a
                            // single type, it gets the mount's own disPlayType.
                            if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.MOUNT, temp, 0)) {
                                return true;
                            }
                        }
                        else {
                            if (lstMount[i].disPlayType == (int)type) {
                                uint temp = lstMount[i].tid;
                                if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.MOUNT, temp, lstMount[i].disPlayType)) {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    void SetRedPointMountCommonCultivateBtns(MountDisPlayType type) {
        tempBtns.Clear();
        int firstIndex = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(firstIndex));

        // The MOUNT cultivate dot goes on the first-level tab and the first cultivate tab.
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(firstIndex, (int)MountType.MOUNTCOMMONCULTIVATE));
    }


    DlgButton.RedPointType GetMountCommonCultivateRedPointType() {
        return DlgButton.RedPointType.Red;
    }

    bool CanShowRedPointMountCommonCultivate1(MountDisPlayType type) {
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null) {
            List<UIDataRedPointLevel> listRedPointLevel = UIDataUtil.GetLstRedPointLevel();
            int hostLv = UEGlobal.GetHostPlayerLevel();
            if (listRedPointLevel != null && listRedPointLevel.Count > 0 && UEGlobal.IsLimited(listRedPointLevel[0].mount_limit)) {
                return false;
            }

            List<UIDataMount> lstMount = UIDataUtil.GetLstMount();
            if (lstMount != null) {
                for (int i = 0; i < lstMount.Count; i++) {
                    if (lstMount[i] != null) {
                        if (type == MountDisPlayType.All) {
                            uint temp = lstMount[i].tid;
                            // This is the same scan as the MOUNT cultivate check, but against
                            // MOUNT1 storage.
                            if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.MOUNT1, temp, 0)) {
                                return true;
                            }
                        }
                        else {
                            if (lstMount[i].disPlayType == (int)type) {
                                uint temp = lstMount[i].tid;
                                if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.MOUNT1, temp, lstMount[i].disPlayType)) {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    void SetRedPointMountCommonCultivate1Btns(MountDisPlayType type) {
        tempBtns.Clear();
        int firstIndex = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(firstIndex));

        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(firstIndex, (int)MountType.MOUNTCOMMONCULTIVATE1));
    }


    DlgButton.RedPointType GetMountCommonCultivate1RedPointType() {
        return DlgButton.RedPointType.Red;
    }


    bool CanShowRedPointMountCommonCultivate2(MountDisPlayType type) {
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null) {
            List<UIDataRedPointLevel> listRedPointLevel = UIDataUtil.GetLstRedPointLevel();
            int hostLv = UEGlobal.GetHostPlayerLevel();
            if (listRedPointLevel != null && listRedPointLevel.Count > 0 && UEGlobal.IsLimited(listRedPointLevel[0].mount_limit)) {
                return false;
            }

            List<UIDataMount> lstMount = UIDataUtil.GetLstMount();
            if (lstMount != null) {
                for (int i = 0; i < lstMount.Count; i++) {
                    if (lstMount[i] != null) {
                        if (type == MountDisPlayType.All) {
                            uint temp = lstMount[i].tid;
                            // This is the same scan as the MOUNT cultivate check, but against
                            // MOUNT2 storage.
                            if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.MOUNT2, temp, 0)) {
                                return true;
                            }
                        }
                        else {
                            if (lstMount[i].disPlayType == (int)type) {
                                uint temp = lstMount[i].tid;
                                if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.MOUNT2, temp, lstMount[i].disPlayType)) {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    void SetRedPointMountCommonCultivate2Btns(MountDisPlayType type) {
        tempBtns.Clear();
        int firstIndex = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(firstIndex));

        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(firstIndex, (int)MountType.MOUNTCOMMONCULTIVATE2));
    }


    DlgButton.RedPointType GetMountCommonCultivate2RedPointType() {
        return DlgButton.RedPointType.Red;
    }

    #endregion
    public override void Close() {
        base.Close();
        
        // Closing the page also closes every child dialog and clears the stored selection.
        InitEmpty();
    }

	protected override void OnDestroy () 
	{
		base.OnDestroy();

        // Child dialogs are closed and the selection cleared when the page is destroyed as well.
        InitEmpty();
	}

    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        // The expected input is "first,second": for example, "1,2" selects first-level tab 1 and
        // then second-level tab 2. Fewer than two parts does nothing, extra parts are ignored, and
        // int.Parse throws on non-numeric text.
        string[] parms = str.Split(',');

        if (parms.Length >= (int)TabLevelEnum.Count)
        {
            int firstIndex = int.Parse(parms[(int)TabLevelEnum.FirstLevel]);
            int secondIndex = int.Parse(parms[(int)TabLevelEnum.SecondLevel]);

            // A first index outside the display types, or a negative second index, is dropped. The
            // second index has no upper bound here.
            if (firstIndex < 0 || firstIndex >= (int)MountDisPlayType.Count)
            {
                return;
            }

            if (secondIndex < 0)
            {
                return;
            }

            SelectPanel(firstIndex, secondIndex);
        }
    }
}
