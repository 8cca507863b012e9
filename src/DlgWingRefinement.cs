/*
 * Runs the wing quenching panel: a left scroll list of wings, a general page with the selected
 * wing's quenching points and attribute rows, and a selected page where five materials, money and
 * a consumable item are spent on a quench request to the server. OnInit caches host wing data and
 * wires buttons, InitWingDisPlayType fills cellData for one display type and selects a wing, and
 * clicking a point swaps pages. Server replies arrive through OnWingQuenchReCmd and
 * OnWingQuenchResultConfirmCmd. A successful result sets isNeedConfirmResult until saved or given
 * up, and switching wing, point or closing meanwhile routes through CheckNeedToSave and
 * CancelConfirm.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Holds all per-panel state in fields; mCurSelWingID, mCurSelQuenchingPointIndex, materialInput
/// and the type-only flag together are exactly what a quench request sends, so every UI path that
/// changes one of them must also refresh the percent, cost and compare views.
/// </summary>
public class DlgWingRefinement : DlgPanel
{
    /// <summary>
    /// Inspector-editable pair mapping one quenching attribute to a tint; GetBranchEffect scans the
    /// AttrColors array for the first entry whose attr matches and falls back to white when none
    /// does.
    /// </summary>
    [System.Serializable]
    public class AttrColor
    {
        public QuenchingPointAttr attr;
        public Color color;
    }

    /// <summary>
    /// Set once in OnInit from the host user; when the host user or its wing is missing, OnInit
    /// logs and returns early, leaving this null and every method that checks it doing nothing.
    /// </summary>
    private UEHostWing mHostWing = null;
    /// <summary>
    /// The host wing's mInfo captured in OnInit; it is checked for null there but reads elsewhere
    /// go through mCurrentInfo, which fetches mHostWing.mInfo again on each access.
    /// </summary>
    private UEHostWing.WingInfo mWing = null;
    /// <summary>
    /// Recomputed on every read from the host wing for mCurSelWingID rather than cached, so after
    /// the host wing data is updated (for example by UpdateWingQuenchingPointInfo) the next read
    /// sees the new counts and values; null while the host wing or its info is missing.
    /// </summary>
    private UEHostWing.WingInfo.UnLock mCurrentInfo { get { if (mHostWing != null && mHostWing.mInfo != null) { return mHostWing.mInfo.GetWingInfo(mCurSelWingID); } return null; } }
    /// <summary>
    /// Wing UI rows loaded once in OnInit; looked up by tid to get a wing's name, display type,
    /// level, viewport scale and yOffset, so a wing whose tid is absent here gets none of those.
    /// </summary>
    private List<UIDataWing> mWingXml = null;
    /// <summary>
    /// Written by every CheckNeedToSave call, even when nothing is pending, and read only in
    /// CancelConfirm to decide which action to replay after the player agrees to give up the
    /// unsaved result.
    /// </summary>
    private NextOperationAfterGiveUpSaveResult mNextOperation;

    public DlgScrollView ScrollView;                // 左侧翅膀列表
    public DlgWingViewPort WingViewPort;            // 翅膀ViewPort
    public DlgButton Help_Btn;                      // 帮助说明按钮

    /// <summary>
    /// In All mode InitDisplayData assigns the host wing's returned list to this field rather than
    /// adding to it, so the field then refers to that list object; in filtered modes the existing
    /// list is cleared and refilled.
    /// </summary>
    private List<WingCell> cellData = new List<WingCell>();                         //数据(一次打开窗口读取一次，翅膀进阶更新一次)
    /// <summary>
    /// Accumulates elapsed milliseconds in Tick and fires ReFreshRedPoint once DATA_FRESH_PERIOD is
    /// reached, then resets to start the next period.
    /// </summary>
    private UECounter refreshCounter = new UECounter();                             // 红点检查定时器
    private const int DATA_FRESH_PERIOD = 500;                                      // 刷新数据、红点的间隔

    /// <summary>
    /// The committed selection; InitWingDisPlayType resets it to 0 so the next selected wing always
    /// counts as a change in OnSelectScrollCell.
    /// </summary>
    private int mCurSelWingID = 0;                      // 当前使用的翅膀ID，默认为0
    /// <summary>
    /// The wing the player clicked but that may not yet be applied: when a result awaits
    /// confirmation, CancelConfirm's SwitchWing case copies this into mCurSelWingID only after the
    /// player agrees to discard the result.
    /// </summary>
    private int mCurSelWingID2 = 0;                     // 准备切换的翅膀ID，默认为0
    /// <summary>
    /// The selection before the latest click; comparing it with mCurSelWingID lets both
    /// OnSelectScrollCell and CancelConfirm skip reloading config and viewport when the same wing
    /// is clicked again.
    /// </summary>
    private int preID = 0;                              // 当前ID的备份

    /// <summary>
    /// Quenching config of the selected wing, loaded in OnSelectScrollCell or CancelConfirm; null
    /// until a wing is chosen, in which case counts, fees and percentages read as zero or -1.
    /// </summary>
    private WING_QUENCHING_CONFIG mCurQuenchingConf = null;
    /// <summary>
    /// Material grid cell last picked through OnItemCallBack; reselected after a failed quench and
    /// after a confirm reply so the plus and minus buttons come back for the same material.
    /// </summary>
    private int selectItemIndex = 0;
    /// <summary>
    /// Zero-based point index shown on the selected page; points 0 to quench_point_conut-1 are
    /// already quenched, index quench_point_conut is the next one that can be quenched, anything
    /// above is locked.
    /// </summary>
    private int mCurSelQuenchingPointIndex = 0;
    /// <summary>
    /// Raw check box state; code reads isTypeOnly instead, which only honours this for points
    /// already quenched.
    /// </summary>
    private bool mIsTypeOnly = false;
    /// <summary>
    /// True from a successful quench reply (or a restored unsaved one) until the save or give-up
    /// reply arrives or the player discards it; while set, material grid clicks are ignored, the
    /// type-only box is hidden and CheckNeedToSave prompts.
    /// </summary>
    private bool isNeedConfirmResult = false;
    /// <summary>
    /// The latest successful quench reply; OnQuenchingSaveClick compares its value with the current
    /// point value and OnWingQuenchResultConfirmCmd checks the save reply against it before
    /// updating host data.
    /// </summary>
    private UEGSS2CWingQuenchRe mCurQuenchingResultInfo = null;
    /// <summary>
    /// Makes SetQuenchingMaterialIcons assign icons only on the first selected-page display after
    /// InitWingDisPlayType clears it.
    /// </summary>
    private bool isMaterialSet = false;
    /// <summary>
    /// Item template ids of the five quenching materials; position i here matches materialInput[i],
    /// the i-th icon, label and plus, minus and fast buy button, which is why many checks insist on
    /// exactly five entries.
    /// </summary>
    private int[] materialIDs = new int[] { 1881, 1882, 1883, 1884, 1885 };
    /// <summary>
    /// How many of each material the player has put in; zeroed by ResetQuenchingInputState, bounded
    /// by pack stock in CanIncreaseMaterial, and sent as-is with WingQuenchingApply.
    /// </summary>
    private int[] materialInput = new int[5];
    /// <summary>
    /// Display type used by the last successful InitDisplayData; GetCurSelectIndex rebuilds the
    /// list with it and CheckLastResultUnSaved compares a pending result's wing type with it.
    /// </summary>
    private WING_UI_TYPE cachedDisPlayType = WING_UI_TYPE.All;

    public GameObject QuenchingPointParent_Node;
    /// <summary>
    /// Pool of point objects grown on demand by GetQuenchingPoint and never shrunk;
    /// DisPlayQuenchingPoints hides pool entries beyond the current wing's configured point count
    /// instead of destroying them.
    /// </summary>
    private List<GameObject> QuenchingPoints_Nodes = new List<GameObject>();
    public GameObject QuenchingPointPrefab_Prefab;
    public GameObject QuenchingAttr_TopNode;
    public UILabel WingLevel_Label;
    public GameObject[] QuenchingAttr_Nodes;
    public UILabel[] QuenchingAttrName_Labels;
    public UILabel[] QuenchingAttrValue_Labels;
    public DlgButton ActiveWing;
    public UILabel Actived_Label;
    public UILabel Active_Label;

    public GameObject WingQuenching_Node;
    public DlgWingQuenchingPoint SelectedQuenchingPoint;
    public Transform QuenchingSuccessEffect_Node;
    /// <summary>
    /// Resource path passed to UEGlobal.AddUIEffect on each material's effect node when a quench is
    /// sent; the other effect path fields below are used the same way for success and max-value
    /// effects.
    /// </summary>
    public string QuenchingMaterialEffect = "Effect&UI&Prefabs&UI_DianJin_Jin_BaoGuang";
    /// <summary>
    /// Added immediately on success; QuenchingSuccessEffect2 follows after SuccessEffect1Time
    /// seconds through a coroutine.
    /// </summary>
    public string QuenchingSuccessEffect1 = string.Empty;
    public string QuenchingSuccessEffect2 = "Effect&UI&Prefabs&UI_DianJin_Jin_BaoGuang";
    public string QuenchingResultMaxEffect = "Effect&UI&Prefabs&UI_MoLingXiLian";
    public DlgSimpleGridView ItemGridView;
    public List<DlgInventoryItem> QuenchingMaterial_Icons;
    public List<DlgInventoryItem> QuenchingTweenMaterial_Icons;
    public GameObject SwitchBtns_Node;
    public DlgButton NextQuenchingPoint_Btn;
    public DlgButton PreQuenchingPoint_Btn;
    public List<GameObject> QuenchingMaterialOperationBtns_Nodes;
    public List<DlgButton> FastBuyMaterial_Btns;
    public List<DlgButton> IncreaseMaterial_Btns;
    public List<DlgButton> ReduceMaterial_Btns;
    public UILabel[] QuenchingMaterialNum_Labels;
    public List<Transform> QuenchingMaterialEffect_Nodes;
    public UIProgressBar QuenchingPercent_Bar;
    public UILabel QuenchingPercent_Label;

    public GameObject QuenchingCompare_Node;
    public UILabel QuenchingBeforeAttrName_Label;
    public UILabel QuenchingBeforeAttrValue_Label;
    public UILabel QuenchingBeforeNoAttr_Label;
    public GameObject QuenchingBeforeLock_Node;
    public UILabel QuenchingAfterAttrName_Label;
    public UILabel QuenchingAfterAttrValue_Label;
    public UILabel QuenchingAfterNoAttr_Label;
    public UILabel QuenchingAfteResultMax_Label;
    public GameObject QuenchingAfterLock_Node;
    public GameObject QuenchingChange_Node;
    public GameObject QuenchingIncrease_Node;
    public GameObject QuenchingDecrease_Node;
    public GameObject NotRefinementButton_Node;
    public GameObject AfterRefinementButton_Node;
    /// <summary>
    /// Colors indexed by quality tier; GetColorCode returns white when the tier index is beyond
    /// this list.
    /// </summary>
    public List<Color> QualityColors;

    public DlgButton QuenchingReturn_Btn;
    public DlgButton Quenching_Btn;
    public UILabel Quechning_Fee;
    public DlgButton QuenchingItemAdd_Btn;
    public UILabel QuenchingItemNum_label;
    public UISprite QuenchingItem_Icon;
    public DlgButton QuenchingItem_Btn;
    public DlgButton QuenchingResultSave_Btn;
    public DlgButton QuenchingResultGiveUp_Btn;
    public DlgCheckBox QuenchingOnlyType_CheckBox;

    /// <summary>
    /// Delay in seconds the success coroutine waits before adding QuenchingSuccessEffect2.
    /// </summary>
    private float SuccessEffect1Time = 0;
    public AttrColor[] AttrColors;

    /// <summary>
    /// 是否只保留类型革新（仅对已革新过的点有效）
    /// </summary>
    private bool isTypeOnly
    {
        // Returns the check box state only when the check box exists and the selected point is one
        // already quenched; for example with quench_point_conut 3, index 3 yields false even if
        // checked, so the next unquenched point is always priced and weighted as a full quench.
        get
        {
            bool isValidPoint = false;
            if (QuenchingOnlyType_CheckBox != null)
            {
                if (mCurrentInfo != null && mCurQuenchingConf != null)
                {
                    // Stays false when mCurrentInfo or mCurQuenchingConf is null, so a type-only
                    // request is impossible before a wing with config is selected.
                    isValidPoint = mCurSelQuenchingPointIndex < mCurrentInfo.quench_point_conut && mCurSelQuenchingPointIndex >= 0;
                }

                return mIsTypeOnly && isValidPoint;
            }

            // Without a check box the raw flag is returned unchecked against the point index.
            return mIsTypeOnly;
        }
    }

    public override void OnInit()
    {
        // SelectedQuenchingPoint is initialised with index -1 before any data checks, so it is set
        // up even when a later check fails and the method returns early.
        base.OnInit();

        SelectedQuenchingPoint.Init(this, -1);

        // 用来检查红点更新的计时器
        refreshCounter.period = DATA_FRESH_PERIOD;
        refreshCounter.pause = false;
        refreshCounter.Reset(false);

        //读数据
        mWingXml = UIDataUtil.GetLstWing();
        // The three checks below return at the first missing piece, each with its own log line,
        // which keeps button callbacks unwired when any data source is absent.
        if (UEGlobal.GetHostUser() != null && UEGlobal.GetHostUser().HostWing != null)
        {
            mHostWing = UEGlobal.GetHostUser().HostWing;
            mWing = UEGlobal.GetHostUser().HostWing.mInfo;
        }
        else
        {
            BelraVex.UELogMan.LogError("Can Not Get HostUser or UEHostWing", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }

        if (mWingXml == null)
        {
            BelraVex.UELogMan.LogError("Can Not Get Wing Data by UIDataUtil.GetLstWing()", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }

        if (mWing == null)
        {
            BelraVex.UELogMan.LogError("Can Not Get UEHostWing.mInfo or mQuenchingInfo", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }

        SPECIAL_ID_CONFIG speicalConf = UEDataUtil.GetSpecialIDConfig();
        // Requires the special id config to exist with exactly five element wing tids; anything
        // else logs and returns before InitButtonCallBack, leaving every button without a
        // callback.
        if (speicalConf == null || speicalConf.element_wing_tid == null || speicalConf.element_wing_tid.Length != 5)
        {
            BelraVex.UELogMan.LogError("Can not get speical ID config or the element_wing_tid in the speical ID Config", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }

        InitButtonCallBack();
    }

    /// <summary>
    /// Entry point for showing one display type: rebuilds cellData, clears every selection, point,
    /// material and pending-result field, then selects the wing GetFirstCanDo picks; with
    /// isCheckUnSavedResult true it then offers to resume a result left unsaved on the host wing.
    /// </summary>
    public void InitWingDisPlayType(WING_UI_TYPE type = WING_UI_TYPE.All, bool isCheckUnSavedResult = true)
    {
        InitDisplayData(type);
        //初始化数据
        if (cellData == null)
        {
            return;
        }

        // All state is reset before the scroll view selects a cell, so selection starts from wing
        // 0 with no pending result and materials are reassigned by SetQuenchingMaterialIcons on
        // the next selected-page display.
        mCurSelWingID = 0;
        mCurSelWingID2 = 0;
        preID = 0;
        selectItemIndex = 0;
        mCurSelQuenchingPointIndex = 0;
        mIsTypeOnly = false;
        isNeedConfirmResult = false;
        mCurQuenchingResultInfo = null;
        isMaterialSet = false;
        mCurQuenchingConf = null;

        int firstCanDo = GetFirstCanDo();
        if (ScrollView != null)
        {   //分出type

            // The cell count comes from the list just rebuilt by InitDisplayData;
            // OnCreateScrollCell and OnSelectScrollCell index into cellData with the same
            // positions.
            ScrollView.Init(cellData.Count, OnCreateScrollCell, OnSelectScrollCell);
            ScrollView.UpdateView();
            ScrollView.SelectAndScrollToCell(firstCanDo);
        }

        if (ItemGridView != null)
        {
            ItemGridView.Init(null, OnItemCallBack);
        }

        if (isCheckUnSavedResult)
        {
            // Runs last so any prompt to resume an unsaved result appears over a panel that is
            // already populated for the current type.
            CheckLastResultUnSaved();
        }
    }

    /// <summary>
    /// Builds cellData from the host wing's quenchable cells: All takes the list whole, any other
    /// type keeps only cells whose UI row has that disPlayType, in original order; for example rows
    /// with types 0, 1, 1 and type 1 keep the last two.
    /// </summary>
    private void InitDisplayData(WING_UI_TYPE type = WING_UI_TYPE.All)
    {
        if (mHostWing == null)
        {
            return;
        }

        // When either source is missing the method returns before cachedDisPlayType or cellData
        // change, so the previous list and type stay in place.
        List<WingCell> allCanQuenchCell = mHostWing.GetAllCanQuenchingCellData();
        if (mWingXml == null || allCanQuenchCell == null)
        {
            return;
        }

        cachedDisPlayType = type;

        cellData.Clear();
        if (type == WING_UI_TYPE.All)
        {
            cellData = allCanQuenchCell;
        }
        else
        {
            for (int i = 0, icount = allCanQuenchCell.Count; i < icount; ++i)
            {
                for (int j = 0, jcount = mWingXml.Count; j < jcount; ++j)
                {
                    if (mWingXml[j] != null && allCanQuenchCell != null && allCanQuenchCell[i].wingID == mWingXml[j].tid)
                    {
                        // uiData is attached to every matched cell even when its type is filtered
                        // out; in All mode this assignment never happens.
                        allCanQuenchCell[i].uiData = mWingXml[j];
                        if (mWingXml[j].disPlayType == (int)type)
                        {
                            // A cell is added once per matching UI row, so two rows with the same
                            // tid and type would add it twice.
                            cellData.Add(allCanQuenchCell[i]);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks the list index to select first: among unlocked wings whose UI level is positive and
    /// whose quenched count is still below the configured count, the one with the highest level
    /// wins; if none qualify, the last unlocked wing is used, and with no unlocked wing at all
    /// index 0.
    /// </summary>
    private int GetFirstCanDo()
    {
        List<UIDataWing> lst = UIDataUtil.GetLstWing();
        // Example: cells A (unlocked, level 2, 4 of 4 quenched), B (unlocked, level 3, 1 of 4) and
        // C (locked) give index 1 for B; if B were also full, index stays -1 and maxStageIndex 1
        // is returned.
        int maxStage = -1;
        int maxStageIndex = 0;
        int index = -1;
        if (cellData != null)
        {
            for (int i = 0; i < cellData.Count; ++i)
            {
                if (cellData[i] != null && cellData[i].state == WING_STATE.WING_STATE_OK)
                {
                    for (int j = 0; j < lst.Count; ++j)
                    {
                        if (lst[j].tid == cellData[i].wingID && lst[j].level > 0 && lst[j].level > maxStage)
                        {
                            UEHostWing.WingInfo.UnLock info = mHostWing.GetWingInfo(cellData[i].wingID);
                            WING_QUENCHING_CONFIG config = UEDataUtil.GetWingQuenchingConfig((uint)cellData[i].wingID);
                            // maxStage only rises for wings that still have points left, so a
                            // fully quenched high-level wing never blocks a lower-level wing that
                            // can still be worked on.
                            if (info != null && config != null && info.quench_point_conut < config.quench_point_count)
                            {
                                maxStage = (int)lst[j].level;
                                index = i;
                            }
                        }
                    }
                    // Updated for every unlocked cell, so after the loop it holds the position of
                    // the last unlocked one.
                    maxStageIndex = i;
                }
            }
        }

        if (index == -1)
        {
            index = maxStageIndex;
        }

        return index;
    }

    /// <summary>
    /// Wires every button callback; the material button lists are wired only when they have exactly
    /// five entries, with list position i bound to the handler for materialIDs[i].
    /// </summary>
    private void InitButtonCallBack()
    {
        if (FastBuyMaterial_Btns != null && FastBuyMaterial_Btns.Count == 5)
        {
            FastBuyMaterial_Btns[0].SetOnClickCallback(FastBuyMaterial1Btn_OnClick);
            FastBuyMaterial_Btns[1].SetOnClickCallback(FastBuyMaterial2Btn_OnClick);
            FastBuyMaterial_Btns[2].SetOnClickCallback(FastBuyMaterial3Btn_OnClick);
            FastBuyMaterial_Btns[3].SetOnClickCallback(FastBuyMaterial4Btn_OnClick);
            FastBuyMaterial_Btns[4].SetOnClickCallback(FastBuyMaterial5Btn_OnClick);
        }

        if (IncreaseMaterial_Btns != null && IncreaseMaterial_Btns.Count == 5)
        {
            IncreaseMaterial_Btns[0].SetOnClickCallback(IncreaseMaterial1Btn_OnClick);
            IncreaseMaterial_Btns[1].SetOnClickCallback(IncreaseMaterial2Btn_OnClick);
            IncreaseMaterial_Btns[2].SetOnClickCallback(IncreaseMaterial3Btn_OnClick);
            IncreaseMaterial_Btns[3].SetOnClickCallback(IncreaseMaterial4Btn_OnClick);
            IncreaseMaterial_Btns[4].SetOnClickCallback(IncreaseMaterial5Btn_OnClick);
            // Keep-press tick handlers call the same increase and decrease logic with
            // notifications turned off, so holding a button against a limit does not repeat error
            // tips every tick.
            IncreaseMaterial_Btns[0].SetKeepPressTickCallback(IncreaseMaterial1Btn_OnKeepPress);
            IncreaseMaterial_Btns[1].SetKeepPressTickCallback(IncreaseMaterial2Btn_OnKeepPress);
            IncreaseMaterial_Btns[2].SetKeepPressTickCallback(IncreaseMaterial3Btn_OnKeepPress);
            IncreaseMaterial_Btns[3].SetKeepPressTickCallback(IncreaseMaterial4Btn_OnKeepPress);
            IncreaseMaterial_Btns[4].SetKeepPressTickCallback(IncreaseMaterial5Btn_OnKeepPress);
        }

        if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
        {
            ReduceMaterial_Btns[0].SetOnClickCallback(DecreaseMaterial1Btn_OnClick);
            ReduceMaterial_Btns[1].SetOnClickCallback(DecreaseMaterial2Btn_OnClick);
            ReduceMaterial_Btns[2].SetOnClickCallback(DecreaseMaterial3Btn_OnClick);
            ReduceMaterial_Btns[3].SetOnClickCallback(DecreaseMaterial4Btn_OnClick);
            ReduceMaterial_Btns[4].SetOnClickCallback(DecreaseMaterial5Btn_OnClick);
            ReduceMaterial_Btns[0].SetKeepPressTickCallback(DecreaseMaterial1Btn_OnKeepPress);
            ReduceMaterial_Btns[1].SetKeepPressTickCallback(DecreaseMaterial2Btn_OnKeepPress);
            ReduceMaterial_Btns[2].SetKeepPressTickCallback(DecreaseMaterial3Btn_OnKeepPress);
            ReduceMaterial_Btns[3].SetKeepPressTickCallback(DecreaseMaterial4Btn_OnKeepPress);
            ReduceMaterial_Btns[4].SetKeepPressTickCallback(DecreaseMaterial5Btn_OnKeepPress);
        }

        if (QuenchingOnlyType_CheckBox != null)
        {
            QuenchingOnlyType_CheckBox.SetOnCheckCallback(UpdateTypeOnlyCheckBoxOnCheck);
        }

        if (NextQuenchingPoint_Btn != null)
        {
            NextQuenchingPoint_Btn.SetOnClickCallback(NextQuenchingPointBtnOnClick);
        }

        if (QuenchingItem_Btn != null)
        { 
            QuenchingItem_Btn.SetOnClickCallback(OnQuenchingItemClick);
        }

        if (PreQuenchingPoint_Btn != null)
        {
            PreQuenchingPoint_Btn.SetOnClickCallback(PreQuenchingPointBtnOnClick);
        }

        if (Help_Btn != null)
        {
            Help_Btn.SetOnClickCallback(OnHelpBtnClick);
        }

        if (QuenchingReturn_Btn != null)
        {
            QuenchingReturn_Btn.SetOnClickCallback(OnQuenchingReturnClick);
        }

        if (Quenching_Btn != null)
        {
            Quenching_Btn.SetOnClickCallback(OnQuenchingClick);
        }

        if (QuenchingItemAdd_Btn != null)
        {
            QuenchingItemAdd_Btn.SetOnClickCallback(OnQuenchingItemAddClick);
        }

        // Uses the implicit boolean conversion of the button component instead of a null
        // comparison.
        if (ActiveWing)
        {
            ActiveWing.SetOnClickCallback(OnActiveButtonClick);
        }

        if (QuenchingResultGiveUp_Btn != null)
        {
            QuenchingResultGiveUp_Btn.SetOnClickCallback(OnQuenchingGiveUpClick);
        }

        if (QuenchingResultSave_Btn != null)
        {
            QuenchingResultSave_Btn.SetOnClickCallback(OnQuenchingSaveClick);
        }
    }

    #region ***所有按钮的回调***
    /// <summary>
    /// 回调：左侧ScrollView创建Cell
    /// </summary>
    /// <param name="item"> 创建的cell</param>
    /// <param name="index"> 创建的index</param>
    public void OnCreateScrollCell(DlgGridCell item, int index)
    {
        DlgWingQuenchingCell cell = item.GetComponent<DlgWingQuenchingCell>();
        if (cell != null)
        {
            for (int i = 0; i < mWingXml.Count; ++i)
            {
                if (cellData[index].wingID == mWingXml[i].tid)
                {
                    cellData[index].name = mWingXml[i].name;
                    break;
                }
            }

            for (int i = 0; i < cellData.Count; ++i)
            {
                if (cellData[i].wingID == UEGlobal.GetHostPlayer().WingID && mHostWing.CanCurWingBeCalled(cellData[i].wingID))
                {
                    cellData[i].isActive = true;
                }
                else
                {
                    cellData[i].isActive = false;
                }

                // isTimeActive is cleared for every cell before the cell widget is initialised.
                cellData[i].isTimeActive = false;
            }

            cell.Init(index, cellData[index]);
        }
    }
        
    /// <summary>
    /// 回调：选中翅膀
    /// </summary>
    /// <param name="item"> 选中的cell</param>
    /// <param name="index"> 选中的index</param>
    public void OnSelectScrollCell(DlgGridCell cell, int index)
    {
        if (cellData == null || cellData.Count <= index || index < 0)
        {
            return;
        }

        // preID and mCurSelWingID2 are set before the confirmation check so the deferred switch in
        // CancelConfirm knows both the old and the requested wing.
        preID = mCurSelWingID;
        mCurSelWingID2 = cellData[index].wingID;
        if (CheckNeedToSave(NextOperationAfterGiveUpSaveResult.SwitchWing))
        {
            return;
        }
        mCurSelWingID = mCurSelWingID2;
        if (mCurSelWingID == preID)
        {
            return;
        }

        // The config must be loaded before DisPlayGeneralPage, since the point and attribute
        // displays read mCurQuenchingConf and mCurrentInfo for the new wing.
        mCurQuenchingConf = UEDataUtil.GetWingQuenchingConfig((uint)mCurSelWingID);

        if (preID != mCurSelWingID)
        {
            UpdateViewPort();
        }

        // Selecting a wing always returns the right side to the general page and hides the
        // selected page, dropping any point being worked on.
        DisPlayGeneralPage(true);   // 右侧显示切换
        DisPlaySelectedPage(false);
    }

    /// <summary>
    /// 更新ViewPort
    /// </summary>
    public void UpdateViewPort()
    {
        // Finds the UI row of the selected wing and passes its scale and yOffset to the viewport;
        // with no matching row the viewport keeps showing the previous wing.
        if (WingViewPort != null)
        {
            for (int i = 0; i < mWingXml.Count; i++)
            {
                if (mWingXml[i].tid == mCurSelWingID)
                {
                    WingViewPort.SetWingID(mCurSelWingID, mWingXml[i].scale, mWingXml[i].yOffset);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 选中某个翅膀按钮
    /// </summary>
    /// <param name="wingID"></param>
    public void SelectWing(int wingID)
    {
        // Selects the list cell holding wingID, falling back to the first cell when the wing is
        // not in the current list.
        if (ScrollView == null)
        {
            return;
        }

        if (cellData != null)
        {
            for (int i = 0; i < cellData.Count; ++i)
            {
                if (cellData[i] != null && cellData[i].wingID == wingID)
                {
                    ScrollView.SelectCell(i);
                    return;
                }
            }

            ScrollView.SelectCell(0);
        }
        else
        {
            ScrollView.SelectCell(0);
        }
    }

    /// <summary>
    /// 点击帮助按钮回调
    /// </summary>
    void OnHelpBtnClick()
    {
        // Opens the help dialog through the UI manager with false as the argument.
        UEGlobal.GetUIMan().OpenDialog<DlgWingHelp>(false);
    }
    #endregion

    #region ***革新界面***
    public override void OnShow()
    {
        // Material counts and the money and item cost are refreshed each time the panel is shown,
        // so the labels match the pack contents at that moment.
        base.OnShow();
        UpdateAllMaterailNumLabel();
        UpdateQuenchingMoneyAndItem();
    }

    protected override void Tick()
    {
        // Converts the frame time in seconds to whole milliseconds, for example 0.0167 s becomes
        // 16 ms, and feeds it to the refresh counter.
        base.Tick();
        // 刷新红点
        if (refreshCounter != null)
        {
            int elapsedMSecTmp = (int)(Time.deltaTime * 1000.0f);
            if (refreshCounter.IncCounter((uint)elapsedMSecTmp))
            {
                ReFreshRedPoint();
                refreshCounter.Reset(false);
            }
        }
    }

    /// <summary>
    /// For every listed wing, shows a yellow red point when none of its points has been quenched
    /// yet and hides it otherwise; for example 0 of 4 shows the mark and 1 of 4 hides it.
    /// </summary>
    private void ReFreshRedPoint()
    {   // 每500ms 顺便检查一次红点
        if (cellData != null && mHostWing != null && ScrollView != null)
        {
            for (int i = 0; i < cellData.Count; ++i)
            {
                if (cellData[i] != null)
                {
                    UEHostWing.WingInfo.UnLock unLock = mHostWing.GetWingInfo((int)cellData[i].wingID);
                    WING_QUENCHING_CONFIG conf = UEDataUtil.GetWingQuenchingConfig((uint)cellData[i].wingID);
                    if (unLock != null && conf != null)
                    {
                        // Cells are fetched by list position, so this relies on cellData having
                        // the same order as the scroll view built from it.
                        DlgGridCell cell = ScrollView.GetCell(i);
                        if (unLock.quench_point_conut == 0 && unLock.quench_point_conut <= conf.quench_point_count)
                        {   // 显示红点
                            if (cell != null)
                            {
                                cell.ShowRedPoint(true, DlgButton.RedPointType.Yellow);
                            }
                        }
                        else
                        {   // 隐藏红点
                            if (cell != null)
                            {
                                cell.ShowRedPoint(false);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 用于断线重连和重开游戏后需要继续处理上次退出时未最终确认的革新信息
    /// </summary>
    private void CheckLastResultUnSaved()
    {
        if (mHostWing != null)
        {
            UEGSS2CWingQuenchRe info = null;
            if (mHostWing.IsQuenchingResultUnSaved(ref info))
            {
                if (info != null)
                {
                    UIDataWing uiWing = GetWingUIData(info.wing_tid);
                    if (uiWing != null)
                    {
                        if (uiWing.disPlayType == (int)cachedDisPlayType)
                        {
                            bool isExist = false;
                            if (cellData != null)
                            {
                                for (int i = 0; i < cellData.Count; ++i)
                                {
                                    if (cellData[i] != null && cellData[i].wingID == info.wing_tid)
                                    {
                                        isExist = true;
                                        break;
                                    }
                                }
                            }

                            if (isExist)
                            {
                                // The host wing's unsaved marker is cleared before the prompt, so
                                // if the player cancels, this method will not offer the same
                                // result again.
                                mHostWing.ClearQuenchingUnSavedresult();
                                // The result object travels as info1 to ContinoeConfirm, which
                                // restores it onto the panel only when OK is pressed.
                                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("WINGQUENCHING_UNSAVE"), string.Empty, ContinoeConfirm, info);
                            }
                        }
                        else
                        {
                            DlgWingMain dlg = UIManager.Instance.GetDialog<DlgWingMain>();
                            if (dlg != null && mHostWing != null)
                            {
                                // Only display types 0 and 1 lead to a panel switch; the second
                                // argument 1 is passed unchanged to SelectPanel.
                                if (uiWing.disPlayType >= 0 && uiWing.disPlayType < 2)
                                {
                                    dlg.SelectPanel(uiWing.disPlayType, 1);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Message box callback: on OK, casts info1 back to the quench reply and restores it onto the
    /// panel; Cancel or a wrong type does nothing.
    /// </summary>
    void ContinoeConfirm(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEGSS2CWingQuenchRe info = info1 as UEGSS2CWingQuenchRe;
            if (info != null)
            {
                SetPanelToUnSavedWingQuenching(info);
            }
        }
    }

    /// <summary>
    /// Puts the panel into the state a fresh successful quench reply would: selects the wing's
    /// cell, opens its point, marks the reply as a success and shows the result, save and give-up
    /// buttons; the loop keeps the last matching position when a wing id appears twice.
    /// </summary>
    public void SetPanelToUnSavedWingQuenching(UEGSS2CWingQuenchRe info)
    {
        if (info != null && ScrollView != null && cellData != null)
        {
            bool isExist = false;
            int targetIndex = 0;
            for (int i = 0; i < cellData.Count; ++i)
            {
                WingCell tmpCell = cellData[i];
                if (tmpCell != null && tmpCell.wingID == info.wing_tid)
                {
                    targetIndex = i;
                    isExist = true;
                }
            }

            if (isExist)
            {
                ScrollView.SelectCell(targetIndex);
                // Opens the point through the normal click path, so IsPointCanQuenching checks it
                // against mCurrentInfo and mCurQuenchingConf of whichever wing is selected at that
                // moment.
                OnQuenchingPointClick(info.pointIndex);

                // 保存革新结果未做
                info.success = 0;
                // The flag is set before ResetQuenchingInputState, so the type-only box is hidden
                // and grid colliders that are already disabled stay disabled.
                isNeedConfirmResult = true;
                mCurQuenchingResultInfo = info;
                QuechingResultCompareWithCur((QuenchingPointAttr)info.type, info.value, true);
                ShowQuenchingButtons(true);
                UpdateSelectedQuenchingPoint((QuenchingPointAttr)info.type, false, true);

                ResetQuenchingInputState();
                ActiveSwitchButtons(false);
            }
        }
    }

    /// <summary>
    /// Linear search of the wing UI rows by tid; returns null when mWingXml is missing or no row
    /// matches.
    /// </summary>
    private UIDataWing GetWingUIData(int winId)
    {
        if (mWingXml != null)
        {
            for (int j = 0, jcount = mWingXml.Count; j < jcount; ++j)
            {
                if (mWingXml[j] != null && mWingXml[j].tid == winId)
                {
                    return mWingXml[j];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 更新显示左侧滚动条及数据
    /// </summary>
    public void UpdateLeftScroll()
    {
        // GetCurSelectIndex also rebuilds cellData, so it must run before ScrollView.Init reads
        // cellData.Count; the view is then redrawn and scrolled to the still-selected wing.
        int curSelectIndex = GetCurSelectIndex();
        if(ScrollView != null)
        {
            ScrollView.Init(cellData.Count, OnCreateScrollCell, OnSelectScrollCell);
            ScrollView.UpdateView(curSelectIndex);
            ScrollView.ScrollToCell(curSelectIndex);
        }

        UpdateLabel();
    }

    /// <summary>
    /// 获取当前选中的cell的index
    /// </summary>
    public int GetCurSelectIndex()
    {
        // Rebuilds cellData for the cached display type before searching, then returns the
        // position of the selected wing or 0 when it is no longer listed.
        InitDisplayData(this.cachedDisPlayType);
        for (int i = 0; i < cellData.Count; ++i)
        {
            if (mCurSelWingID == cellData[i].wingID)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// When the selected wing is already the player's current wing, shows the activated label and
    /// disables the activate button; otherwise shows the activate label and enables the button only
    /// for an unlocked wing.
    /// </summary>
    private void UpdateLabel()
    {
        if (mCurSelWingID == UEGlobal.GetHostPlayer().WingID)
        {
            if (Actived_Label != null)
            {
                Actived_Label.gameObject.SetActive(true);
            }

            if (Active_Label != null)
            {
                Active_Label.gameObject.SetActive(false);
            }

            if (ActiveWing != null)
            {
                ActiveWing.SetEnable(false);
            }
        }
        else
        {
            if (Actived_Label != null)
            {
                Actived_Label.gameObject.SetActive(false);
            }

            if (Active_Label != null)
            {
                Active_Label.gameObject.SetActive(true);
            }

            WingCell cell = GetWingCellData(mCurSelWingID);
            if (ActiveWing != null)
            {
                if (cell != null && cell.state == WING_STATE.WING_STATE_OK)
                {
                    ActiveWing.SetEnable();
                }
                else
                {
                    ActiveWing.SetEnable(false);
                }
            }
        }
    }

    /// <summary>
    /// Shows or hides the point view, the attribute rows and the activate button together,
    /// refreshes the labels, then restarts tween group 5 on this panel.
    /// </summary>
    private void DisPlayGeneralPage(bool isDisplay)
    {
        DisPlayQuenchingPoints(isDisplay);
        DisPlayQuenchingInfo(isDisplay);
        if (ActiveWing != null)
        {
            ActiveWing.gameObject.SetActive(isDisplay);
        }

        UpdateLabel();

        UEUITools.ResetTween(this, 5, true, false);
        UEUITools.PlayTween(this, 5, true);
    }

    /// <summary>
    /// Returns the first listed cell with the given wing id, or null.
    /// </summary>
    private WingCell GetWingCellData(int id)
    {
        if (cellData != null)
        {
            for (int i = 0; i < cellData.Count; ++i)
            {
                if (cellData[i] != null && cellData[i].wingID == id)
                {
                    return cellData[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 显示右侧页面的雕纹点并显示及更新状态
    /// </summary>
    private void DisPlayQuenchingPoints(bool isDisplay)
    {
        WingCell cell = GetWingCellData(mCurSelWingID); ;
        if (isDisplay && cell != null && cell.state == WING_STATE.WING_STATE_OK)
        {
            // Index of the last quenched point, -1 when nothing is known; for example 2 quenched
            // of 5 configured gives 1, so points 0 and 1 show their attribute effect, point 2 is
            // unlocked with a playing tween and points 3 and 4 are locked.
            int currentDiaowen = mCurrentInfo != null ? mCurrentInfo.quench_point_conut - 1 : -1;
            if (mCurrentInfo != null && mCurQuenchingConf != null && mCurQuenchingConf.quenchingScreenPoints != null)
            {
                int confDiaowenCount = mCurQuenchingConf.quench_point_count;
                // Zero or negative means the pool already has enough objects and the surplus must
                // be hidden; positive means GetQuenchingPoint will create the missing ones inside
                // the loop below.
                int needAddDiaowen = confDiaowenCount - QuenchingPoints_Nodes.Count;

                if (needAddDiaowen <= 0)
                {
                    for (int i = 0; i < QuenchingPoints_Nodes.Count; ++i)
                    {
                        if (i < confDiaowenCount)
                        {
                            // quenchingScreenPoints must have at least quench_point_count entries
                            // and quenchingInfos at least quench_point_conut, as both are indexed
                            // without a length check.
                            WING_QUENCHING_CONFIG.QuenchingPointPosition point = mCurQuenchingConf.quenchingScreenPoints[i];
                            GameObject obj = GetQuenchingPoint(i);
                            if (obj != null)
                            {
                                Transform objTransfrom = obj.transform;
                                obj.SetActive(true);
                                if (QuenchingPointParent_Node != null)
                                {
                                    // The point is reparented before its localPosition is set,
                                    // since localPosition is measured from the parent.
                                    obj.transform.parent = QuenchingPointParent_Node.transform;
                                }

                                DlgWingQuenchingPoint quenchPoint = obj.GetComponent<DlgWingQuenchingPoint>();
                                if (i <= currentDiaowen)
                                {
                                    if (i >= 0)
                                    {
                                        quenchPoint.SetPointEffect((QuenchingPointAttr)mCurrentInfo.quenchingInfos[i].type);
                                        quenchPoint.StopTween();
                                    }
                                }
                                else if (i == currentDiaowen + 1)
                                {
                                    quenchPoint.SetPointLock(false);
                                    quenchPoint.PlayTween();
                                }
                                else
                                {
                                    quenchPoint.SetPointLock();
                                    quenchPoint.StopTween();
                                }

                                objTransfrom.localPosition = new Vector3(point.x, point.y);
                            }
                        }
                        else
                        {
                            // Pool objects beyond the configured count have their effect removed
                            // and are hidden, so a wing with fewer points does not show leftovers
                            // from a previous wing.
                            GameObject obj = GetQuenchingPoint(i);
                            DlgWingQuenchingPoint point = obj.GetComponent<DlgWingQuenchingPoint>();
                            if (point != null)
                            {
                                point.RemoveEffect();
                                point.StopTween();
                            }

                            obj.SetActive(false);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < confDiaowenCount; ++i)
                    {
                        WING_QUENCHING_CONFIG.QuenchingPointPosition point = mCurQuenchingConf.quenchingScreenPoints[i];
                        GameObject obj = GetQuenchingPoint(i);
                        if (obj != null)
                        {
                            Transform objTransfrom = obj.transform;
                            obj.SetActive(true);
                            if (QuenchingPointParent_Node != null)
                            {
                                obj.transform.parent = QuenchingPointParent_Node.transform;
                            }
                            objTransfrom.localPosition = new Vector3(point.x, point.y);
                            DlgWingQuenchingPoint quenchPoint = obj.GetComponent<DlgWingQuenchingPoint>();
                            if (i <= currentDiaowen)
                            {
                                if (i >= 0)
                                {
                                    quenchPoint.SetPointEffect((QuenchingPointAttr)mCurrentInfo.quenchingInfos[i].type);
                                    quenchPoint.StopTween();
                                }
                            }
                            else if (i == currentDiaowen + 1)
                            {
                                quenchPoint.SetPointLock(false);
                                quenchPoint.PlayTween();
                            }
                            else
                            {
                                quenchPoint.SetPointLock();
                                quenchPoint.StopTween();
                            }
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < QuenchingPoints_Nodes.Count; ++i)
                {
                    if (QuenchingPoints_Nodes[i] != null)
                    {
                        DlgWingQuenchingPoint point = QuenchingPoints_Nodes[i].GetComponent<DlgWingQuenchingPoint>();
                        if (point != null)
                        {
                            point.RemoveEffect();
                            point.StopTween();
                        }

                        QuenchingPoints_Nodes[i].gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            // The not-unlocked tip appears whenever this branch sees a locked cell, including
            // calls made only to hide the page.
            if (cell != null && cell.state != WING_STATE.WING_STATE_OK)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("WINGQUENCHING_NOTUNLOCK"), DlgTipMan.MessageType.ERROR);
            }

            for (int i = 0; i < QuenchingPoints_Nodes.Count; ++i)
            {
                if (QuenchingPoints_Nodes[i] != null)
                {
                    DlgWingQuenchingPoint point = QuenchingPoints_Nodes[i].GetComponent<DlgWingQuenchingPoint>();
                    if (point != null)
                    {
                        point.RemoveEffect();
                        point.StopTween();
                    }

                    QuenchingPoints_Nodes[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 显示右侧属性
    /// </summary>
    /// <param name="isDisplay"></param>
    private void DisPlayQuenchingInfo(bool isDisplay)
    {
        WingCell cell = GetWingCellData(mCurSelWingID);
        if (isDisplay && cell != null && cell.state == WING_STATE.WING_STATE_OK)
        {
            // This method loads the config directly for mCurSelWingID, while the colors below come
            // from GetColorCode, which reads mCurQuenchingConf.
            WING_QUENCHING_CONFIG conf = UEDataUtil.GetWingQuenchingConfig((uint)mCurSelWingID);
            if (conf != null)
            { 
                int diaowen = conf.quench_point_count;

                if (QuenchingAttr_TopNode != null)
                {
                    QuenchingAttr_TopNode.gameObject.SetActive(true);
                }

                if (WingLevel_Label != null)
                {
                    if (this.mWingXml != null)
                    {
                        for (int i = 0; i < this.mWingXml.Count; ++i)
                        {
                            if (this.mWingXml[i] != null && this.mWingXml[i].tid == mCurSelWingID)
                            {
                                // The stage text is taken from the first UI row whose tid matches
                                // the selected wing.
                                this.WingLevel_Label.text = UEHostWing.GetWingStageString(this.mWingXml[i].level);
                                this.WingLevel_Label.gameObject.SetActive(true);
                                break;
                            }
                        }
                    }
                    else
                    {
                        WingLevel_Label.text = null;
                    }
                }

                if (QuenchingAttr_Nodes != null)
                {
                    for (int i = 0; i < QuenchingAttr_Nodes.Length; ++i)
                    {
                        if (QuenchingAttr_Nodes[i] != null)
                        {
                            if (i < diaowen)
                            {
                                QuenchingAttr_Nodes[i].gameObject.SetActive(true);
                                if (QuenchingAttrName_Labels != null && QuenchingAttrName_Labels.Length > i)
                                {
                                    if (QuenchingAttrName_Labels[i] != null)
                                    {
                                        if(mCurrentInfo != null && mCurrentInfo.quench_point_conut > i)
                                        {
                                            QuenchingAttrName_Labels[i].color = GetColorCode(mCurrentInfo.quenchingInfos[i].value);
                                            QuenchingAttrName_Labels[i].text = GetAttrName((QuenchingPointAttr)mCurrentInfo.quenchingInfos[i].type);
                                        }
                                        else
                                        {
                                            QuenchingAttrName_Labels[i].color = Color.gray;
                                            QuenchingAttrName_Labels[i].text = UEGlobal.GetString("WINGQUENCHING_NO_ATTR");
                                        }
                                    }
                                }

                                if (QuenchingAttrValue_Labels != null && QuenchingAttrValue_Labels.Length > i)
                                {
                                    if (QuenchingAttrValue_Labels[i] != null)
                                    {
                                        if(mCurrentInfo != null && mCurrentInfo.quench_point_conut > i)
                                        {
                                            string endString = null;
                                            // The top tier's upper limit is the maximum value;
                                            // quenchingQualities must be non-empty here. Example:
                                            // tiers ending at 30, 60 and 100 give limit 100, so a
                                            // value of 100 gets the max-value text appended.
                                            int limit = conf.quenchingQualities[conf.quenchingQualities.Length - 1].upperLimit;
                                            if (mCurrentInfo.quenchingInfos[i].value == limit)
                                            {
                                                endString = UEGlobal.GetString("WINGQUENCHING_MAXVALUE");
                                            }

                                            QuenchingAttrValue_Labels[i].color = GetColorCode(mCurrentInfo.quenchingInfos[i].value);
                                            QuenchingAttrValue_Labels[i].text = mCurrentInfo.quenchingInfos[i].value.ToString() + endString;
                                        }
                                        else
                                        {
                                            QuenchingAttrValue_Labels[i].color = Color.gray;
                                            QuenchingAttrValue_Labels[i].text = null;  
                                        }
                                    }
                                }
                            }
                            else
                            {
                                QuenchingAttr_Nodes[i].gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
            else
            {
                if (QuenchingAttr_TopNode != null)
                {
                    QuenchingAttr_TopNode.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (QuenchingAttr_TopNode != null)
            {
                QuenchingAttr_TopNode.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 获取第n个雕纹点（自动变大List）
    /// </summary>
    /// <param name="index">0开始</param>
    private GameObject GetQuenchingPoint(int index)
    {
        if (QuenchingPoints_Nodes != null && index >= 0)
        {
            if (index < QuenchingPoints_Nodes.Count)
            {
                return QuenchingPoints_Nodes[index];
            }
            else
            {
                int needAddCount = index - QuenchingPoints_Nodes.Count + 1;
                int nowCount = QuenchingPoints_Nodes.Count;
                for (int i = 0; i < needAddCount; ++i)
                {
                    AddANewQuenchingPoint(nowCount + i);
                }

                return QuenchingPoints_Nodes[index];
            }
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 添加一个雕纹点
    /// </summary>
    /// <param name="index"></param>
    private void AddANewQuenchingPoint(int index)
    {
        // Creates one point under the parent node, initialises it with this panel and its index,
        // and adds it to the pool hidden; DisPlayQuenchingPoints activates it when needed.
        if (QuenchingPointPrefab_Prefab == null || QuenchingPoints_Nodes == null)
        {
            return;
        }

        GameObject obj = UEMonoTools.CreateChild(this.QuenchingPointParent_Node, this.QuenchingPointPrefab_Prefab);
        if (obj != null)
        {
            DlgWingQuenchingPoint point = obj.GetComponent<DlgWingQuenchingPoint>();
            if (point != null)
            {
                point.Init(this, index);
            }
            obj.SetActive(false);

            // Names the object with a two-digit suffix, so index 7 is named after the prefab
            // followed by 07.
            obj.name = QuenchingPointPrefab_Prefab.name + index.ToString("d2");
            QuenchingPoints_Nodes.Add(obj);
        }
    }

    /// <summary>
    /// 某个雕纹点被点击
    /// </summary>
    /// <param name="index"></param>
    public void OnQuenchingPointClick(int index)
    {
        // Only a point that IsPointCanQuenching accepts replaces the general page with the
        // selected page; the index is stored first because the selected page reads it while
        // building.
        if (IsPointCanQuenching(index))
        {
            mCurSelQuenchingPointIndex = index;
            DisPlayGeneralPage(false);
            DisPlaySelectedPage(true);
        }
    }

    /// <summary>
    /// Accepts index from 0 up to the quenched count, bounded by the configured count; for example
    /// 2 quenched of 5 accepts 0, 1 and 2, and 5 quenched of 5 accepts 0 to 4. A rejection shows
    /// the not-unlocked tip.
    /// </summary>
    private bool IsPointCanQuenching(int index, bool shownotify = true)
    {
        int confDiaowenCount = mCurQuenchingConf != null ? mCurQuenchingConf.quench_point_count : 0;
        int diaowen = mCurrentInfo != null ? mCurrentInfo.quench_point_conut : 0;
        if (index <= diaowen && index < confDiaowenCount && index >= 0)
        {
            return true;
        }
        else
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("WINGQUENCHING_CUR_NOT_UNLOCK"), DlgTipMan.MessageType.ERROR);
            return false;
        }
    }

    /// <summary>
    /// 点击了激活按钮
    /// </summary>
    public void OnActiveButtonClick()
    {
        // Sends an activation request only when the selected wing is not already the player's
        // current one; the first argument 1 is passed unchanged to RequestWing.
        if (mCurSelWingID != UEGlobal.GetHostPlayer().WingID)
        {
            UEHostUser user = UEGlobal.GetHostUser();
            if (user == null)
            {
                return;
            }

            user.HostWing.RequestWing(1, mCurSelWingID);
        }
    }
    #endregion

    #region ***革新界面***
    /// <summary>
    /// 显示操作界面
    /// </summary>
    private void DisPlaySelectedPage(bool isDisplay)
    {
        SetQuenchingMaterialIcons();
        DisplayQuenchingOperationUI(isDisplay);
        ResetQuenchingInputState();
        DisPlayQuenchingCompare(isDisplay);
        UpdateQuenchingMoneyAndItem();
        ShowQuenchingButtons(false);

        SelectMost();
        ActiveSwitchButtons(true);

        UEUITools.ResetTween(this, 4, true, false);
        UEUITools.PlayTween(this, 4, true);
    }

    /// <summary>
    /// 选择最多数量的物品
    /// </summary>
    void SelectMost()
    {
        // Picks the first material with the strictly highest pack count; for example counts 0, 3,
        // 3, 1, 0 select index 1, and when all are zero index 0 is selected.
        if (materialIDs != null)
        {
            int max = 0;
            int index = 0;
            int maxHave = 0;
            for (int i = 0; i < materialIDs.Length; ++i)
            {
                maxHave = UEGlobal.GetHostPackSet() != null ? UEGlobal.GetHostPackSet().GetItemNum((uint)materialIDs[i], true) : 0;
                if (maxHave > max)
                {
                    max = maxHave;
                    index = i;
                }
            }

            if (ItemGridView != null)
            {
                ItemGridView.SelectCell(index);
            }
        }
    }

    /// <summary>
    /// 选择需要的物品
    /// </summary>
    private void SetQuenchingMaterialIcons()
    {
        // Both icon lists are paired with materialIDs by position; icons past the fifth are left
        // as they are.
        if (!isMaterialSet)
        {
            isMaterialSet = true;
            if (QuenchingMaterial_Icons != null)
            {
                for (int i = 0; i < QuenchingMaterial_Icons.Count; ++i)
                {
                    if (QuenchingMaterial_Icons[i] != null && i < materialIDs.Length)
                    {
                        QuenchingMaterial_Icons[i].SetItem((uint)materialIDs[i]);
                    }
                }
            }

            if (QuenchingTweenMaterial_Icons != null)
            {
                for (int i = 0; i < QuenchingTweenMaterial_Icons.Count; ++i)
                {
                    if (QuenchingTweenMaterial_Icons[i] != null && i < materialIDs.Length)
                    {
                        QuenchingTweenMaterial_Icons[i].SetItem((uint)materialIDs[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 显示革新界面
    /// </summary>
    /// <param name="isDisplay"></param>
    private void DisplayQuenchingOperationUI(bool isDisplay)
    {
        // Showing the operation page also lights the selected point from stored data, and hiding
        // it removes the point's effect.
        if (WingQuenching_Node != null)
        {
            WingQuenching_Node.SetActive(isDisplay);
        }

        if (SelectedQuenchingPoint != null)
        {
            SelectedQuenchingPoint.gameObject.SetActive(isDisplay);
        }

        if (isDisplay)
        {
            UpdateSelectedQuenchingPoint();
        }
        else
        {
            RemoveSelectedPointEffect();
        }
    }

    /// <summary>
    /// 更新选中的雕纹点的特效
    /// </summary>
    /// <param name="type"></param>
    private void UpdateSelectedQuenchingPoint(QuenchingPointAttr type, bool isLock = false, bool isHaveType = true)
    {
        // Chooses one look for the selected point: locked when isLock is set, unlocked but empty
        // when there is no type, otherwise the effect for type.
        if (SelectedQuenchingPoint == null)
        {
            return;
        }

        if (isLock)
        {
            SelectedQuenchingPoint.SetPointLock();
            return;
        }
        else if(!isLock && !isHaveType)
        {
            SelectedQuenchingPoint.SetPointLock(false);
            return;
        }
        else if(!isLock && isHaveType)
        {
            SelectedQuenchingPoint.SetPointEffect(type);
            return;
        }
    }

    /// <summary>
    /// 更新选中的雕纹点的特效
    /// </summary>
    private void UpdateSelectedQuenchingPoint()
    {
        // Derives the selected point's look from host data: a quenched index shows its stored
        // attribute effect, the next unquenched index shows unlocked, any higher index shows
        // locked.
        if (mCurrentInfo != null && SelectedQuenchingPoint != null)
        {
            if (mCurSelQuenchingPointIndex < mCurrentInfo.quench_point_conut)
            {
                if (mCurSelQuenchingPointIndex >= 0)
                {
                    SelectedQuenchingPoint.SetPointEffect((QuenchingPointAttr)mCurrentInfo.quenchingInfos[mCurSelQuenchingPointIndex].type);
                }
            }
            else if (mCurSelQuenchingPointIndex == mCurrentInfo.quench_point_conut)
            {
                SelectedQuenchingPoint.SetPointLock(false);
            }
            else
            {
                SelectedQuenchingPoint.SetPointLock();
            }
        }
    }

    /// <summary>
    /// 停止并移除选中的雕纹点特效
    /// </summary>
    private void RemoveSelectedPointEffect()
    {
        if (SelectedQuenchingPoint != null)
        {
            SelectedQuenchingPoint.RemoveEffect();
        }
    }

    /// <summary>
    /// 重置投入并根据情况初始化
    /// </summary>
    private void ResetQuenchingInputState(bool isResetCheckState = false)
    {
        // Zeroes every material input and then refreshes buttons, counts, percent, point switch
        // buttons and the type-only box from that empty state; isResetCheckState also unchecks the
        // type-only flag.
        if (materialInput != null)
        {
            for (int i = 0; i < materialInput.Length; ++i)
            {
                materialInput[i] = 0;
            }
        }

        InitMaterialBtnState();
        UpdateAllMaterailNumLabel();
        UpdateQuenchingPercent();
        InitQuenchingSwitchButton();
        InitTypeOnlyCheckBox(isResetCheckState);
    }

    /// <summary>
    /// 重置投入并根据情况初始化
    /// </summary>
    private void ResetQuenchingInputState2(bool isResetCheckState = false)
    {
        UpdateAllMaterailNumLabel();
        UpdateQuenchingPercent();
        InitQuenchingSwitchButton();
        InitTypeOnlyCheckBox(isResetCheckState);
    }


    /// <summary>
    /// 刷新所有的革新材料
    /// </summary>
    private void UpdateAllMaterailNumLabel()
    {
        // Writes each material label as input over stock, for example 2/7 when 2 of 7 owned are
        // put in; labels past the fifth are cleared.
        if (QuenchingMaterialNum_Labels != null)
        {
            for (int i = 0; i < QuenchingMaterialNum_Labels.Length; ++i)
            {
                if (QuenchingMaterialNum_Labels[i] != null)
                {
                    if (i < materialIDs.Length && i < materialInput.Length)
                    {
                        int hostHaveNum = UEGlobal.GetHostPackSet() != null ? UEGlobal.GetHostPackSet().GetItemNum((uint)materialIDs[i], true) : 0;
                        QuenchingMaterialNum_Labels[i].text = materialInput[i].ToString() + "/" + hostHaveNum.ToString();
                    }
                    else
                    {
                        QuenchingMaterialNum_Labels[i].text = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 刷新特定的革新材料
    /// </summary>
    private void UpdateMaterialNumLabel(int index)
    {
        // Single-label version of UpdateAllMaterailNumLabel, used after one material count
        // changes; an index outside the labels does nothing.
        if (QuenchingMaterialNum_Labels != null && index >= 0 && index < QuenchingMaterialNum_Labels.Length &&
            QuenchingMaterialNum_Labels[index] != null)
        {
            if (index < materialIDs.Length && index < materialInput.Length)
            {
                int hostHaveNum = UEGlobal.GetHostPackSet() != null ? UEGlobal.GetHostPackSet().GetItemNum((uint)materialIDs[index], true) : 0;
                QuenchingMaterialNum_Labels[index].text = materialInput[index].ToString() + "/" + hostHaveNum.ToString();
            }
            else
            {
                QuenchingMaterialNum_Labels[index].text = null;
            }
        }
    }

    /// <summary>
    /// 刷新革新成功概率
    /// </summary>
    private void UpdateQuenchingPercent()
    {
        // Turns the raw chance into a whole percent: at most 0.00002 (which includes the -1
        // no-input value) shows 0, below one half rounds up, below 1 rounds down, and 1 or more
        // shows 100; for example 0.00502 shows 1, 0.60002 shows 60 and 1.00002 shows 100.
        float percent = GetCurQuenchingPercent();
        
        int intPercent = 0;
        if (percent <= 0.00002f)
        {
            intPercent = 0;
        }
        else if (percent < 0.5f)
        {
            intPercent = (int)Mathf.Ceil(percent * 100);
        }
        else if (percent < 1f)
        {
            intPercent = (int)(percent * 100);
        }
        else if (percent >= 1f)
        {
            intPercent = 100;
        }

        if (QuenchingPercent_Label != null)
        {
            QuenchingPercent_Label.text = string.Format(UEGlobal.GetString("WINGQUENCHING_PERCENT"), intPercent.ToString());
        }

        if (QuenchingPercent_Bar != null)
        {
            // The bar uses the unrounded chance between the two ends, so it can differ slightly
            // from the label.
            if (intPercent >= 100)
            {
                QuenchingPercent_Bar.value = 1;
            }
            else if (intPercent <= 0)
            {
                QuenchingPercent_Bar.value = 0;
            }
            else
            {
                QuenchingPercent_Bar.value = percent;
            }
        }
    }

    /// <summary>
    /// 获取当前革新成功率
    /// </summary>
    private float GetCurQuenchingPercent()
    {
        if (materialInput == null || mCurQuenchingConf == null)
        {
            return -1.0f;
        }

        bool noInput = true;
        for (int i = 0; i < materialInput.Length; ++i)
        {
            if (materialInput[i] > 0)
            {
                noInput = false;
                break;
            }
        }

        if (noInput)
        {
            return -1.0f;
        }

        float sum = 0;
        if (materialInput != null && mCurQuenchingConf != null)
        {
            float addUintPercent = isTypeOnly ? mCurQuenchingConf.type_only_suc_prob_uint : mCurQuenchingConf.suc_prob_uint;
            for (int i = 0; i < materialInput.Length; ++i)
            {
                sum += materialInput[i] * addUintPercent;
            }
        }

        // The small constant lifts a float sum lying a hair below a threshold such as 0.5 or 1.0
        // over it.
        sum += 0.00002f;

        if (sum < 0.0f)
        {
            return -1.0f;
        }
        else if (sum > 1.0f)
        {
            // Any total above 1 becomes 1.00002, which CanIncreaseMaterial treats as full and
            // refuses further input.
            return 1.00002f;
        }
        else
        {
            return sum;
        }
    }


    /// <summary>
    /// 显示切换雕纹点按钮
    /// </summary>
    /// <param name="isActive"></param>
    private void ActiveSwitchButtons(bool isActive)
    {
        if (SwitchBtns_Node != null)
        {
            SwitchBtns_Node.SetActive(isActive);
        }
    }

    /// <summary>
    /// 根据条件初始化切换雕纹点按钮
    /// </summary>
    private void InitQuenchingSwitchButton()
    {
        int diaowen = mCurrentInfo != null ? mCurrentInfo.quench_point_conut : 0;
        int confDiaowenCount = mCurQuenchingConf != null ? mCurQuenchingConf.quench_point_count : 0;

        if (mCurSelQuenchingPointIndex == confDiaowenCount - 1 && confDiaowenCount > 0)
        {
            if (NextQuenchingPoint_Btn != null)
            {
                NextQuenchingPoint_Btn.Hide();
            }
        }
        else if (confDiaowenCount == 0)
        {
            if (NextQuenchingPoint_Btn != null)
            {
                NextQuenchingPoint_Btn.Hide();
            }
        }
        else
        {
            if (NextQuenchingPoint_Btn != null)
            {
                NextQuenchingPoint_Btn.Show();
            }
        }

        if (mCurSelQuenchingPointIndex >= diaowen)
        {   // 当前选中点非法
            if (NextQuenchingPoint_Btn != null)
            {
                NextQuenchingPoint_Btn.Hide();
            }
        }

        if (mCurSelQuenchingPointIndex <= 0)
        {
            if (PreQuenchingPoint_Btn != null)
            {
                PreQuenchingPoint_Btn.Hide();
            }
        }
        else
        {
            if (PreQuenchingPoint_Btn != null)
            {
                PreQuenchingPoint_Btn.Show();
            }
        }
    }

    /// <summary>
    /// 点击了切换至上一个点按钮
    /// </summary>
    private void PreQuenchingPointBtnOnClick()
    {
        // A pending result first asks the player to give it up; CancelConfirm then calls
        // GoToPrePoint.
        if (CheckNeedToSave(NextOperationAfterGiveUpSaveResult.PrePoint))
        {
            return;
        }

        GoToPrePoint();
    }

    /// <summary>
    /// 点击了切换至下一个点按钮
    /// </summary>
    private void NextQuenchingPointBtnOnClick()
    {
        // A pending result first asks the player to give it up; CancelConfirm then calls
        // GoToNextPoint.
        if (CheckNeedToSave(NextOperationAfterGiveUpSaveResult.NextPoint))
        {
            return;
        }

        GoToNextPoint();
    }


    /// <summary>
    /// 跳转至下一个雕纹点
    /// </summary>
    private void GoToNextPoint()
    {
        int diaowen = mCurrentInfo != null ? mCurrentInfo.quench_point_conut : 0;
        int confDiaowenCount = mCurQuenchingConf != null ? mCurQuenchingConf.quench_point_count : 0;
        if (mCurSelQuenchingPointIndex < diaowen && mCurSelQuenchingPointIndex + 1 < confDiaowenCount && diaowen > 0)
        {
            ++mCurSelQuenchingPointIndex;
        }
        else if(mCurSelQuenchingPointIndex >= diaowen || diaowen == 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("WINGQUENCHING_NOT_UNLOCK"), DlgTipMan.MessageType.ERROR);
            return;
        }

        // Landing on index 1 means the previous point exists, so the previous-point button is
        // shown.
        if (mCurSelQuenchingPointIndex == 1)
        {
            if (PreQuenchingPoint_Btn != null)
            {
                PreQuenchingPoint_Btn.Show();
            }
        }

        if (mCurSelQuenchingPointIndex >= diaowen || diaowen == 0)
        {
            this.NextQuenchingPoint_Btn.Hide();
        }

        if (mCurSelQuenchingPointIndex == confDiaowenCount - 1 && confDiaowenCount > 0)
        {
            if (NextQuenchingPoint_Btn != null)
            {
                NextQuenchingPoint_Btn.Hide();
            }
        }

        // Refreshes the compare view, keeps the material inputs, recomputes percent, cost and the
        // type-only box for the new point, relights the selected point and hides the save and
        // give-up buttons.
        UpdateQuenchingPointValue();
        ResetQuenchingInputState2();
        UpdateQuenchingMoneyAndItem();
        UpdateSelectedQuenchingPoint();
        ShowQuenchingButtons(false);
    }

    /// <summary>
    /// 跳转至上一个雕纹点
    /// </summary>
    private void GoToPrePoint()
    {
        int diaowen = mCurrentInfo != null ? mCurrentInfo.quench_point_conut : 0;
        int confDiaowenCount = mCurQuenchingConf != null ? mCurQuenchingConf.quench_point_count : 0;
        if (mCurSelQuenchingPointIndex > 0)
        {
            --mCurSelQuenchingPointIndex;
        }

        if (mCurSelQuenchingPointIndex == 0)
        {
            if (PreQuenchingPoint_Btn != null)
            {
                PreQuenchingPoint_Btn.Hide();
            }
        }

        if (mCurSelQuenchingPointIndex == diaowen - 1 && diaowen < confDiaowenCount && diaowen > 0)
        {
            if (NextQuenchingPoint_Btn != null)
            {
                NextQuenchingPoint_Btn.Show();
            }
        }

        if (mCurSelQuenchingPointIndex == confDiaowenCount - 2)
        {
            if (NextQuenchingPoint_Btn != null)
            {
                NextQuenchingPoint_Btn.Show();
            }
        }

        UpdateQuenchingPointValue();
        ResetQuenchingInputState2();
        UpdateQuenchingMoneyAndItem();
        ShowQuenchingButtons(false);
        UpdateSelectedQuenchingPoint();
    }
    #endregion

    #region  ***革新物品***
    /// <summary>
    /// 初始化按钮回调
    /// </summary>
    /// <param name="item"> 创建的cell</param>
    /// <param name="index"> 创建的index</param>
    public void OnItemCallBack(DlgGridCell cell, int index)
    {
        if (!isNeedConfirmResult)
        {
            ShowOperationBtns(true, index);
            selectItemIndex = index;
            UEUITools.ResetTween(this, 3, true, false);
            UEUITools.PlayTween(this, 3, true);
        }
    }

    #region *** 功能 ***
    /// <summary>
    /// 初始化所有投入按钮的状态
    /// </summary>
    private void InitMaterialBtnState()
    {
        if (ReduceMaterial_Btns != null && IncreaseMaterial_Btns != null && materialIDs != null)
        {
            for (int i = 0; i < ReduceMaterial_Btns.Count; ++i)
            {
                if (ReduceMaterial_Btns[i] != null)
                {
                    ReduceMaterial_Btns[i].SetEnable(false);
                }
            }

            for (int i = 0; i < IncreaseMaterial_Btns.Count; ++i)
            {
                if (IncreaseMaterial_Btns[i] != null && materialIDs.Length > i)
                {
                    IncreaseMaterial_Btns[i].SetEnable(true);
                }
            }
        }

        if (QuenchingMaterialOperationBtns_Nodes != null)
        {
            for (int i = 0; i < QuenchingMaterialOperationBtns_Nodes.Count; ++i)
            {
                if (QuenchingMaterialOperationBtns_Nodes[i] != null)
                {
                    QuenchingMaterialOperationBtns_Nodes[i].gameObject.SetActive(false);
                }
            }
        }

        if (ItemGridView != null)
        {
            ItemGridView.UnSelectCell();
            List<DlgGridCell> lst = ItemGridView.GetCellList();
            if (lst != null)
            {
                for (int i = 0; i < lst.Count; ++i)
                {
                    DlgGridCell cell = lst[i];
                    if (cell != null)
                    {
                        BoxCollider collider = cell.GetComponent<BoxCollider>();
                        if (collider != null && collider.enabled == false)
                        {
                            collider.enabled = !isNeedConfirmResult;
                        }
                    }
                }
            }
        }

    }


    #region 快捷购买和增加减少材料
    /// <summary>
    /// The fast buy handlers open the general purchase dialog for the material at their position in
    /// materialIDs.
    /// </summary>
    void FastBuyMaterial1Btn_OnClick()
    {
        DlgGeneralItemBuy dlg = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);
        if (dlg != null)
        {
            dlg.InitData((uint)materialIDs[0]);
        }

    }

    /// <summary>
    /// When the increase succeeds and the count has just become 1, the minus button is enabled; the
    /// fast buy button is then shown or hidden by UpdateMaterialAddBtn.
    /// </summary>
    void IncreaseMaterial1Btn_OnClick()
    {
        int hostHave = 0;      
        if (CanIncreaseMaterial(0, out hostHave))
        {
            if (materialInput[0] == 1)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[0].SetEnable();
                }
            }
            UpdateMaterialAddBtn(0);
        }
    }

    /// <summary>
    /// When the decrease succeeds and the count has just reached 0, the minus button is disabled
    /// again.
    /// </summary>
    void DecreaseMaterial1Btn_OnClick()
    {
        int hostHave = 0;
        if (CanDecreaseMaterial(0, out hostHave))
        {
            if (materialInput[0] == 0)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[0].SetEnable(false);
                }
            }
            UpdateMaterialAddBtn(0);
        }
    }

    void IncreaseMaterial1Btn_OnKeepPress()
    {   
        int hostHave = 0;
        if (CanIncreaseMaterial(0, out hostHave, false))
        {
            if (materialInput[0] == 1)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[0].SetEnable();
                }
            }
            UpdateMaterialAddBtn(0);
        }
    }

    void DecreaseMaterial1Btn_OnKeepPress()
    {
        int hostHave = 0;
        if (CanDecreaseMaterial(0, out hostHave, false))
        {
            if (materialInput[0] == 0)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[0].SetEnable(false);
                }
            }
            UpdateMaterialAddBtn(0);
        }
    }

    /// <summary>
    /// Handlers for the second material repeat the first material's logic with position 1.
    /// </summary>
    void FastBuyMaterial2Btn_OnClick()
    {
        DlgGeneralItemBuy dlg = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);
        if (dlg != null)
        {
            dlg.InitData((uint)materialIDs[1]);
        }

    }
    void IncreaseMaterial2Btn_OnClick()
    {
        int hostHave = 0;
        if (CanIncreaseMaterial(1, out hostHave))
        {
            if (materialInput[1] == 1)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[1].SetEnable();
                }
            }
            UpdateMaterialAddBtn(1);
        }
    }

    void DecreaseMaterial2Btn_OnClick()
    {
        int hostHave = 0;
        if (CanDecreaseMaterial(1, out hostHave))
        {
            if (materialInput[1] == 0)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[1].SetEnable(false);
                }
            }
            UpdateMaterialAddBtn(1);
        }
    }

    void IncreaseMaterial2Btn_OnKeepPress()
    {
        int hostHave = 0;
        if (CanIncreaseMaterial(1, out hostHave, false))
        {
            if (materialInput[1] == 1)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[1].SetEnable();
                }
            }
            UpdateMaterialAddBtn(1);
        }
    }

    void DecreaseMaterial2Btn_OnKeepPress()
    {
        int hostHave = 0;
        if (CanDecreaseMaterial(1, out hostHave, false))
        {
            if (materialInput[1] == 0)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[1].SetEnable(false);
                }
            }
            UpdateMaterialAddBtn(1);
        }
    }

    /// <summary>
    /// Handlers for the third material repeat the same logic with position 2.
    /// </summary>
    void FastBuyMaterial3Btn_OnClick()
    {
        DlgGeneralItemBuy dlg = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);
        if (dlg != null)
        {
            dlg.InitData((uint)materialIDs[2]);
        }

    }

    void IncreaseMaterial3Btn_OnClick()
    {       
        int hostHave = 0;
        if (CanIncreaseMaterial(2, out hostHave))
        {
            if (materialInput[2] == 1)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[2].SetEnable();
                }
            }
            UpdateMaterialAddBtn(2);
        }
    }

    void DecreaseMaterial3Btn_OnClick()
    {
        int hostHave = 0;
        if (CanDecreaseMaterial(2, out hostHave))
        {
            if (materialInput[2] == 0)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[2].SetEnable(false);
                }
            }
            UpdateMaterialAddBtn(2);
        }
    }

    void IncreaseMaterial3Btn_OnKeepPress()
    {
        int hostHave = 0;
        if (CanIncreaseMaterial(2, out hostHave, false))
        {
            if (materialInput[2] == 1)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[2].SetEnable();
                }
            }
            UpdateMaterialAddBtn(2);
        }
    }

    void DecreaseMaterial3Btn_OnKeepPress()
    {
        int hostHave = 0;
        if (CanDecreaseMaterial(2, out hostHave, false))
        {
            if (materialInput[2] == 0)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[2].SetEnable(false);
                }
            }
            UpdateMaterialAddBtn(2);
        }
    }

    /// <summary>
    /// Handlers for the fourth material repeat the same logic with position 3.
    /// </summary>
    void FastBuyMaterial4Btn_OnClick()
    {
        DlgGeneralItemBuy dlg = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);
        if (dlg != null)
        {
            dlg.InitData((uint)materialIDs[3]);
        }

    }

    void IncreaseMaterial4Btn_OnClick()
    {       
        int hostHave = 0;
        if (CanIncreaseMaterial(3, out hostHave))
        {
            if (materialInput[3] == 1)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[3].SetEnable();
                }
            }
            UpdateMaterialAddBtn(3);
        }
    }

    void DecreaseMaterial4Btn_OnClick()
    {
        int hostHave = 0;
        if (CanDecreaseMaterial(3, out hostHave))
        {
            if (materialInput[3] == 0)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[3].SetEnable(false);
                }
            }
            UpdateMaterialAddBtn(3);
        }
    }

    void IncreaseMaterial4Btn_OnKeepPress()
    {
        int hostHave = 0;
        if (CanIncreaseMaterial(3, out hostHave, false))
        {
            if (materialInput[3] == 1)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[3].SetEnable();
                }
            }
            UpdateMaterialAddBtn(3);
        }
    }

    void DecreaseMaterial4Btn_OnKeepPress()
    {
        int hostHave = 0;
        if (CanDecreaseMaterial(3, out hostHave, false))
        {
            if (materialInput[3] == 0)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[3].SetEnable(false);
                }
            }
            UpdateMaterialAddBtn(3);
        }
    }


    /// <summary>
    /// Handlers for the fifth material repeat the same logic with position 4.
    /// </summary>
    void FastBuyMaterial5Btn_OnClick()
    {
        DlgGeneralItemBuy dlg = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);
        if (dlg != null)
        {
            dlg.InitData((uint)materialIDs[4]);
        }

    }
    void IncreaseMaterial5Btn_OnClick()
    {        
        int hostHave = 0;
        if (CanIncreaseMaterial(4, out hostHave))
        {
            if (materialInput[4] == 1)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[4].SetEnable();
                }
            }
            UpdateMaterialAddBtn(4);
        }
    }

    void DecreaseMaterial5Btn_OnClick()
    {
        int hostHave = 0;
        if (CanDecreaseMaterial(4, out hostHave))
        {
            if (materialInput[4] == 0)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[4].SetEnable(false);
                }
            }
            UpdateMaterialAddBtn(4);
        }
    }

    void IncreaseMaterial5Btn_OnKeepPress()
    {
        int hostHave = 0;
        if (CanIncreaseMaterial(4, out hostHave, false))
        {
            if (materialInput[4] == 1)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[4].SetEnable();
                }
            }
            UpdateMaterialAddBtn(4);
        }
    }

    void DecreaseMaterial5Btn_OnKeepPress()
    {
        int hostHave = 0;
        if (CanDecreaseMaterial(4, out hostHave, false))
        {
            if (materialInput[4] == 0)
            {
                if (ReduceMaterial_Btns != null && ReduceMaterial_Btns.Count == 5)
                {
                    ReduceMaterial_Btns[4].SetEnable(false);
                }
            }
            UpdateMaterialAddBtn(4);
        }
    }

    /// <summary>
    /// 增加一个投入物品
    /// </summary>
    /// <param name="index"> 物品的index </param>
    /// <param name="hostHave"> 玩家拥有该物品的数量 </param>
    /// <returns></returns>
    private bool CanIncreaseMaterial(int index, out int hosthave, bool isShowNotify = true, bool updatePercentIfCan = true)
    {
        if (materialIDs != null && index < materialIDs.Length && materialInput != null && 
            index < materialInput.Length && index >= 0)
        {   // 初始化检查比较多
            hosthave = UEGlobal.GetHostPackSet() != null ? (int)UEGlobal.GetHostPackSet().GetItemNum((uint)materialIDs[index], true) : 0;
            float curPercent = GetCurQuenchingPercent();

            // Owning 3 with 3 already put in refuses the increase and, with notifications on,
            // names the item in the not-enough tip.
            if (materialInput[index] >= hosthave)
            {
                if (isShowNotify)
                {
                    UEIvtrItem ivrt = UEDataUtil.GetIvrtInfo((uint)materialIDs[index]);
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("WINGQUENCHING_ELEMENTWING_NOTENOUGH"), ivrt.Name), DlgTipMan.MessageType.ERROR);
                }
                return false;
            }
            else if (curPercent >= 1.0f)
            {
                if (isShowNotify)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("WINGQUENCHING_PERCENT_MAX"), DlgTipMan.MessageType.ERROR);
                }
                return false;
            }
            else
            {
                ++materialInput[index];
                UpdateMaterialNumLabel(index);
                UpdateQuenchingPercent();
                return true;
            }
        }

        // An index outside the material arrays reports zero stock and no change.
        hosthave = 0;
        return false;
    }

    /// <summary>
    /// 尝试减一个投入物品
    /// </summary>
    /// <param name="index"> 物品的index </param>
    /// <param name="hostHave"> 玩家拥有该物品的数量 </param>
    /// <returns></returns>
    private bool CanDecreaseMaterial(int index, out int hosthave, bool isShowNotify = true, bool updatePercentIfCan = true)
    {
        // Removes one unit when the count is above zero and refreshes the label and chance; at
        // zero it returns false without a tip.
        if (materialIDs != null && index < materialIDs.Length && materialInput != null && 
            index < materialInput.Length && index >= 0)
        {   // 初始化检查比较多
            hosthave = UEGlobal.GetHostPackSet() != null ? (int)UEGlobal.GetHostPackSet().GetItemNum((uint)materialIDs[index], true) : 0;
            if (materialInput[index] > 0)
            {
                --materialInput[index];
                UpdateMaterialNumLabel(index);
                UpdateQuenchingPercent();
                return true;
            }
            else
            {
                return false;
            }
        }

        hosthave = 0;
        return false;
    }
    #endregion

    /// <summary>
    /// 显示投入物品操作按钮并更新按钮
    /// </summary>
    /// <param name="isShow"></param>
    /// <param name="index"></param>
    private void ShowOperationBtns(bool isShow, int index)
    {
        // Hides every material's operation buttons, then shows only the requested one; a negative
        // or out-of-range index leaves all hidden.
        if (QuenchingMaterialOperationBtns_Nodes == null)
        {
            return;
        }

        if (QuenchingMaterialOperationBtns_Nodes != null)
        {
            for (int i = 0; i < QuenchingMaterialOperationBtns_Nodes.Count; ++i)
            {
                if (QuenchingMaterialOperationBtns_Nodes[i] != null)
                {
                    QuenchingMaterialOperationBtns_Nodes[i].gameObject.SetActive(false);
                }
            }
        }

        if (isShow && index >= 0 && QuenchingMaterialOperationBtns_Nodes.Count > index)
        {
            if (QuenchingMaterialOperationBtns_Nodes[index] != null)
            {
                QuenchingMaterialOperationBtns_Nodes[index].gameObject.SetActive(true);
            }

            UpdateMaterialAddBtn(index);
        }
    }

    /// <summary>
    /// 初始化增加减少物品的按钮
    /// </summary>
    /// <param name="index"></param>
    private void UpdateMaterialAddBtn(int index)
    {
        if (materialInput == null || materialIDs == null)
        {
            return;
        }

        if (FastBuyMaterial_Btns == null || FastBuyMaterial_Btns.Count < 5)
        {
            return;
        }

        if (materialInput.Length != 5 || materialIDs.Length != 5)
        {
            return;
        }

        if (index < 0 || index > 4)
        {
            return;
        }

        int num = UEGlobal.GetHostPackSet() != null ? UEGlobal.GetHostPackSet().GetItemNum((uint)materialIDs[index], true) : 0;

        if (FastBuyMaterial_Btns[index] != null)
        {
            if (num == materialInput[index])
            {
                if (!FastBuyMaterial_Btns[index].gameObject.activeSelf)
                {
                    FastBuyMaterial_Btns[index].gameObject.SetActive(true);
                    UEUITools.ResetTween(FastBuyMaterial_Btns[index].gameObject, 3, true, false);
                    UEUITools.PlayTween(FastBuyMaterial_Btns[index].gameObject, 3, true);
                }
            }
            else
            {
                if (FastBuyMaterial_Btns[index].gameObject.activeSelf)
                {
                    FastBuyMaterial_Btns[index].gameObject.SetActive(false);
                }
            }
        }
    }
    #endregion

    #region ***只保留类型革新***
    /// <summary>
    /// 初始化只保留类型选框
    /// </summary>
    /// <param name="isResetCheckState"> 是否需要bool重置false </param>
    private void InitTypeOnlyCheckBox(bool isResetCheckState = false)
    {
        if (QuenchingOnlyType_CheckBox == null)
        {
            return;
        }

        int diaowen = mCurrentInfo != null ? mCurrentInfo.quench_point_conut : 0;
        int confDiaowenCount = mCurQuenchingConf != null ? mCurQuenchingConf.quench_point_count : 0;

        if (isResetCheckState)
        {
            // Resetting goes through the check handler so the chance, cost and compare view are
            // recomputed for the cleared flag.
            UpdateTypeOnlyCheckBoxOnCheck(false);
        }

        if (mCurSelQuenchingPointIndex >= diaowen || isNeedConfirmResult)
        {   // 未革新过的点，或是需要确认的时候，不显示革新选项
            QuenchingOnlyType_CheckBox.gameObject.SetActive(false);
            UpdateQuenchingPercent();
            UpdateQuenchingMoneyAndItem();
        }
        else
        {
            QuenchingOnlyType_CheckBox.gameObject.SetActive(true);
            UpdateQuenchingPercent();
            UpdateQuenchingMoneyAndItem();
        }
    }

    /// <summary>
    /// 只保留类型选框被点击
    /// </summary>
    /// <param name="isCheck"> 是否被选中 </param>
    private void UpdateTypeOnlyCheckBoxOnCheck(bool isCheck)
    {
        // Changing the flag switches the chance step, the fee and the lock markers in the compare
        // view; material inputs are kept, and any total above 1 is capped by
        // GetCurQuenchingPercent.
        mIsTypeOnly = isCheck;
        UpdateQuenchingPercent();
        UpdateQuenchingMoneyAndItem();
        // 重算一下高品质投入消耗
        UpdateQuenchingPointValue();
    }
    #endregion

    #region ***革新保存和放弃***
    /// <summary>
    /// 显示或重置革新保存和放弃按钮的特效
    /// </summary>
    /// <param name="isAfterGetResult"> 当前是否已经有结果出来了 </param>
    private void ShowQuenchingButtons(bool isAfterGetResult)
    {
        // With a result present, the save and give-up buttons replace the normal buttons and get
        // their surround effects; without one the normal buttons return and the effects are turned
        // off.
        if (isAfterGetResult)
        {
            if (AfterRefinementButton_Node != null)
            {
                AfterRefinementButton_Node.gameObject.SetActive(true);
            }

            if (NotRefinementButton_Node != null)
            {
                NotRefinementButton_Node.gameObject.SetActive(false);
            }

            if (QuenchingResultSave_Btn != null)
            {
                QuenchingResultSave_Btn.ShowSurroundEffect();
            }

            if (QuenchingResultGiveUp_Btn != null)
            {
                QuenchingResultGiveUp_Btn.ShowSurroundEffect();
            }

        }
        else
        {
            if (AfterRefinementButton_Node != null)
            {
                AfterRefinementButton_Node.gameObject.SetActive(false);
            }

            if (NotRefinementButton_Node != null)
            {
                NotRefinementButton_Node.gameObject.SetActive(true);
            }

            if (QuenchingResultSave_Btn != null)
            {
                QuenchingResultSave_Btn.ShowSurroundEffect(false);
            }

            if (QuenchingResultGiveUp_Btn != null)
            {
                QuenchingResultGiveUp_Btn.ShowSurroundEffect(false);
            }
        }
    }
    #endregion

    #region ***花费***
    /// <summary>
    /// 更新精力和元宝
    /// </summary>
    private void UpdateQuenchingMoneyAndItem()
    {
        int price = 0;
        int hostHaveItem = 0;
        int needItem = 0;
        DATA_ESSENCE ess = null;
        if (mCurQuenchingConf != null)
        {
            
            price = GetQuenchingMoneyCost();
            needItem = mCurQuenchingConf.consumeItemNum;
            hostHaveItem = UEGlobal.GetHostPackSet() != null ? (int)UEGlobal.GetHostPackSet().GetItemNum((uint)mCurQuenchingConf.consumeItemTid, true) : 0;
            
            DATA_TYPE type;
            // The data entry is cast to the material essence type; any other type yields null, and
            // the icon sprite is then cleared.
            ess = UEGlobal.GetDataMan().GetData((uint)mCurQuenchingConf.consumeItemTid, ID_SPACE.ID_SPACE_ESSENCE, out type) as MINION_MATERIAL_ESSENCE;
        }

        if (Quechning_Fee != null)
        {
            Quechning_Fee.text = price.ToString();
        }

        if (QuenchingItemNum_label != null)
        {
            QuenchingItemNum_label.text = hostHaveItem.ToString() + "/" + needItem.ToString();
        }

        if (QuenchingItem_Icon != null)
        {
            if (ess != null)
            {
                UEUITools.SetSpriteName(QuenchingItem_Icon, UIUtility.GetIconName(ess.item_prop.icon_path));
            }
            else
            {
                QuenchingItem_Icon.spriteName = null;
            }
        }

        if (hostHaveItem >= needItem)
        {   // 补足按钮
            QuenchingItemAdd_Btn.gameObject.SetActive(false);
        }
        else
        {
            QuenchingItemAdd_Btn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 点击补足按钮
    /// </summary>
    private void OnQuenchingItemAddClick()
    {
        // Opens the purchase dialog for the consumable item of the current config; nothing happens
        // without a config.
        if (mCurQuenchingConf != null)
        {
            DlgGeneralItemBuy dlg = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);
            if (dlg != null)
            {
                dlg.InitData((uint)mCurQuenchingConf.consumeItemTid);
            }
        }
    }

    /// <summary>
    /// 点击消耗图标
    /// </summary>
    private void OnQuenchingItemClick()
    {
        // Shows the item hover for the consumable item of the current config.
        if (mCurQuenchingConf != null)
        {
            UIUtility.ShowIvtrItemHover((uint)mCurQuenchingConf.consumeItemTid, DlgEquipHover.From.Other);
        }
    }

    /// <summary>
    /// 获取元宝消耗
    /// </summary>
    /// <returns></returns>
    private int GetQuenchingMoneyCost()
    {
        // Type-only quenching uses its own fee; without a config the cost is 0.
        if (mCurQuenchingConf == null)
        {
            return 0;
        }

        int price = 0;
        if (isTypeOnly)
        {
            price = mCurQuenchingConf.type_only_fee;
        }
        else
        {
            price = mCurQuenchingConf.fee;
        }

        return price;
    }
    #endregion

    /// <summary>
    /// 点击开始革新界面 返回按钮
    /// </summary>
    private void OnQuenchingReturnClick()
    {
        // Return switches back to the general page directly, without going through
        // CheckNeedToSave.
        DisPlayGeneralPage(true);
        DisPlaySelectedPage(false);
    }

    /// <summary>
    /// 点击革新按钮
    /// </summary>
    private void OnQuenchingClick()
    {
        if (materialInput == null)
        {
            return;            
        }

        int sum = 0;
        for (int i = 0; i < materialInput.Length; ++i)
        {
            sum += materialInput[i];
        }

        if (sum == 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("WINGQUENCHING_NOINPUT"), DlgTipMan.MessageType.ERROR);
            return;
        }
        else if (!IsHostHaveEnoughMoneyQuenching())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("WINGQUENCHING_MONEY_NOTENOUGH"), DlgTipMan.MessageType.ERROR);
            return;
        }
        else if (!IsHostHaveEnoughItemQuenching())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("WINGQUENCHING_ITEM_NOTENOUGH"), DlgTipMan.MessageType.ERROR);
            return;
        }
        else if(GetCurQuenchingPercent() < 0.5f)
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("WINGQUENCHING_PERCENT_LOW"), string.Empty, QuenchingConfirm, null);
            return;
        }
        // 禁用右侧ScrollView
        if (ItemGridView != null)
        {
            // The material grid colliders are disabled while the request is outstanding;
            // InitMaterialBtnState re-enables them after a reply unless a result still awaits
            // confirmation.
            List<DlgGridCell> lst = ItemGridView.GetCellList();
            if (lst != null)
            {
                for (int i = 0; i < lst.Count; ++i)
                {
                    DlgGridCell cell = lst[i];
                    if (cell != null)
                    {
                        BoxCollider collider = cell.GetComponent<BoxCollider>();
                        if (collider != null && collider.enabled == true)
                        {
                            collider.enabled = false;
                        }
                    }
                }
            }
        }
        QuenchingAnimationAndEffect();
        // The request carries the selected wing, point index, the whole materialInput array and
        // the type-only flag as they are at this moment.
        UEC2SCmd.WingQuenchingApply(mCurSelWingID, mCurSelQuenchingPointIndex, materialInput, isTypeOnly);
    }

    /// <summary>
    /// 主角拥有的元宝是否足够
    /// </summary>
    /// <returns></returns>
    private bool IsHostHaveEnoughMoneyQuenching()
    {
        // Compares the fee for the current mode with the host's money; without treasure data money
        // counts as 0, and without a config the check fails.
        if (mCurQuenchingConf == null)
        {
            return false;
        }

        long money = 0;
        int price = isTypeOnly ? mCurQuenchingConf.type_only_fee : mCurQuenchingConf.fee;
        money = UEGlobal.GetHostTreasure() != null ? UEGlobal.GetHostTreasure().Money : 0;

        if (price > money)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 主角拥有的物品是否足够
    /// </summary>
    /// <returns></returns>
    private bool IsHostHaveEnoughItemQuenching()
    {
        // Passes when the pack holds at least the configured consumable item count; without a
        // config the check fails.
        if (mCurQuenchingConf == null)
        {
            return false;
        }

        int need = mCurQuenchingConf.consumeItemNum;
        int hostHave = UEGlobal.GetHostPackSet() != null ? UEGlobal.GetHostPackSet().GetItemNum((uint)mCurQuenchingConf.consumeItemTid, true) : 0;

        if (need > hostHave)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// 概率过低提醒回调
    /// </summary>
    /// <param name="whichBtn"></param>
    /// <param name="info1"></param>
    /// <param name="info2"></param>
    /// <param name="info3"></param>
    void QuenchingConfirm(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        // On OK sends the same request as OnQuenchingClick and plays the material animation; this
        // path leaves the grid colliders enabled.
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEC2SCmd.WingQuenchingApply(mCurSelWingID, mCurSelQuenchingPointIndex, materialInput, isTypeOnly);
            QuenchingAnimationAndEffect();
        }
    }

    /// <summary>
    /// 革新取消
    /// </summary>
    private void OnQuenchingGiveUpClick()
    {
        // Sends the give-up; local state is cleared only when OnWingQuenchResultConfirmCmd
        // receives the reply.
        UEC2SCmd.WingQuenchingResultConfirm(mCurSelWingID, mCurSelQuenchingPointIndex, false);
    }

    /// <summary>
    /// 革新保存
    /// </summary>
    private void OnQuenchingSaveClick()
    {
        // When the new value is lower than the point's stored value, for example 40 against 50,
        // the player must confirm in a message box first; equal or higher values, or a point with
        // no stored value yet, save directly.
        if (mCurQuenchingResultInfo != null && mCurrentInfo != null && mCurSelQuenchingPointIndex < mCurrentInfo.quenchingInfos.Count)
        {
            if (mCurQuenchingResultInfo.value < mCurrentInfo.quenchingInfos[mCurSelQuenchingPointIndex].value)
            {
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("WINGQUENCHING_SAVE_CONFIRM"), string.Empty, SaveConfirm, null);
                return;
            }
        }

        if (mHostWing != null)
        {
            // The result is handed to the host wing before the save request is sent.
            mHostWing.SetNeedToConfirmResult(mCurQuenchingResultInfo);
        }
        UEC2SCmd.WingQuenchingResultConfirm(mCurSelWingID, mCurSelQuenchingPointIndex, true);
    }

    /// <summary>
    /// 属性值降低提醒回调
    /// </summary>
    /// <param name="whichBtn"></param>
    /// <param name="info1"></param>
    /// <param name="info2"></param>
    /// <param name="info3"></param>
    void SaveConfirm(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        // On OK stores the result on the host wing and sends the save, matching the direct path of
        // OnQuenchingSaveClick.
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            if (mHostWing != null)
            {
                mHostWing.SetNeedToConfirmResult(mCurQuenchingResultInfo);
            }
            UEC2SCmd.WingQuenchingResultConfirm(mCurSelWingID, mCurSelQuenchingPointIndex, true);
        }
    }

    /// <summary>
    /// 显示属性对比图
    /// </summary>
    /// <param name="isDisplay"></param>
    private void DisPlayQuenchingCompare(bool isDisplay)
    {
        // Showing the compare view fills it with the selected point's current value and an empty
        // result side.
        if (isDisplay)
        {
            if (QuenchingCompare_Node != null)
            {
                QuenchingCompare_Node.SetActive(true);
            }

            UpdateQuenchingPointValue();
        }
        else
        {
            if (QuenchingCompare_Node != null)
            {
                QuenchingCompare_Node.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 更新雕纹值
    /// </summary>
    private void UpdateQuenchingPointValue()
    {
        // An index past the stored infos, the next unquenched point, shows empty on both sides.
        if (mCurrentInfo != null && mCurSelQuenchingPointIndex < mCurrentInfo.quenchingInfos.Count)
        {
            ShowQuenchingCompare((QuenchingPointAttr)mCurrentInfo.quenchingInfos[mCurSelQuenchingPointIndex].type,
                                    mCurrentInfo.quenchingInfos[mCurSelQuenchingPointIndex].value,
                                    QuenchingPointAttr.None, 0);
        }
        else
        {
            ShowQuenchingCompare(QuenchingPointAttr.None, 0, QuenchingPointAttr.None, 0);
        }
    }

    /// <summary>
    /// 更新革新结果
    /// </summary>
    /// <param name="afterAttr"></param>
    /// <param name="afterValue"></param>
    private void QuechingResultCompareWithCur(QuenchingPointAttr afterAttr, int afterValue, bool isPlayAnim = false)
    {
        // Places the server result on the after side against the point's stored attribute, or
        // against empty for a point not quenched before.
        if (mCurrentInfo != null && mCurSelQuenchingPointIndex < mCurrentInfo.quenchingInfos.Count)
        {
            ShowQuenchingCompare((QuenchingPointAttr)mCurrentInfo.quenchingInfos[mCurSelQuenchingPointIndex].type,
                                    mCurrentInfo.quenchingInfos[mCurSelQuenchingPointIndex].value,
                                    afterAttr, afterValue, isPlayAnim);
        }
        else
        {
            ShowQuenchingCompare(QuenchingPointAttr.None, 0, afterAttr, afterValue, isPlayAnim);
        }
    }

    /// <summary>
    /// 比较两个值
    /// </summary>
    /// <param name="before"> 革新前 </param>
    /// <param name="after"> 革新结果 </param>
    private void ShowQuenchingCompare(QuenchingPointAttr beforeAttr, int beforeValue, QuenchingPointAttr afterAttr, int afterValue, bool isPlayAnim = false)
    {
        if (mCurQuenchingConf == null)
        {
            return;
        }

        // quenchingQualities must be non-empty here, as it is indexed without a check.
        int highestQulity = mCurQuenchingConf.quenchingQualities[mCurQuenchingConf.quenchingQualities.Length - 1].upperLimit;

        // ***革新前***
        if (beforeAttr == QuenchingPointAttr.None || beforeValue == 0)
        {   // 无属性，即未鉴定
            if (beforeAttr == QuenchingPointAttr.None)
            {
                // With no attribute before, the value becomes int.MinValue so any positive result
                // counts as a rise in the trend check below.
                beforeValue = int.MinValue;
            }

            if (QuenchingBeforeAttrName_Label != null)
            {
                QuenchingBeforeAttrName_Label.gameObject.SetActive(false);
            }

            if (QuenchingBeforeAttrValue_Label != null)
            {
                QuenchingBeforeAttrValue_Label.gameObject.SetActive(false);
            }

            if (QuenchingBeforeNoAttr_Label != null)
            {
                QuenchingBeforeNoAttr_Label.gameObject.SetActive(true);
            }

            if (QuenchingBeforeLock_Node != null)
            {
                QuenchingBeforeLock_Node.SetActive(false);
            }
        }
        else
        {   // 有属性
            if (QuenchingBeforeAttrName_Label != null)
            {
                QuenchingBeforeAttrName_Label.gameObject.SetActive(true);
                QuenchingBeforeAttrName_Label.text = GetAttrName(beforeAttr);
                QuenchingBeforeAttrName_Label.color = GetColorCode(beforeValue);
            }
            
            if (QuenchingBeforeAttrValue_Label != null)
            {
                string endString = null;
                if (beforeValue == highestQulity)
                {
                    endString = UEGlobal.GetString("WINGQUENCHING_MAXVALUE");
                }

                QuenchingBeforeAttrValue_Label.gameObject.SetActive(true);
                QuenchingBeforeAttrValue_Label.text = beforeValue.ToString() + endString;
                QuenchingBeforeAttrValue_Label.color = GetColorCode(beforeValue);
            }
            
            if (QuenchingBeforeNoAttr_Label != null)
            {
                QuenchingBeforeNoAttr_Label.gameObject.SetActive(false);
            }

            if (QuenchingBeforeLock_Node != null)
            {
                // The lock markers show while isTypeOnly holds, on both sides.
                QuenchingBeforeLock_Node.SetActive(isTypeOnly);
            }
        }

        // ***革新后***
        bool isAfterValueMax = false;       // 作用：三角标与满值冲突
        if (afterAttr == QuenchingPointAttr.None || afterValue == 0)
        {   // 无属性，即未投入
            if (QuenchingAfterAttrName_Label != null)
            {
                QuenchingAfterAttrName_Label.gameObject.SetActive(false);
            }

            if (QuenchingAfterAttrValue_Label != null)
            {
                QuenchingAfterAttrValue_Label.gameObject.SetActive(false);
            }

            if (QuenchingAfterNoAttr_Label != null)
            {
                QuenchingAfterNoAttr_Label.gameObject.SetActive(true);
                int min = 0;
                int max = 0;
                if (mCurQuenchingConf != null && mCurQuenchingConf.quenchingQualities != null)
                {
                    if (mCurQuenchingConf.quenchingQualities.Length > 0)
                    {
                        min = mCurQuenchingConf.quenchingQualities[0].lowerLimit;
                        max = mCurQuenchingConf.quenchingQualities[mCurQuenchingConf.quenchingQualities.Length - 1].upperLimit;
                        QuenchingAfterNoAttr_Label.text = string.Format(UEGlobal.GetString("WINGQUENCHING_PREDICT"), min, max);
                    }
                    else
                    {
                        QuenchingAfterNoAttr_Label.text = null;
                    }
                }
                else
                {
                    QuenchingAfterNoAttr_Label.text = null;
                }
            }

            if (QuenchingChange_Node != null)
            {
                QuenchingChange_Node.gameObject.SetActive(false);
            }

            if (QuenchingAfteResultMax_Label != null)
            {
                QuenchingAfteResultMax_Label.gameObject.SetActive(false);
            }

            if (QuenchingAfterLock_Node != null)
            {
                QuenchingAfterLock_Node.SetActive(false);
            }
        }
        else
        {   // 有属性
            if (QuenchingChange_Node != null)
            {
                QuenchingChange_Node.gameObject.SetActive(true);
            }

            if (QuenchingAfterAttrName_Label != null)
            {
                QuenchingAfterAttrName_Label.gameObject.SetActive(true);
                QuenchingAfterAttrName_Label.text = GetAttrName(afterAttr);
                QuenchingAfterAttrName_Label.color = GetColorCode(afterValue);
            }
           
            if (QuenchingAfterLock_Node != null)
            {
                QuenchingAfterLock_Node.SetActive(isTypeOnly);
            }

            if (QuenchingAfterAttrValue_Label != null)
            {
                // Reaching the top limit shows the max label; with animation it restarts and plays
                // tween group 7, without it the tween is reset without playing.
                if (afterValue == highestQulity)
                {
                    isAfterValueMax = true;
                    if (isPlayAnim)
                    {
                        if (QuenchingAfteResultMax_Label != null)
                        {
                            QuenchingAfteResultMax_Label.gameObject.SetActive(true);
                            QuenchingAfteResultMax_Label.color = GetColorCode(afterValue);
                        }
                        PlayQuenchingResultMaxEffectAndAnim();
                    }
                    else
                    {
                        if (QuenchingAfteResultMax_Label != null)
                        {
                            UEUITools.ResetTween(QuenchingAfteResultMax_Label.gameObject, 7, false, false);
                            QuenchingAfteResultMax_Label.gameObject.SetActive(true);
                            QuenchingAfteResultMax_Label.color = GetColorCode(afterValue);
                        }
                    }
                }
                else
                {
                    if (QuenchingAfteResultMax_Label != null)
                    {
                        QuenchingAfteResultMax_Label.gameObject.SetActive(false);
                    }
                }
                QuenchingAfterAttrValue_Label.gameObject.SetActive(true);
                QuenchingAfterAttrValue_Label.text = afterValue.ToString();
                QuenchingAfterAttrValue_Label.color = GetColorCode(afterValue);
            }

            if (QuenchingAfterNoAttr_Label != null)
            {
                QuenchingAfterNoAttr_Label.gameObject.SetActive(false);
            }
        }

        // ***革新变化趋势***
        if (afterAttr != QuenchingPointAttr.None && afterValue > beforeValue && afterValue != 0)
        {   // 涨
            
            if (QuenchingIncrease_Node != null)
            {
                // At the maximum the rise marker stays hidden while the max label shows; for
                // example 50 to 100 with limit 100 shows only the max label, and 50 to 40 shows
                // the fall marker.
                if (!isAfterValueMax)
                {
                    QuenchingIncrease_Node.gameObject.SetActive(true);
                }
                else
                {   // 属性值已到最大转色不互相遮盖的解决办法
                    QuenchingIncrease_Node.gameObject.SetActive(false);
                }
                
            }

            if (QuenchingDecrease_Node != null)
            {
                QuenchingDecrease_Node.gameObject.SetActive(false);
            }
        }
        else if (afterAttr != QuenchingPointAttr.None && afterValue < beforeValue && afterValue != 0)
        {   // 降
            if (QuenchingIncrease_Node != null)
            {
                QuenchingIncrease_Node.gameObject.SetActive(false);
            }

            if (QuenchingDecrease_Node != null)
            {
                QuenchingDecrease_Node.gameObject.SetActive(true);
            }
        }
        else
        {
            if (QuenchingIncrease_Node != null)
            {
                QuenchingIncrease_Node.gameObject.SetActive(false);
            }

            if (QuenchingDecrease_Node != null)
            {
                QuenchingDecrease_Node.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 获取颜色
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private Color GetColorCode(int value)
    {
        if (mCurQuenchingConf == null || mCurQuenchingConf.quenchingQualities == null || value < 0)
        {
            return Color.white;
        }

        int index = 0;
        for (int i = 0; i < mCurQuenchingConf.quenchingQualities.Length; ++i)
        {
            if (value <= mCurQuenchingConf.quenchingQualities[i].upperLimit)
            {
                index = i;
                break;
            }
        }

        if (index == 0 && value >= mCurQuenchingConf.quenchingQualities[mCurQuenchingConf.quenchingQualities.Length - 1].upperLimit)
        {   // 超出最高值显示最高颜色
            index = mCurQuenchingConf.quenchingQualities.Length - 1;
        }

        if (QualityColors != null && index < QualityColors.Count)
        {
            return QualityColors[index];
        }

        return Color.white;
    }

    /// <summary>
    /// 获取属性的名字
    /// </summary>
    /// <param name="attr"></param>
    /// <returns></returns>
    private string GetAttrName(QuenchingPointAttr attr)
    {
        // Maps each of the five element attributes to its localized name; None and any other value
        // give null.
        switch (attr)
        {
            case QuenchingPointAttr.Fire:
                return UEGlobal.GetString("WINGQUENCHING_ATTR_FIRE");
            case QuenchingPointAttr.Dark:
                return UEGlobal.GetString("WINGQUENCHING_ATTR_DARK");
            case QuenchingPointAttr.Light:
                return UEGlobal.GetString("WINGQUENCHING_ATTR_LIGHT");
            case QuenchingPointAttr.Water:
                return UEGlobal.GetString("WINGQUENCHING_ATTR_WATER");
            case QuenchingPointAttr.Wind:
                return UEGlobal.GetString("WINGQUENCHING_ATTR_WIND");
            default:
                return null;
        }
    }
    #endregion

    #region ***动画和特效***
    /// <summary>
    /// 播放中间物品动画及特效
    /// </summary>
    private void QuenchingAnimationAndEffect()
    {  
        // Plays tween group 1 and the absorb effect only for materials with a nonzero input, so
        // unused materials stay still.
        if (QuenchingTweenMaterial_Icons != null && materialInput != null)
        {
            for (int i = 0; i < QuenchingTweenMaterial_Icons.Count; ++i)
            {
                if (i < materialInput.Length && materialInput[i] > 0 &&
                    QuenchingTweenMaterial_Icons[i] != null)
                {
                    UEUITools.ResetTween(QuenchingTweenMaterial_Icons[i], 1, true);
                    UEUITools.PlayTween(QuenchingTweenMaterial_Icons[i], 1, true);
                    PlayQuenchingMaterialEffect(i);
                }
            }
        }
    }


    /// <summary>
    /// 收到革新结果
    /// </summary>
    /// <param name="cmd"></param>
    public void OnWingQuenchReCmd(UEGSS2CWingQuenchRe cmd)
    {
        if (cmd == null)
        {
            return;
        }


        if (cmd.success == 1)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("WINGQUENCHING_FAIL"), DlgTipMan.MessageType.ERROR);
            ResetQuenchingInputState();

            if (ItemGridView != null)
            {
                ItemGridView.SelectCell(selectItemIndex);
            }
        }
        else if (cmd.success == 0)
        {
            PlayQuenchingSuccessEffect();
            UEGlobal.ShowNotify(UEGlobal.GetString("WINGQUENCHING_SUCCESS"), DlgTipMan.MessageType.SPECIAL);
            
            // 保存革新结果未做
            isNeedConfirmResult = true;
            mCurQuenchingResultInfo = cmd;
            QuechingResultCompareWithCur((QuenchingPointAttr)cmd.type, cmd.value, true);
            ShowQuenchingButtons(true);
            UpdateSelectedQuenchingPoint((QuenchingPointAttr)cmd.type, false, true);
            ActiveSwitchButtons(false);
            ResetQuenchingInputState();
        }
    }

    /// <summary>
    /// 保存革新结果
    /// </summary>
    /// <param name="cmd"></param>
    public void OnWingQuenchResultConfirmCmd(UEGSS2CWingQuenchResultConfirmRe cmd)
    {
        if (cmd != null)
        {
            UpdateSelectedQuenchingPoint();
            // Clearing the flag before ResetQuenchingInputState lets the grid colliders come back
            // and the type-only box reappear for a quenched point.
            isNeedConfirmResult = false;
            ResetQuenchingInputState();
            UpdateQuenchingMoneyAndItem();
            UpdateQuenchingPointValue();
            ShowQuenchingButtons(false);
            ActiveSwitchButtons(true);
            if (cmd.isSave)
            {
                if (mCurQuenchingResultInfo != null && cmd.type == mCurQuenchingResultInfo.type
                    && cmd.value == mCurQuenchingResultInfo.value && cmd.wing_tid == mCurQuenchingResultInfo.wing_tid
                    && cmd.pointIndex == mCurQuenchingResultInfo.pointIndex)
                {
                    mHostWing.UpdateWingQuenchingPointInfo(cmd.wing_tid, cmd.pointIndex, cmd.type, cmd.value);
                    UpdateSelectedQuenchingPoint();
                    UpdateQuenchingPointValue();
                }

                // After a save, if the wing still has configured points left to quench, the
                // general page returns so the newly unlocked point is visible; otherwise the
                // selected page stays and the last material is reselected.
                if (mCurrentInfo != null && mCurQuenchingConf != null && mCurrentInfo.quench_point_conut < mCurQuenchingConf.quench_point_count)
                {
                    DisPlayGeneralPage(true);
                    DisPlaySelectedPage(false);
                }
                else
                {
                    if (ItemGridView != null)
                    {
                        ItemGridView.SelectCell(selectItemIndex);
                    }
                }
            }
            else
            {
                if (ItemGridView != null)
                {
                    ItemGridView.SelectCell(selectItemIndex);
                }
            }
        }
    }

    /// <summary>
    /// 革新需要放弃或保存前用到的常量
    /// </summary>
    public enum NextOperationAfterGiveUpSaveResult
    {
        /// <summary>
        /// Each member names the action CancelConfirm replays after the player gives up a pending
        /// result; None replays nothing.
        /// </summary>
        None,
        NextPoint,
        PrePoint,
        SwitchWing,
        SwitchTab,
        MinionBack,
        MinionClose,
        MinionTab,
        Close,
    }
    /// <summary>
    /// 检查未保存结果
    /// </summary>
    /// <returns></returns>
    public bool CheckNeedToSave(NextOperationAfterGiveUpSaveResult operation, object info1 = null, object info2 = null)
    {
        mNextOperation = operation;
        if (isNeedConfirmResult)
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("WINGQUENCHING_RESULT_GIVEUP"), string.Empty, CancelConfirm, info1, info2, null);
            return true;
        }

        return false;
    }

    /// <summary>
    /// On OK drops the pending flag locally and replays mNextOperation; Cancel leaves the flag set
    /// and does nothing.
    /// </summary>
    void CancelConfirm(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            isNeedConfirmResult = false;
            switch (mNextOperation)
            {
                case NextOperationAfterGiveUpSaveResult.None:
                    break;
                case NextOperationAfterGiveUpSaveResult.NextPoint:
                    GoToNextPoint();
                    break;
                case NextOperationAfterGiveUpSaveResult.PrePoint:
                    GoToPrePoint();
                    break;
                case NextOperationAfterGiveUpSaveResult.SwitchWing:
                    // Repeats the tail of OnSelectScrollCell with the wing stored in
                    // mCurSelWingID2, then refreshes the labels.
                    mCurSelWingID = mCurSelWingID2;
                    if (mCurSelWingID == preID)
                    {
                        return;
                    }

                    mCurQuenchingConf = UEDataUtil.GetWingQuenchingConfig((uint)mCurSelWingID);

                    if (preID != mCurSelWingID)
                    {
                        UpdateViewPort();
                    }

                    DisPlayGeneralPage(true);   // 右侧显示切换
                    DisPlaySelectedPage(false);
                    UpdateLabel();
                    break;
                case NextOperationAfterGiveUpSaveResult.Close:
                    // Calls the base Close directly, since the override would run CheckNeedToSave
                    // again.
                    base.Close();
                    break;
                case NextOperationAfterGiveUpSaveResult.MinionBack:
                    DlgMinionMain minionback = UIManager.Instance.GetDialog<DlgMinionMain>();
                    if (minionback != null)
                    {
                        minionback.ForceClickBakcButton();
                    }
                    break;
                case NextOperationAfterGiveUpSaveResult.MinionClose:
                    DlgMinionMain minionclose = UIManager.Instance.GetDialog<DlgMinionMain>();
                    if (minionclose != null)
                    {
                        minionclose.ForceClickCloseButton();
                    }
                    break;
                case NextOperationAfterGiveUpSaveResult.SwitchTab:
                    DlgWingMain wingmain = UIManager.Instance.GetDialog<DlgWingMain>();
                    if (wingmain != null)
                    {
                        // Expects boxed int panel arguments in info1 and info2, as passed through
                        // from CheckNeedToSave; anything else skips the switch.
                        if (info1 != null && info2 != null && info1 is int && info2 is int)
                        {
                            int a = (int)info1;
                            int b = (int)info2;
                            wingmain.SelectPanel(a, b);
                        }
                    }
                    break;
                case NextOperationAfterGiveUpSaveResult.MinionTab:
                    // Resets the selected page's inputs, cost, compare view and buttons.
                    ResetQuenchingInputState();
                    UpdateQuenchingMoneyAndItem();
                    UpdateQuenchingPointValue();
                    ShowQuenchingButtons(false);
                    break;
                default:
                    break;
            }
        }

    }

    /// <summary>
    /// Asks about a pending result first; the deferred close runs from CancelConfirm's Close case.
    /// </summary>
    public override void Close()
    {
        if (CheckNeedToSave(NextOperationAfterGiveUpSaveResult.Close))
        {
            return;
        }

        base.Close();        
    }
    #endregion

    #region ***特效***
    /// <summary>
    /// 物品播放吸取特效
    /// </summary>
    /// <param name="index"></param>
    private void PlayQuenchingMaterialEffect(int index)
    {
        // Clears old children of the material's effect node before adding the absorb effect, so
        // repeated quenches do not stack effects.
        if (QuenchingMaterialEffect_Nodes == null)
        {
            return;
        }

        if (index >= 0 && QuenchingMaterialEffect_Nodes.Count > index && QuenchingMaterialEffect_Nodes[index] != null)
        {
            UEMonoTools.DestroyAllChildren(QuenchingMaterialEffect_Nodes[index].gameObject);
            UEGlobal.AddUIEffect(QuenchingMaterialEffect, QuenchingMaterialEffect_Nodes[index]);
        }
    }

    /// <summary>
    /// 播放革新结果出来之后的特效
    /// </summary>
    private void PlayQuenchingSuccessEffect()
    {
        // Clears old success effects, adds the first one at once and starts a coroutine for the
        // second; nothing plays without the node.
        if (QuenchingSuccessEffect_Node != null)
        {
            UEMonoTools.DestroyAllChildren(QuenchingSuccessEffect_Node.gameObject);
            UEGlobal.AddUIEffect(QuenchingSuccessEffect1, QuenchingSuccessEffect_Node);
            StartCoroutine(PlayQuenchingSuccessEffect2());
        }
    }

    IEnumerator PlayQuenchingSuccessEffect2()
    {
        // Waits SuccessEffect1Time seconds before adding the second effect to the same node.
        yield return new WaitForSeconds(SuccessEffect1Time);
        UEGlobal.AddUIEffect(QuenchingSuccessEffect2, QuenchingSuccessEffect_Node);
    }

    /// <summary>
    /// 播放属性达到满属性的特效
    /// </summary>
    private void PlayQuenchingResultMaxEffectAndAnim()
    {
        // Restarts tween group 7 on the max label; QuenchingAfteResultMax_Label must be assigned,
        // as it is used without a check.
        UEUITools.ResetTween(QuenchingAfteResultMax_Label.gameObject, 7, true, false);
        UEUITools.PlayTween(QuenchingAfteResultMax_Label.gameObject, 7, true);
    }
    #endregion

    /// <summary>
    /// Returns the color of the first AttrColors entry for attr, or white when none matches or the
    /// array is missing.
    /// </summary>
    public Color GetBranchEffect(QuenchingPointAttr attr)
    {
        if (AttrColors != null)
        {
            for (int i = 0; i < AttrColors.Length; ++i)
            {
                if (AttrColors[i] != null && AttrColors[i].attr == attr)
                {
                    return AttrColors[i].color;
                }
            }
        }

        return Color.white;
    }
}
