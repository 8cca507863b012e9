/*
 * Runs a two-level tab panel for wings: the first level picks Wing or GodWing, and the second
 * level picks one of five pages. Each page is opened as a separate dialog through the UI manager
 * and kept in the child array. First-level selection rebuilds the second-level view. Second-level
 * selection closes the old child dialogs and opens the one for the chosen page, so selectIndex and
 * isFirstlevelTabChanged decide when a click is ignored. Before a tab switch leaves an open
 * refinement dialog on the quenching page, the code asks that dialog whether unsaved results block
 * the switch. Tick also refreshes red-point markers on the tab buttons every 500 ms.
 */
using System.Collections.Generic;

public class DlgWingMain : DlgPanel
{

    public DlgTabView wing_Tab;
    /// <summary>
    /// Holds one cell per first-level tab. indexLevelNum (2) gives the count, which matches
    /// FirstLevelTab.Count. Its cell index is the value stored in selectIndex[0].
    /// </summary>
    public DlgScrollView _firstLevelView;
    /// <summary>
    /// Rebuilt with WingTab.Count (5) cells each time a different first-level tab is chosen. Its
    /// cell index is a WingTab value and is stored in selectIndex[1].
    /// </summary>
    public DlgScrollView _secondLevelView;

    // 一级标签总数
    // wing按钮  godWing按钮
    private const int indexLevelNum = 2;

    // 帮助按钮
    public DlgButton HelpBtn;


    /// <summary>
    /// Cached by ReFreshQuenchingTab from the host wing's quenchable count. Selecting the quenching
    /// tab reads only this cached flag and does not query the host again.
    /// </summary>
    private bool isCanOpenQuenchingPage = false;

    // 一级按钮
    public enum FirstLevelTab
    {
        Wing,    // 翅膀按钮
        GodWing, // 神翼按钮
        Count, // 标签数
    }

    // 二级按钮
    public enum WingTab
    {
        WingTrain,       // 翅膀锻炼
        WingQuenching,          // 翅膀淬炼

        /// <summary>
        /// The numeric values 0..4 of these entries are used as second-level cell indices. The
        /// red-point setters use the literals 0 to 4 for the same positions, so reordering the enum
        /// moves tabs and markers apart.
        /// </summary>
        WingCommonCultivate,    //翅膀培养多个栏位的时候修改为这样
        WingCommonCultivate1,   //使用更新后的wing_cultivate_info_色定义的栏位信息
        WingCommonCultivate2,
        Count,          // 标签数
    }

    // 一级选项卡索引（暂防止连续3次+ 进入相同一级标题 二级标题页面刷新两次）
    private int[] selectIndex = new int[] { -1, -1 };   // { 一级索引 , 二级索引 }

    // 记录第几层级的标签点击事件是否被触发（暂防止连续3次+ 进入相同一级标题 二级标题页面刷新两次）
    private bool isFirstlevelTabChanged = true;

    // 子面板。根据tab触发不同子面板
    private DlgPanel[] childs = new DlgPanel[(int)FirstLevelTab.Count * (int)WingTab.Count];

    //返回红点刷新周期
    private const int redPointRefreshPeriod = 500;

    //红点刷新
    private UECounter redPointRefreshCounter = new UECounter();

    //计算界面按钮的显示状态，和前置按钮的临时列表（避免每帧产生GC，而设定成成员变量）
    private Dictionary<DlgButton, UERedPointMan.BtnState> mBtnDic = new Dictionary<DlgButton, UERedPointMan.BtnState>();
    /// <summary>
    /// Holds the two buttons (first-level tab and second-level tab) for one red-point category.
    /// Each SetRedPoint*Btns call clears and refills it before SetRedPointDic reads it.
    /// </summary>
    private List<DlgButton> tempBtns = new List<DlgButton>();


    public override void OnPostInit()
    {
        base.OnPostInit();

        //初始化红点刷新
        redPointRefreshCounter.period = redPointRefreshPeriod;
        // The counter is reset and unpaused here, so the first red-point refresh comes one full
        // period after init rather than on the first Tick.
        redPointRefreshCounter.Reset();
        redPointRefreshCounter.pause = false;

        // InitPanel must run before the help button is wired. It closes leftover child dialogs and
        // resets selection, and that reset gives the first-level view its first, non-ignored
        // select.
        InitPanel();


        if (HelpBtn != null)
        {
            HelpBtn.SetOnClickCallback(HelpBtnOnClick);
        }


    }
    // 初始化空标签（关闭所有子面板，重置标签状态）
    private void InitEmpty()
    {
        // 清理掉老的面板
        ReleaseChildPanel();
        // 初始化选项卡和一级标签的索引（暂防止连续3次+ 进入相同一级标题 二级标题页面刷新两次）
        ResetSelectState();

    }
    /// <summary>
    /// Initialization order matters. Old children are released and selection is reset first, then
    /// the first-level cells are built. The quenching tab is grayed or ungrayed against the current
    /// second-level cells, and the unlock manager is applied last to whatever tabs now exist.
    /// </summary>
    private void InitPanel()
    {
        InitEmpty();
        // 设置一级tab数据
        if (_firstLevelView != null)
        {
            _firstLevelView.Init(indexLevelNum, OnFirstLevelTabCellCreate, OnFirstLevelTabCellSelect);
            _firstLevelView.UpdateView();
        }
        // The second-level view may not have been built yet at this point. If so, GetCell returns
        // no quenching cell and this call does nothing.
        ReFreshQuenchingTab();

        UpdateUnlockState();

    }
    /// <summary>
    /// Grays the quenching second-level cell when the host has no wing that can be quenched for
    /// WING_UI_TYPE.All, and stores the result in isCanOpenQuenchingPage. It returns early when
    /// either tab view or the cell is missing. It has to be called after every second-level
    /// rebuild, because the rebuild creates fresh cells.
    /// </summary>
    public void ReFreshQuenchingTab()
    {
        DlgGridCell item = null;
        bool hasFirstLevelView = false;
        if (_firstLevelView != null)
        {
            hasFirstLevelView = true;
            if (_secondLevelView != null)
            {
                // The cell is looked up by the WingTab value, so this depends on WingQuenching (1)
                // being the second cell of the current build.
                item = _secondLevelView.GetCell((int)WingTab.WingQuenching);
            }
        }
        if (item == null)
        {
            return;
        }

        if (hasFirstLevelView)
        {
            UEHostWing hostWing = UEGlobal.GetHostUser().HostWing;
            if (hostWing != null)
            {
                // A count of 0 both grays the tab and later makes a click on it show a notice
                // instead of opening the page. With no host wing, both outcomes are forced off the
                // same way.
                isCanOpenQuenchingPage = (hostWing.GetCanQuenchingNum(WING_UI_TYPE.All) > 0);
                item.SetGray(!isCanOpenQuenchingPage);
            }
            else
            {
                isCanOpenQuenchingPage = false;
                item.SetGray(true);
            }
        }
        else
        {
            item.SetGray(false);
        }
    }
    /// <summary>
    /// The unlock manager checks this whole panel. It is called again after every rebuild so that
    /// newly created tab cells also get their locked state.
    /// </summary>
    private void UpdateUnlockState()
    {
        //更新启用标签的状态
        UIUnlockMan unlockMan = UIUnlockMan.GetInstance();
        if (null != unlockMan)
        {
            unlockMan.CheckLock(this);
        }
    }

    // 帮助按钮触发
    private void HelpBtnOnClick()
    {
    }

    // 清理掉子面板
    private void ReleaseChildPanel()
    {
        // Closes and forgets every child dialog this panel opened. The slots are nulled so a later
        // release does not close the same dialog twice.
        for (int i = 0; i < childs.Length; ++i)
        {
            if (null != childs[i])
            {
                childs[i].Close();
                childs[i] = null;
            }
        }

        // 暂临时处理：wing页面和淬炼页面退出时会有资源驻留
        UEGlobal.GetUIMan().CloseDialog<DlgWing>();
        // DlgWing and DlgWingRefinement are also closed through the UI manager whether or not they
        // sit in the child array. A dialog opened elsewhere is therefore closed too.
        UEGlobal.GetUIMan().CloseDialog<DlgWingRefinement>();
    }


    /// <summary>
    /// Sets both selection indices to -1 and marks the first level as changed. After this, the next
    /// first-level select cannot match the stored index and is not ignored, and the next
    /// second-level select is not treated as a repeat.
    /// </summary>
    private void ResetSelectState()
    {
        if (selectIndex != null)
        {
            for (int i = 0, length = selectIndex.Length; i < length; i++)
            {
                selectIndex[i] = -1;
            }
        }
        // Forcing this flag true lets the first second-level click after a reset go through even
        // if it carries the same index as before.
        isFirstlevelTabChanged = true;
    }
    /// <summary>
    /// Index 0 is the first level and index 1 is the second level. Any other index, or a null
    /// array, is ignored.
    /// </summary>
    private void SetSelectIndex(int Index, int IndexValue)
    {
        if ((selectIndex != null) && (Index >= 0) && (Index < selectIndex.Length))
        {
            if (Index == 0)
            {
                if (selectIndex[0] != IndexValue)
                {
                    // Only a real change of first-level tab re-arms the flag. Re-storing the same
                    // first-level value keeps the repeat check for second-level clicks active.
                    isFirstlevelTabChanged = true;
                }
                selectIndex[0] = IndexValue;
            }
            else if (Index == 1)
            {
                // The second-level value is stored without touching the flag. The repeat check in
                // OnSecondLevelTabCellSelect compares against this value.
                selectIndex[1] = IndexValue;
            }
        }
    }

    #region <第一层级tab相关方法>


    // 初始化第一层级tab显示  状态--> 0:翅膀  1:神翼
    private void OnFirstLevelTabCellCreate(DlgGridCell item, int index)
    {
        // Cells that are not DlgTabCell are left without a label. Indices other than the two tabs
        // also get no label.
        DlgTabCell _tabCell = item as DlgTabCell;
        if (_tabCell != null)
        {
            switch (index)
            {
                case (int)FirstLevelTab.Wing:
                    _tabCell.Init(UEGlobal.GetString("WINGQUENCHING_FIRSTLEVEL_TAB1"));
                    break;

                case (int)FirstLevelTab.GodWing:
                    _tabCell.Init(UEGlobal.GetString("WINGQUENCHING_FIRSTLEVEL_TAB2"));
                    break;
            }
        }
    }
    // 第一层级tab点击
    private void OnFirstLevelTabCellSelect(DlgGridCell item, int index)
    {
        // Ignores a click on the already-selected first-level tab. Otherwise it may refuse the
        // switch because of unsaved refinement results. Then it stores the new index, rebuilds all
        // five second-level cells, and refreshes the quenching gray state and the unlock state.
        FirstLevelTab _firstLevelTab = (FirstLevelTab)index;

        // 尽量避免连续3次+点击相同     父级页签（暂防止二级标题页面刷新两次）
        if (index == selectIndex[0])
        {
            return;
        }

        switch (_firstLevelTab)
        {
            case FirstLevelTab.Wing:
                DlgWingRefinement mWingRef = UIManager.Instance.GetDialog<DlgWingRefinement>();

                // The save check only applies while the quenching page is the current second-level
                // tab and its dialog is open. A true result from CheckNeedToSave means the switch
                // is blocked and the dialog is told which tab was requested.
                if (mWingRef != null && selectIndex[1] == (int)WingTab.WingQuenching && mWingRef.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, (int)FirstLevelTab.Wing, 0))
                {
                    if (_firstLevelView != null)
                    {
                        // Puts the visual selection back on the previously stored first-level tab.
                        // False is passed so the select callback does not run again.
                        _firstLevelView.SelectCell(selectIndex[0], false);
                    }
                    return;
                }

                // Stored before the second-level view is rebuilt, because
                // OnSecondLevelTabCellCreate reads selectIndex[0] to decide how to label each
                // cell.
                SetSelectIndex(0, (int)FirstLevelTab.Wing);


                if (_secondLevelView != null)
                {
                    // Re-initializing the view recreates its cells and calls
                    // OnSecondLevelTabCellCreate for each index 0..4. That is why
                    // ReFreshQuenchingTab must follow.
                    _secondLevelView.Init((int)WingTab.Count, OnSecondLevelTabCellCreate, OnSecondLevelTabCellSelect);
                    _secondLevelView.UpdateView();
                }
                // Runs after the rebuild so the gray state lands on the new quenching cell.
                ReFreshQuenchingTab();

                break;

            case FirstLevelTab.GodWing:
                DlgWingRefinement mWingRef1 = UIManager.Instance.GetDialog<DlgWingRefinement>();

                if (mWingRef1 != null && selectIndex[1] == (int)WingTab.WingQuenching && mWingRef1.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, (int)FirstLevelTab.GodWing, 0))
                {
                    if (_firstLevelView != null)
                    {
                        _firstLevelView.SelectCell(selectIndex[0], false);
                    }
                    return;
                }

                SetSelectIndex(0, (int)FirstLevelTab.GodWing);

                if (_secondLevelView != null)
                {
                    _secondLevelView.Init((int)WingTab.Count, OnSecondLevelTabCellCreate, OnSecondLevelTabCellSelect);
                    _secondLevelView.UpdateView();
                }
                ReFreshQuenchingTab();

                break;

            default:
                // An index outside both tabs rebuilds the whole panel from an empty state.
                InitPanel();
                break;
        }
        // Runs after every path that does not return early, including the rebuild paths.
        UpdateUnlockState();
    }
    #endregion

    #region <通用方法>

    // 初始化第二层级tab显示  index --> WingTab   状态：selectIndex[0]==(int)FirstLevelTab.Wing  初始化wing显示的二级标签页面  index=>wing页面的第二层级索引值
    private void OnSecondLevelTabCellCreate(DlgGridCell item, int index)
    {
        DlgTabCell _tabCell = item as DlgTabCell;
        if (_tabCell != null)
        {
            // Both first-level tabs use the same five label keys. The WingTab index selects one
            // key per cell, and indices outside 0..4 stay unlabeled.
            if (selectIndex[0] == (int)FirstLevelTab.Wing)  // 翅膀菜单被选中
            {
                switch ((WingTab)index)
                {
                    case WingTab.WingTrain:
                        _tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB1"));
                        break;

                    case WingTab.WingQuenching:
                        _tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB2"));
                        break;

                    case WingTab.WingCommonCultivate:
                        _tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB3"));
                        break;

                    case WingTab.WingCommonCultivate1:
                        _tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB4"));
                        break;

                    case WingTab.WingCommonCultivate2:
                        _tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB5"));
                        break;
                    default:
                        break;
                }

            }
            // 神翼菜单被选中
            else if (selectIndex[0] == (int)FirstLevelTab.GodWing)
            {
                switch ((WingTab)index)
                {
                    case WingTab.WingTrain:
                        _tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB1"));
                        break;

                    case WingTab.WingQuenching:
                        _tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB2"));
                        break;

                    case WingTab.WingCommonCultivate:
                        _tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB3"));
                        break;

                    case WingTab.WingCommonCultivate1:
                        _tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB4"));
                        break;

                    case WingTab.WingCommonCultivate2:
                        _tabCell.Init(UEGlobal.GetString("WINGQUENCHING_TAB5"));
                        break;

                    default:
                        break;
                }

            }
            else
            {
                // With no first-level tab selected (index -1), the cell is not labeled. Instead,
                // all child dialogs are released and the selection is reset.
                InitEmpty();
            }


        }
    }

    // 第二层级tab触发  index --> WingTab
    private void OnSecondLevelTabCellSelect(DlgGridCell item, int index)
    {
        // 只有第一层级不变时候 第二层级tab不做重复触发
        if (!isFirstlevelTabChanged)
        {
            // A click on the current second-level tab is ignored only when the first level did not
            // change since the last second-level selection. The first second-level select after a
            // first-level change always goes through.
            if (index == selectIndex[1])
            {
                return;
            }
        }
        else
        {
            // Consumes the flag, so the next click at the same index under the same first-level
            // tab counts as a repeat.
            isFirstlevelTabChanged = false;
        }

        // WING页面
        if (selectIndex[0] == (int)FirstLevelTab.Wing)
        {
            switch ((WingTab)index)
            {
                // WING->锻炼
                case WingTab.WingTrain:
                    // 暂临时处理：淬炼未保存时候退出会资源驻留 关闭面板修改标签状态
                    DlgWingRefinement mWingRef = UIManager.Instance.GetDialog<DlgWingRefinement>();

                    // Leaving the quenching page with unsaved refinement results is blocked. The
                    // visual selection returns to the quenching cell without firing the callback
                    // again.
                    if (mWingRef != null && selectIndex[1] == (int)WingTab.WingQuenching && mWingRef.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, (int)FirstLevelTab.Wing, 0))
                    {
                        if (_secondLevelView != null)
                        {
                            _secondLevelView.SelectCell((int)WingTab.WingQuenching, false);
                        }
                        return;
                    }

                    // The old child dialogs are closed before the new page opens and before the
                    // new second-level index is stored.
                    ReleaseChildPanel();
                    // 暂临时处理：设定标签在干净环境下再设定

                    SetSelectIndex(1, (int)WingTab.WingTrain);

                    // The opened dialog is recorded in the child slot of the WingTab index, so the
                    // next release closes it.
                    DlgWing _dlgWing = UEGlobal.GetUIMan().OpenDialog<DlgWing>();
                    if (_dlgWing != null)
                    {
                        childs[index] = _dlgWing;
                        // The display type given to the dialog is what separates the Wing page
                        // from the GodWing page, since both use the same dialog type.
                        _dlgWing.InitWingDisPlayType(WING_UI_TYPE.Wing);
                    }

                    break;


                // WING->淬炼
                case WingTab.WingQuenching:
                    // 将要切换的页面是可以显示界面
                    if (isCanOpenQuenchingPage == true)
                    {
                        // Defaults to 0 when no DlgWing dialog is open.
                        int curSelectWing = 0;
                        //重新打开的时候跳转到上次选中特定eWing页面
                        DlgWing curDlgWing = UEGlobal.GetUIMan().GetDialog<DlgWing>();
                        if (null != curDlgWing)
                        {
                            // The wing selected in the training dialog is read here, before
                            // ReleaseChildPanel closes that dialog. The refinement dialog can then
                            // open on the same wing. Swapping these steps would lose the
                            // selection.
                            curSelectWing = curDlgWing.mCurSelWingID;
                        }
                        // After the release, both DlgWing and DlgWingRefinement are closed, so the
                        // refinement dialog opened next starts fresh.
                        ReleaseChildPanel();
                        //设定标签在干净环境下再设定
                        SetSelectIndex(1, (int)WingTab.WingQuenching);
                        DlgWingRefinement _dlgWingQuenching = UEGlobal.GetUIMan().OpenDialog<DlgWingRefinement>();
                        if (_dlgWingQuenching != null)
                        {
                            childs[index] = _dlgWingQuenching;
                            _dlgWingQuenching.InitWingDisPlayType(WING_UI_TYPE.Wing, true);
                            // Called after InitWingDisPlayType, so the wing is chosen within the
                            // display type that was just set.
                            _dlgWingQuenching.SelectWing(curSelectWing);
                        }
                    }
                    // 将要切换的页面不可以显示界面
                    else
                    {
                        // When the cached flag is false, nothing is released or opened. The user
                        // sees an error notice and the selection goes back to the stored
                        // second-level tab.
                        UEGlobal.ShowNotify(UEGlobal.GetString("WINGQUENCHING_NOTOPEN"), DlgTipMan.MessageType.ERROR, false);
                        if (_secondLevelView != null)
                        {
                            // Passing false restores the previous cell without running this
                            // callback again, so selectIndex[1] stays unchanged.
                            _secondLevelView.SelectCell(selectIndex[1], false);
                        }
                        return;
                    }
                    break;


                // WING->通用培养
                case WingTab.WingCommonCultivate:
                    // 暂临时处理：淬炼未保存时候退出会资源驻留 关闭面板修改标签状态
                    DlgWingRefinement mWingRef1 = UIManager.Instance.GetDialog<DlgWingRefinement>();

                    if (mWingRef1 != null && selectIndex[1] == (int)WingTab.WingQuenching && mWingRef1.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, (int)FirstLevelTab.Wing, 0))
                    {
                        if (_secondLevelView != null)
                        {
                            _secondLevelView.SelectCell((int)WingTab.WingQuenching, false);
                        }
                        return;
                    }

                    ReleaseChildPanel();

                    // Here the dialog is stored in the child slot even when OpenDialog returns
                    // null. Init is only called on a non-null dialog.
                    DlgCommonCultivate dlgWingCommonCultivate = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>();
                    SetSelectIndex(1, (int)WingTab.WingCommonCultivate);
                    childs[index] = dlgWingCommonCultivate;
                    if (dlgWingCommonCultivate != null)
                    {
                        // WING is the storage type for this page. The second argument is 0 for the
                        // Wing tab and 1 for the GodWing tab, as the GodWing branch below shows.
                        dlgWingCommonCultivate.Init(UECommonCultivateDef.CultivateStorageType.WING, 0);
                    }
                    break;


                //暂时换成独立资源
                case WingTab.WingCommonCultivate1:
                    // 暂临时处理：淬炼未保存时候退出会资源驻留 关闭面板修改标签状态
                    DlgWingRefinement mWingRef2 = UIManager.Instance.GetDialog<DlgWingRefinement>();

                    if (mWingRef2 != null && selectIndex[1] == (int)WingTab.WingQuenching && mWingRef2.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, (int)FirstLevelTab.Wing, 0))
                    {
                        if (_secondLevelView != null)
                        {
                            _secondLevelView.SelectCell((int)WingTab.WingQuenching, false);
                        }
                        return;
                    }

                    ReleaseChildPanel();

                    DlgCommonCultivate dlgWingCommonCultivate1 = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>();

                    SetSelectIndex(1, (int)WingTab.WingCommonCultivate1);

                    childs[index] = dlgWingCommonCultivate1;

                    if (dlgWingCommonCultivate1 != null)
                    {
                        // The three cultivate pages share one dialog type and differ only by
                        // storage type: WING, WING1 or WING2.
                        dlgWingCommonCultivate1.Init(UECommonCultivateDef.CultivateStorageType.WING1, 0);
                    }
                    break;

                //暂时换成独立资源
                case WingTab.WingCommonCultivate2:
                    // 暂临时处理：淬炼未保存时候退出会资源驻留 关闭面板修改标签状态
                    DlgWingRefinement mWingRef3 = UIManager.Instance.GetDialog<DlgWingRefinement>();

                    if (mWingRef3 != null && selectIndex[1] == (int)WingTab.WingQuenching && mWingRef3.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, (int)FirstLevelTab.Wing, 0))
                    {
                        if (_secondLevelView != null)
                        {
                            _secondLevelView.SelectCell((int)WingTab.WingQuenching, false);
                        }
                        return;
                    }

                    ReleaseChildPanel();

                    DlgCommonCultivate dlgWingCommonCultivate2 = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>();

                    SetSelectIndex(1, (int)WingTab.WingCommonCultivate2);

                    childs[index] = dlgWingCommonCultivate2;

                    if (dlgWingCommonCultivate2 != null)
                    {
                        dlgWingCommonCultivate2.Init(UECommonCultivateDef.CultivateStorageType.WING2, 0);
                    }
                    break;


                default:
                    InitPanel();
                    break;
            }
        }
        // GOD WING页面
        else if (selectIndex[0] == (int)FirstLevelTab.GodWing)
        {
            switch ((WingTab)index)
            {

                // GOD WING->训练
                case WingTab.WingTrain:
                    // 暂临时处理：淬炼未保存时候退出会资源驻留 关闭面板修改标签状态
                    DlgWingRefinement mWingRef = UIManager.Instance.GetDialog<DlgWingRefinement>();

                    if (mWingRef != null && selectIndex[1] == (int)WingTab.WingQuenching && mWingRef.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, (int)FirstLevelTab.GodWing, 0))
                    {
                        if (_secondLevelView != null)
                        {
                            _secondLevelView.SelectCell((int)WingTab.WingQuenching, false);
                        }
                        return;
                    }

                    ReleaseChildPanel();
                    // 暂临时处理：设定标签在干净环境下再设定

                    SetSelectIndex(1, (int)WingTab.WingTrain);

                    DlgWing _dlgWing = UEGlobal.GetUIMan().OpenDialog<DlgWing>();
                    if (_dlgWing != null)
                    {
                        childs[index] = _dlgWing;
                        // Same as the Wing branch, except the display type is GodWing and the save
                        // check reports GodWing as the requested first-level tab.
                        _dlgWing.InitWingDisPlayType(WING_UI_TYPE.GodWing);
                    }

                    break;


                // GOD WING->淬炼
                case WingTab.WingQuenching:
                    // 将要切换的页面是可以显示界面
                    if (isCanOpenQuenchingPage == true)
                    {
                        int curSelectWing = 0;
                        //重新打开的时候跳转到上次选中特定eWing页面
                        DlgWing curDlgWing = UEGlobal.GetUIMan().GetDialog<DlgWing>();
                        if (null != curDlgWing)
                        {
                            curSelectWing = curDlgWing.mCurSelWingID;
                        }

                        ReleaseChildPanel();
                        // 设定标签在干净环境下再设定
                        SetSelectIndex(1, (int)WingTab.WingQuenching);
                        DlgWingRefinement _dlgWingQuenching = UEGlobal.GetUIMan().OpenDialog<DlgWingRefinement>();
                        if (_dlgWingQuenching != null)
                        {
                            childs[index] = _dlgWingQuenching;
                            // The wing id is read from the DlgWing dialog just as in the Wing
                            // branch, and it is also read before the release closes that dialog.
                            _dlgWingQuenching.InitWingDisPlayType(WING_UI_TYPE.GodWing, true);
                            _dlgWingQuenching.SelectWing(curSelectWing);
                        }
                    }
                    // 将要切换的页面不可以显示界面
                    else
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("WINGQUENCHING_NOTOPEN"), DlgTipMan.MessageType.ERROR, false);
                        if (_secondLevelView != null)
                        {
                            _secondLevelView.SelectCell(selectIndex[1], false);
                        }
                        return;
                    }
                    break;

                // GOD WING->通用培养
                case WingTab.WingCommonCultivate:
                    // 暂临时处理：淬炼未保存时候退出会资源驻留 关闭面板修改标签状态
                    DlgWingRefinement mWingRef1 = UIManager.Instance.GetDialog<DlgWingRefinement>();

                    if (mWingRef1 != null && selectIndex[1] == (int)WingTab.WingQuenching && mWingRef1.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, (int)FirstLevelTab.GodWing, 0))
                    {
                        if (_secondLevelView != null)
                        {
                            _secondLevelView.SelectCell((int)WingTab.WingQuenching, false);
                        }
                        return;
                    }

                    ReleaseChildPanel();

                    DlgCommonCultivate dlgGodWingCommonCultivate = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>();
                    SetSelectIndex(1, (int)WingTab.WingCommonCultivate);
                    childs[index] = dlgGodWingCommonCultivate;
                    if (dlgGodWingCommonCultivate != null)
                    {
                        // The 1 here, against 0 in the Wing branch, is the only thing that
                        // separates the GodWing cultivate page from the Wing one.
                        dlgGodWingCommonCultivate.Init(UECommonCultivateDef.CultivateStorageType.WING, 1);
                    }
                    break;


                //暂时换成独立资源
                case WingTab.WingCommonCultivate1:
                    // 暂临时处理：淬炼未保存时候退出会资源驻留 关闭面板修改标签状态
                    DlgWingRefinement mWingRef2 = UIManager.Instance.GetDialog<DlgWingRefinement>();

                    if (mWingRef2 != null && selectIndex[1] == (int)WingTab.WingQuenching && mWingRef2.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, (int)FirstLevelTab.GodWing, 0))
                    {
                        if (_secondLevelView != null)
                        {
                            _secondLevelView.SelectCell((int)WingTab.WingQuenching, false);
                        }
                        return;
                    }


                    ReleaseChildPanel();

                    DlgCommonCultivate dlgGodWingCommonCultivate1 = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>();

                    SetSelectIndex(1, (int)WingTab.WingCommonCultivate1);

                    childs[index] = dlgGodWingCommonCultivate1;

                    if (dlgGodWingCommonCultivate1 != null)
                    {
                        dlgGodWingCommonCultivate1.Init(UECommonCultivateDef.CultivateStorageType.WING1, 1);
                    }
                    break;


                //暂时换成独立资源
                case WingTab.WingCommonCultivate2:
                    // 暂临时处理：淬炼未保存时候退出会资源驻留 关闭面板修改标签状态
                    DlgWingRefinement mWingRef3 = UIManager.Instance.GetDialog<DlgWingRefinement>();

                    if (mWingRef3 != null && selectIndex[1] == (int)WingTab.WingQuenching && mWingRef3.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, (int)FirstLevelTab.GodWing, 0))
                    {
                        if (_secondLevelView != null)
                        {
                            _secondLevelView.SelectCell((int)WingTab.WingQuenching, false);
                        }
                        return;
                    }

                    ReleaseChildPanel();

                    DlgCommonCultivate dlgGodWingCommonCultivate2 = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>();

                    SetSelectIndex(1, (int)WingTab.WingCommonCultivate2);

                    childs[index] = dlgGodWingCommonCultivate2;

                    if (dlgGodWingCommonCultivate2 != null)
                    {
                        dlgGodWingCommonCultivate2.Init(UECommonCultivateDef.CultivateStorageType.WING2, 1);
                    }
                    break;

                default:
                    InitPanel();
                    break;
            }
        }
        else
        {
            // With selectIndex[0] at -1 or any other unknown value, the panel is rebuilt from
            // empty instead of opening a page.
            InitPanel();
        }
    }
    #endregion

    // 外层页面调用接口，用于选中指定一级标签、二级标签（暂不考虑超过三组的嵌套情况）
    public void SelectPanel(int FirstLevelIndex, int SecondLevelIndex)
    {
        // 暂临时处理：判断tab数字范围是否合理
        if (_firstLevelView != null && _secondLevelView != null && FirstLevelIndex >= 0 && FirstLevelIndex < indexLevelNum && SecondLevelIndex >= 0)
        {
            // Jumps to a given first-level and second-level tab. It requires both views, a
            // first-level index below 2 and a non-negative second-level index. It still asks an
            // open refinement dialog on the quenching page whether unsaved results block the jump.
            DlgWingRefinement mWingRef = UIManager.Instance.GetDialog<DlgWingRefinement>();

            if (mWingRef != null && selectIndex[1] == (int)WingTab.WingQuenching && mWingRef.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.SwitchTab, FirstLevelIndex, SecondLevelIndex))
            {
                return;
            }

            // Only second-level 0 and 1 are handled. For SelectPanel(1, 0), the old panels are
            // released, selection is reset to -1, and first-level cell 1 is selected with its
            // callback. That select rebuilds the second level, and the view's own handling decides
            // which second-level tab opens. Second-level values of 2 or more do nothing here.
            if (SecondLevelIndex == 0 && SecondLevelIndex < (int)WingTab.Count && SecondLevelIndex >= 0)
            {
                // 清理掉老的面板
                ReleaseChildPanel();
                // 初始化选项卡和一级标签的索引 （暂防止连续3次+ 进入相同一级标题 二级标题页面刷新两次）
                ResetSelectState();
                // The reset just before this call makes selectIndex[0] equal to -1, so the
                // first-level callback cannot ignore this as a repeat click.
                _firstLevelView.SelectCell(FirstLevelIndex, true);

            }
            else if (SecondLevelIndex == 1 && SecondLevelIndex < (int)WingTab.Count && SecondLevelIndex >= 0)
            {
                // 清理掉老的面板
                ReleaseChildPanel();
                // 初始化选项卡和一级标签的索引（暂防止连续3次+ 进入相同一级标题 二级标题页面刷新两次）
                ResetSelectState();
                _firstLevelView.SelectCell(FirstLevelIndex, true);
                // For SelectPanel(0, 1), first-level 0 is selected and its second level is
                // rebuilt. The quenching gray state and unlock state are refreshed, and then cell
                // 1 is selected with its callback. That callback opens the quenching page only if
                // isCanOpenQuenchingPage was just set to true.
                ReFreshQuenchingTab();
                UpdateUnlockState();
                // Runs last, after the refresh, so the quenching check reads the cached flag for
                // the newly built cells.
                _secondLevelView.SelectCell(SecondLevelIndex, true);
            }
        }
    }

    // 获取翅膀一级标签tab
    public DlgGridCell GetFirstLevelTabByIndex(int firstLeveIndex)
    {
        // Returns null when the first-level view is missing. The red-point code skips null
        // buttons.
        if (_firstLevelView != null)
        {
            return _firstLevelView.GetCell(firstLeveIndex);
        }

        return null;
    }

    // 获取翅膀某一级页面下的二级标签
    public DlgGridCell GetSecondLevelTabByIndex(int firstLevelSelectState, int secondLevelIndex)
    {
        // Second-level cells exist only for the first-level tab currently shown, so a request for
        // the other first-level tab returns null. Red points are therefore placed on second-level
        // tabs only under the selected first-level tab.
        if (_firstLevelView != null && _firstLevelView.CurSelectlIndex == firstLevelSelectState && _secondLevelView != null)
        {
            return _secondLevelView.GetCell(secondLevelIndex);
        }

        return null;
    }
    #region 红点处理
    /// <summary>
    /// Adds frame time to the counter and refreshes red points once the counter reports full, then
    /// resets it.
    /// </summary>
    protected override void Tick()
    {
        base.Tick();

        //定时刷新红点
        if (null != redPointRefreshCounter)
        {
            // Frame time in seconds is turned into whole milliseconds and truncated. For example,
            // 0.0166 s becomes 16, so a refresh comes after about 32 such frames.
            int delta = (int)(UnityEngine.Time.deltaTime * 1000);
            redPointRefreshCounter.IncCounter((uint)delta);

            if (redPointRefreshCounter.IsFull())
            {
                RefreshRedPoint();
                redPointRefreshCounter.Reset();
            }
        }
    }
    /// <summary>
    /// 刷新红点
    /// </summary>
    private void RefreshRedPoint()
    {
        // The dictionary is cleared once per refresh, not per display type. State built for the
        // Wing type is still present while the GodWing type is processed, and ShowRedPoint applies
        // the whole dictionary each time.
        mBtnDic.Clear();

        // The loop casts each first-level index to WING_UI_TYPE, and the same number is used as
        // the first-level cell index in the setters. This relies on those two numberings matching
        // for 0 and 1.
        int tCount = (int)FirstLevelTab.Count;
        for (int i = 0; i < tCount; i++)
        {
            WING_UI_TYPE tType = (WING_UI_TYPE)i;
            SetRedPointWingBtns(tType);
            // Each category first fills tempBtns and then merges its result into the shared
            // dictionary. The first-level tab collects the results of all six categories for that
            // type, while each second-level tab gets only its own categories.
            SetRedPointDic(CanShowRedPointWing(tType), GetWingRedPointType());

            SetRedPointWingQuechingBtns(tType);
            SetRedPointDic(CanShowRedPointWingQueching(tType), GetWingQuechingRedPointType());

            SetRedPointWingUpgradeBtns(tType);
            SetRedPointDic(CanShowRedPointWingUpgrade(tType), GetWingUpradeRedPointType());

            SetRedPointWingCommonCultivateBtns(tType);
            SetRedPointDic(CanShowRedPointWingCommonCultivate(tType), GetWingCommonCultivateRedPointType());

            SetRedPointWingCommonCultivate1Btns(tType);
            SetRedPointDic(CanShowRedPointWingCommonCultivate1(tType), GetWingCommonCultivate1RedPointType());

            SetRedPointWingCommonCultivate2Btns(tType);
            SetRedPointDic(CanShowRedPointWingCommonCultivate2(tType), GetWingCommonCultivate2RedPointType());

            // Called inside the loop, so the buttons are updated after each display type with
            // everything merged so far.
            ShowRedPoint();
        }
    }
    /// <summary>
    /// 显示红点
    /// </summary>
    private void ShowRedPoint()
    {
        // Walks every collected button and applies its show flag and marker type. A button that is
        // no longer in the dictionary is not turned off by this method.
        Dictionary<DlgButton, UERedPointMan.BtnState>.Enumerator emt = mBtnDic.GetEnumerator();
        while (emt.MoveNext())
        {
            // A null key is skipped here, though SetRedPointDic already skips null buttons.
            if (emt.Current.Key != null)
            {
                emt.Current.Key.ShowRedPoint(emt.Current.Value.isShow, emt.Current.Value.redPointType);
            }
        }
    }
    /// <summary>
    /// 设定红点状态
    /// </summary>
    /// <param name="isShow"></param>
    /// <param name="type"></param>
    private void SetRedPointDic(bool isShow, DlgButton.RedPointType type)
    {
        // Merges one category's result into the state of each button in tempBtns, skipping null
        // entries. A button seen for the first time gets the category's show flag and type as they
        // are, even when the flag is false.
        if (null != tempBtns)
        {
            for (int i = 0; i < tempBtns.Count; i++)
            {
                if (null != tempBtns[i])
                {
                    UERedPointMan.BtnState tState;
                    // For a button already collected, a false result changes nothing. A true
                    // result marks it shown and keeps the greater marker type if it was already
                    // shown, or takes the new type if it was hidden.
                    if (mBtnDic.TryGetValue(tempBtns[i], out tState))
                    {
                        if (isShow)
                        {
                            if (tState.isShow)
                            {
                                // Greater here means the enum value compares greater. For example,
                                // if Red is declared after Yellow, a button shown Yellow by the
                                // wing category becomes Red when the quenching category also
                                // reports true, and a later Yellow report leaves it Red.
                                if (type > tState.redPointType)
                                {
                                    tState.redPointType = type;
                                }
                            }
                            else
                            {
                                tState.redPointType = type;
                            }
                            tState.isShow = true;
                        }
                    }
                    else
                    {
                        // A new state is created only on the button's first appearance in this
                        // refresh.
                        tState = new UERedPointMan.BtnState();
                        tState.isShow = isShow;
                        tState.redPointType = type;
                        mBtnDic.Add(tempBtns[i], tState);
                    }
                }
            }
        }
    }

    #region wing
    /// <summary>
    /// 是否显示翅膀红点
    /// </summary>
    private bool CanShowRedPointWing(WING_UI_TYPE type)
    {
        // Returns false without a host player or host user, when the first red-point limit row's
        // wing_limit is limited, or without a host wing. Otherwise it returns true at the first
        // wing that can be time-activated or unlocked. With WING_UI_TYPE.All every wing counts;
        // otherwise only wings whose disPlayType equals the requested type.
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null)
        {
            List<UIDataRedPointLevel> tLimit = UIDataUtil.GetLstRedPointLevel();
            int tLevel = UEGlobal.GetHostPlayerLevel();
            // Only the first row of the limit list is checked. An empty or null list skips this
            // limit entirely.
            if (null != tLimit && tLimit.Count > 0 && UEGlobal.IsLimited(tLimit[0].wing_limit))
            {
                return false;
            }

            UEHostWing tHostWing = UEGlobal.GetHostUser().HostWing;
            if (null == tHostWing)
            {
                return false;
            }
            List<UIDataWing> tItems = UIDataUtil.GetLstWing();
            for (int j = 0; j < tItems.Count; j++)
            {
                if (null != tItems[j])
                {
                    uint tID = tItems[j].tid;
                    if (type == WING_UI_TYPE.All)
                    {
                        if (tHostWing.CanWingBeTimeActive(tID) || tHostWing.CanWingUnlock(tID))
                        {
                            return true;
                        }
                    }
                    else if (tItems[j].disPlayType == (int)type)
                    {
                        // Null wing entries are skipped in this loop.
                        if (tHostWing.CanWingBeTimeActive(tID) || tHostWing.CanWingUnlock(tID))
                        {
                            return true;
                        }
                    }
                }
            }

        }
        return false;
    }
    /// <summary>
    /// 设定翅膀红点的按钮列表
    /// </summary>
    private void SetRedPointWingBtns(WING_UI_TYPE type)
    {
        // The wing category marks the first-level tab of the type and its second-level cell 0
        // (WingTrain).
        tempBtns.Clear();

        int tPos = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(tPos));
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(tPos, 0));
    }
    /// <summary>
    /// 获得翅膀红点类型
    /// </summary>
    private DlgButton.RedPointType GetWingRedPointType()
    {
        // Yellow is the only non-Red marker type used here. Whether it wins over Red on a shared
        // button depends on the enum order checked in SetRedPointDic.
        return DlgButton.RedPointType.Yellow;
    }
    #endregion


    #region quenching


    /// <summary>
    /// 是否显示翅膀功能按钮红点
    /// </summary>
    private bool CanShowRedPointWingQueching(WING_UI_TYPE type)
    {

        // The quenching marker uses its own fixed limit argument, not the wing_limit of the
        // red-point limit list the other categories check.
        if(UEGlobal.IsLimited(73))
        {
            return false;
        }

        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null)
        {
            UEHostWing tHostWing = UEGlobal.GetHostUser().HostWing;
            if (tHostWing != null)
            {
                // Returns true only when the host has at least one quenchable wing of the
                // requested type and the host wing also passes isWingCanQuenching for the fixed
                // argument shown.
                if ((tHostWing.GetCanQuenchingNum(type) > 0) && tHostWing.isWingCanQuenching(5179))
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 设定功能按钮红点的按钮列表
    /// </summary>
    private void SetRedPointWingQuechingBtns(WING_UI_TYPE type)
    {
        tempBtns.Clear();

        int tPos = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(tPos));
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(tPos, 1));
    }
    /// <summary>
    /// 获得功能按钮红点类型
    /// </summary>
    private DlgButton.RedPointType GetWingQuechingRedPointType()
    {
        // This marker goes on second-level cell 1 (WingQuenching), as set just above.
        return DlgButton.RedPointType.Red;
    }
    #endregion


    #region 是否显示翅膀升级按钮红点
    /// <summary>
    /// Follows the same host and limit checks as the wing category. It returns true at the first
    /// wing that can upgrade or break through, for any wing with All, or only for wings of the
    /// requested display type otherwise.
    /// </summary>
    private bool CanShowRedPointWingUpgrade(WING_UI_TYPE type)
    {
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null)
        {
            List<UIDataRedPointLevel> tLimit = UIDataUtil.GetLstRedPointLevel();
            int tLevel = UEGlobal.GetHostPlayerLevel();
            if (null != tLimit && tLimit.Count > 0 && UEGlobal.IsLimited(tLimit[0].wing_limit))
            {
                return false;
            }

            UEHostWing tHostWing = UEGlobal.GetHostUser().HostWing;
            if (null == tHostWing)
            {
                return false;
            }
            List<UIDataWing> tItems = UIDataUtil.GetLstWing();
            for (int j = 0; j < tItems.Count; j++)
            {
                uint tID = tItems[j].tid;
                if (type == WING_UI_TYPE.All)
                {
                    if (tHostWing.CanWingUpgradeOrBreak(tID))
                    {
                        return true;
                    }
                }
                else
                {
                    // The upgrade check runs before the display-type comparison, so it is called
                    // for wings of every type even when a single type was requested.
                    if (tHostWing.CanWingUpgradeOrBreak(tID) && tItems[j].disPlayType == (int)type)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 设定功能按钮红点的按钮列表
    /// </summary>
    private void SetRedPointWingUpgradeBtns(WING_UI_TYPE type)
    {
        tempBtns.Clear();

        int tPos = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(tPos));
        // Targets the same cells as the wing category: the first-level tab and second-level cell
        // 0. Both categories therefore merge onto the WingTrain tab.
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(tPos, 0));
    }
    /// <summary>
    /// 获得功能按钮红点类型
    /// </summary>
    private DlgButton.RedPointType GetWingUpradeRedPointType()
    {
        return DlgButton.RedPointType.Red;
    }
    #endregion

    #region 是否显示翅膀功能按钮红点
    /// <summary>
    /// Needs a host player and host user and checks the same limit, but does not need a host wing.
    /// Each wing is checked through the common cultivate utility with storage type WING. The last
    /// argument is 0 for All and the wing's own disPlayType otherwise.
    /// </summary>
    private bool CanShowRedPointWingCommonCultivate(WING_UI_TYPE type)
    {
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null)
        {
            List<UIDataRedPointLevel> tLimit = UIDataUtil.GetLstRedPointLevel();
            int tLevel = UEGlobal.GetHostPlayerLevel();
            if (null != tLimit && tLimit.Count > 0 && UEGlobal.IsLimited(tLimit[0].wing_limit))
            {
                return false;
            }

            List<UIDataWing> tItems = UIDataUtil.GetLstWing();
            for (int j = 0; j < tItems.Count; j++)
            {
                uint tID = tItems[j].tid;
                if (type == WING_UI_TYPE.All)
                {
                    if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.WING, tID, 0))
                    {
                        return true;
                    }
                }
                else
                {
                    if (tItems[j].disPlayType == (int)type)
                    {
                        // Only wings of the requested display type are passed to the utility, so a
                        // GodWing request never checks Wing-type wings.
                        if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.WING, tID, tItems[j].disPlayType))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 设定功能按钮红点的按钮列表
    /// </summary>
    private void SetRedPointWingCommonCultivateBtns(WING_UI_TYPE type)
    {
        tempBtns.Clear();

        int tPos = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(tPos));
        // Targets second-level cell 2, the WingCommonCultivate tab.
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(tPos, 2));
    }
    /// <summary>
    /// 获得功能按钮红点类型
    /// </summary>
    private DlgButton.RedPointType GetWingCommonCultivateRedPointType()
    {
        return DlgButton.RedPointType.Red;
    }
    #endregion


    #region 是否显示翅膀功能按钮1红点
    /// <summary>
    /// Follows the same logic as the WING cultivate check, but with storage type WING1.
    /// </summary>
    private bool CanShowRedPointWingCommonCultivate1(WING_UI_TYPE type)
    {
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null)
        {
            List<UIDataRedPointLevel> tLimit = UIDataUtil.GetLstRedPointLevel();
            int tLevel = UEGlobal.GetHostPlayerLevel();
            if (null != tLimit && tLimit.Count > 0 && UEGlobal.IsLimited(tLimit[0].wing_limit))
            {
                return false;
            }

            List<UIDataWing> tItems = UIDataUtil.GetLstWing();
            for (int j = 0; j < tItems.Count; j++)
            {
                uint tID = tItems[j].tid;
                if (type == WING_UI_TYPE.All)
                {
                    if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.WING1, tID, 0))
                    {
                        return true;
                    }
                }
                else
                {
                    if (tItems[j].disPlayType == (int)type)
                    {
                        if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.WING1, tID, tItems[j].disPlayType))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 设定功能按钮红点的按钮列表
    /// </summary>
    private void SetRedPointWingCommonCultivate1Btns(WING_UI_TYPE type)
    {
        tempBtns.Clear();

        int tPos = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(tPos));
        // Targets second-level cell 3, the WingCommonCultivate1 tab.
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(tPos, 3));
    }
    /// <summary>
    /// 获得功能按钮红点类型
    /// </summary>
    private DlgButton.RedPointType GetWingCommonCultivate1RedPointType()
    {
        return DlgButton.RedPointType.Red;
    }
    #endregion


    #region 是否显示翅膀功能按钮2红点
    /// <summary>
    /// Follows the same logic as the WING cultivate check, but with storage type WING2.
    /// </summary>
    private bool CanShowRedPointWingCommonCultivate2(WING_UI_TYPE type)
    {
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null)
        {
            List<UIDataRedPointLevel> tLimit = UIDataUtil.GetLstRedPointLevel();
            int tLevel = UEGlobal.GetHostPlayerLevel();
            if (null != tLimit && tLimit.Count > 0 && UEGlobal.IsLimited(tLimit[0].wing_limit))
            {
                return false;
            }

            List<UIDataWing> tItems = UIDataUtil.GetLstWing();
            for (int j = 0; j < tItems.Count; j++)
            {
                uint tID = tItems[j].tid;
                if (type == WING_UI_TYPE.All)
                {
                    if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.WING2, tID, 0))
                    {
                        return true;
                    }
                }
                else
                {
                    if (tItems[j].disPlayType == (int)type)
                    {
                        if (UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.WING2, tID, tItems[j].disPlayType))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 设定功能按钮红点的按钮列表
    /// </summary>
    private void SetRedPointWingCommonCultivate2Btns(WING_UI_TYPE type)
    {
        tempBtns.Clear();

        int tPos = (int)type;
        tempBtns.Add((DlgButton)GetFirstLevelTabByIndex(tPos));
        // Targets second-level cell 4, the WingCommonCultivate2 tab.
        tempBtns.Add((DlgButton)GetSecondLevelTabByIndex(tPos, 4));
    }
    /// <summary>
    /// 获得功能按钮红点类型
    /// </summary>
    private DlgButton.RedPointType GetWingCommonCultivate2RedPointType()
    {
        return DlgButton.RedPointType.Red;
    }
    #endregion
    #endregion

    /// <summary>
    /// After the base close, the child dialogs are closed and the selection is reset, so reopening
    /// the panel starts from an empty state.
    /// </summary>
    public override void Close()
    {
        base.Close();
        InitEmpty();
    }

    /// <summary>
    /// Does the same cleanup on destruction, so child dialogs this panel opened are closed along
    /// with it.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        InitEmpty();
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);

        // Expects "firstLevel,secondLevel" as integers, for example "1,1", which becomes
        // SelectPanel(1, 1). Fields past the second are ignored, and fewer than two fields do
        // nothing.
        string[] args = str.Split(',');
        if (args.Length >= 2)
        {
            // int.Parse throws on a field that is not a valid integer, so a malformed argument
            // ends the call with an exception.
            int tBagType = int.Parse(args[0]);
            int tPage = int.Parse(args[1]);
            if (tBagType < 0 || tBagType >= (int)FirstLevelTab.Count)
            {
                return;
            }
            if (tPage < 0)
            {
                return;
            }
            // Only the first-level range and a non-negative page are checked here. SelectPanel
            // itself handles only pages 0 and 1.
            SelectPanel(tBagType, tPage);
        }
    }
}
