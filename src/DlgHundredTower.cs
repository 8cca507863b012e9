/*
 * Shows the hundred-layer tower as a paged list of layer cells in two modes, Normal and Challenge,
 * whose int values 0 and 1 index every per-mode array here. OnInit registers the button callbacks,
 * blanks the panel and calls InitData, which loads each mode's layer configs into configs.
 * RefreshData then picks the mode, the default or clamped selected layer and the page numbers, and
 * RefreshPanel copies the current page's 20 configs into displayedConfigs and builds or refills
 * the cells. Selecting a cell sends a layer-info request, and OnDataRecieve routes the matching
 * reply to that cell. The enter, ticket-buying and wipe-out actions check host, VIP and server
 * state before sending commands. selectedLayer (absolute zero-based layer), selectedCellIndex
 * (slot on the page) and curPage are shared by all of these paths, and RefreshPanel does nothing
 * useful until InitData has set isInitSuccess.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgHundredTower : DlgPanel
{
    /// <summary>
    /// Detail for one layer, taken from a server reply by SetInfo and handed to the selected cell
    /// through SetDetailData in SetTowerDetailInfo.
    /// </summary>
    public class TowerPageDetailInfo
    {
        public int layer;
        public int self_time;
        public long short_roleid;
        public int short_time;
        public string owner_name;
        public byte owner_prof;
        public byte owner_gender;

        /// <summary>
        /// Set true only by SetInfo and false by Reset, so it tells whether a reply has been stored
        /// since the last mode or selection refresh.
        /// </summary>
        public bool isValid;

        public TowerPageDetailInfo()
        {
        }

        /// <summary>
        /// 从协议中刷新信息
        /// </summary>
        /// <param name="cmd">数据包</param>
        public void SetInfo(UEGSS2CTowerLayerRe cmd)
        {
            // A null reply leaves every field, including isValid, as it was.
            if(cmd == null)
            {
                return;
            }

            // The reply's layer is 1-based and is stored zero-based, with anything at or below 1
            // clamped to 0; for example cmd.layer 7 becomes 6, and cmd.layer 0 becomes 0.
            layer = cmd.layer - 1;
            if(layer <= 0)
            {
                layer = 0;
            }

            self_time = cmd.self_time;

            short_roleid = cmd.short_roleid;
            short_time = cmd.short_time;
            owner_name = cmd.owner_name;
            owner_prof = cmd.short_prof;
            owner_gender = cmd.short_gender;

            // Marks the detail as filled so the cell can tell it apart from the state Reset leaves
            // behind.
            isValid = true;
        }

        /// <summary>
        /// Called from RefreshData each time the mode or selection is recomputed, so a previous
        /// layer's detail is not shown for the new one; short_time, owner_prof and owner_gender are
        /// not cleared here.
        /// </summary>
        public void Reset()
        {
            isValid = false;
            layer = 0;
            self_time = 0;
            short_roleid = 0;
            owner_name = string.Empty;
        }
    }

    /// <summary>
    /// Per-cell summary built fresh by OnCreateTowerCell for every visible cell and passed to
    /// DlgHundredTowerCell.InitData.
    /// </summary>
    public class TowerPageGeneralInfo
    {
        public DYNAMIC_INSTANCE_CONFIG dungeonConf;

        /// <summary>
        /// Pass time from GetLayerPassTime, 0 when the layer is above the host's best for the mode
        /// or no data is available; isPass is simply hostPassTime greater than 0.
        /// </summary>
        public int hostPassTime;

        public bool isPass;
        /// <summary>
        /// Comes from IsCanRegisterTower, which only decides how the cell is drawn; the real entry
        /// checks happen in IsCanEnterTower when the enter button is pressed.
        /// </summary>
        public bool isCanEnter;

        public string bgPath;

        public UEDungeon.DUNGEON_TOWER_MODE towerMode;

        public TowerPageGeneralInfo()
        {
        }
    }

    /// <summary>
    /// Inspector-assigned widgets; every use below null-checks them, so any of them may be left
    /// unassigned.
    /// </summary>
    public DlgButton enterTower_Btn;
    public DlgFoldingScrollView mFoldingScroll;
    public DlgButton prePage_Btn;
    public DlgButton nextPage_Btn;
    public UILabel pageInfo_Label;
    public DlgButton modeChange_btn;
    public UILabel mode_Label;

    public DlgCheckBox modeChange_CheckBox;

    public GameObject changeTime_Node;
    public UILabel challengeTime_Label;
    public DlgButton challengeTime_Btn;

    public DlgButton help_Btn;

    public UISprite challengeModeSwap_icon;
    public DlgButton challengeModeSwap_Item_Btn;

    private UEDungeon mDungeonData;

    // store all config
    private TOWER_CONFIG[] mTowerConfig = new TOWER_CONFIG[2];
    // store part of config under displaying
    private Dictionary<UEDungeon.DUNGEON_TOWER_MODE, DYNAMIC_INSTANCE_CONFIG[]> configs = new Dictionary<UEDungeon.DUNGEON_TOWER_MODE, DYNAMIC_INSTANCE_CONFIG[]>();
    // host's highest layer made pass
    private int[] mHostMostLayer = new int[2];

    /// <summary>
    /// Map background entries, searched linearly by GetDungeonBgPath; loaded in InitData and
    /// required to be non-null for init to succeed.
    /// </summary>
    private List<UIDataHundredTowerMap> dungeonBgConf;
    // 当前显示副本的实际数量
    private int[] towerDungeonNum = new int[2];
    /// <summary>
    /// Number of layers revealed, computed once in InitData from Normal-mode progress only and then
    /// capped separately by each mode's maximum into towerDungeonNum.
    /// </summary>
    private int displayNum = -1;
    /// <summary>
    /// How many layers past the highest cleared Normal layer are revealed; InitData overwrites it
    /// from the client special config, or with 5 when that config is missing.
    /// </summary>
    private int disPlayLimit = 5;
    /// <summary>
    /// Total layer count per mode, indexed by mode int; InitData fails if either entry is zero or
    /// negative.
    /// </summary>
    private int[] towerLayerMax = new int[2];

    private VIP_CONFIG vipInfo;

    /// <summary>
    /// Reset to false at the start of each InitData and set true only after every step succeeds;
    /// RefreshPanel blanks the panel while it is false.
    /// </summary>
    private bool isInitSuccess = false;

    /// <summary>
    /// Page size: page p (1-based) covers zero-based layers 20*(p-1) through 20*p-1, so page 3
    /// covers layers 40 to 59.
    /// </summary>
    private const int CELL_PER_PAGE = 20;
    /// <summary>
    /// Absolute zero-based layer of the selection, -1 when none; it is kept in step with
    /// selectedCellIndex (slot on the current page) through GetRealIndex and GetIndex.
    /// </summary>
    private int selectedLayer = -1;
    private int selectedCellIndex = -1;
    /// <summary>
    /// True while a cell has been selected through OnSelectTowerCell; RefreshPanel uses it to
    /// decide between reselecting a cell and only scrolling to it.
    /// </summary>
    private bool isCellSelected = false;
    /// <summary>
    /// Both are 1-based and recomputed by RefreshData; the paging buttons change curPage only
    /// within 1..maxPage.
    /// </summary>
    private int maxPage = 1;
    private int curPage = 1;

    /// <summary>
    /// Slice of configs[displayMode] for the current page, rebuilt by RefreshPanel; slot i holds
    /// layer 20*(curPage-1)+i.
    /// </summary>
    private List<DYNAMIC_INSTANCE_CONFIG> displayedConfigs = new List<DYNAMIC_INSTANCE_CONFIG>();

    /// <summary>
    /// Cast to int to index the two-element per-mode arrays and to byte for server requests;
    /// methods reject int values outside 0..1.
    /// </summary>
    private UEDungeon.DUNGEON_TOWER_MODE displayMode = UEDungeon.DUNGEON_TOWER_MODE.Normal;

    /// <summary>
    /// Server tower state for displayMode, refetched in RefreshData; its challenge_resist_time
    /// (entries left) and challenge_buy_limit (purchases made) drive the challenge panel, buying
    /// and entry checks, and a null value hides or blocks all of them.
    /// </summary>
    private UEGSS2CTowerRe serverData;

    // 图层详细信息
    private TowerPageDetailInfo pageDetailInfo = new TowerPageDetailInfo();

    /// <summary>
    /// Inspector colors indexed by mode int; RefreshCellSelectColor does nothing unless at least
    /// two are set.
    /// </summary>
    public Color[] selectColors;

    /// <summary>
    /// Reply to a ticket purchase; retcode 0 redraws the challenge count panel from the serverData
    /// reference held since the last RefreshData, and any other code is ignored.
    /// </summary>
    public void OnBuyTowerTicketRe(UEGSS2CBuyTowerChallengeTimeRe cmd)
    {
        if(cmd.retcode == 0)
        {
            RefreshChallengePanel();
        }
    }

    /// <summary>
    /// Reply to GetTowerLayerInfo; replies that no longer match the current selection or mode are
    /// dropped by isInfoValid before anything is stored.
    /// </summary>
    public void OnDataRecieve(UEGSS2CTowerLayerRe cmd)
    {
        // Rejecting here keeps a late reply for an earlier click from overwriting the detail of
        // the layer the user now has selected.
        if(isInfoValid(cmd) == false)
        {
            return;
        }

        pageDetailInfo.SetInfo(cmd);
        // Recomputed from the raw reply rather than taken from pageDetailInfo.layer, which
        // isInfoValid has already shown to be at least 0 for this reply.
        int layer = cmd.layer - 1;
        SetTowerDetailInfo(layer);
    }

    /// <summary>
    /// Accepts a reply only when its 1-based layer minus one equals selectedLayer and its mode
    /// equals displayMode; for example, if selectedLayer is 5 and a reply with layer 5 (index 4)
    /// arrives, it is rejected.
    /// </summary>
    private bool isInfoValid(UEGSS2CTowerLayerRe cmd)
    {
        if(cmd == null)
        {
            return false;
        }

        if(cmd.layer <= 0)
        {
            return false;
        }

        int layer = cmd.layer - 1;
        if(layer != selectedLayer)
        {
            return false;
        }

        if(cmd.mode != (byte)displayMode)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Converts the absolute layer to a slot on the current page and pushes pageDetailInfo only
    /// into the scroll's selected cell, and only when that cell's Index is the same slot; for
    /// example, on page 2, layer 25 maps to slot 5.
    /// </summary>
    private void SetTowerDetailInfo(int layer)
    {
        if(null == displayedConfigs || displayedConfigs.Count <= 0 || null == mFoldingScroll)
        {
            return;
        }

        int start = CELL_PER_PAGE * (curPage - 1);

        int index = layer - start;

        // A layer on another page gives a negative slot or one past the page, and the reply is
        // ignored.
        if(index >= displayedConfigs.Count || index < 0)
        {
            return;
        }

        List<DlgGridCell> list = mFoldingScroll.GetCellList();
        DlgGridCell selectedCell = mFoldingScroll.GetSelectedCell();
        DlgHundredTowerCell selectedTowerCell = selectedCell as DlgHundredTowerCell;
        if(index >= list.Count || null == selectedTowerCell)
        {
            return;
        }

        if(index == selectedTowerCell.Index)
        {
            selectedTowerCell.SetDetailData(pageDetailInfo);
        }
    }

    /// <summary>
    /// Callbacks are registered first, then the panel is blanked so that a failed InitData leaves
    /// it empty and hidden rather than half drawn.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();

        InitUIConfig();

        InitPanelEmpty();
        if(false == InitData())
        {
            return;
        }

        // isForce is needed because displayMode already starts as Normal, and without it
        // RefreshData would return at its early exit without computing the selection or the pages.
        RefreshData(UEDungeon.DUNGEON_TOWER_MODE.Normal, true);
        RefreshPanel();
    }

    /// <summary>
    /// Registers every button and checkbox callback, sets the swap icon to the icon of the wipe-out
    /// cost item from the special-ID config, and starts the mode checkbox unchecked with the second
    /// argument false, unlike OperateCall, which passes true.
    /// </summary>
    private void InitUIConfig()
    {
        if(null != prePage_Btn)
        {
            prePage_Btn.SetOnClickCallback(OnPreBtnClick);
        }

        if(null != nextPage_Btn)
        {
            nextPage_Btn.SetOnClickCallback(OnNextBtnClick);
        }

        if(null != help_Btn)
        {
            help_Btn.SetOnClickCallback(OnHelpBtnClick);
        }

        if(null != enterTower_Btn)
        {
            enterTower_Btn.SetOnClickCallback(OnEnterTowerBtnClick);
        }

        if(null != challengeTime_Btn)
        {
            challengeTime_Btn.SetOnClickCallback(OnBuyTicketBtnClick);
        }

        if(null != modeChange_btn)
        {
            modeChange_btn.SetOnClickCallback(OnModeChangeBtnClick);
        }

        if (null != modeChange_CheckBox)
        {
            modeChange_CheckBox.SetOnCheckCallback(ModeChangeOnCheck);
        }

        if(null != challengeModeSwap_icon)
        {
            SPECIAL_ID_CONFIG conf = UEDataUtil.GetSpecialIDConfig();
            if(null != conf)
            {
                UEIvtrItem temp = UEIvtrItem.CreateItem(conf.wipeout_cost_item);
                if(null != temp)
                {
                    UEUITools.SetSpriteName(challengeModeSwap_icon, temp.GetIconName());
                }
            }
        }

        if(null != modeChange_CheckBox)
        {
            modeChange_CheckBox.SetChecked(false, false);
        }

        if (null != challengeModeSwap_Item_Btn)
        {
            challengeModeSwap_Item_Btn.SetOnClickCallback(OnChallengeModeSwapItemBtnClick);
        }
    }

    /// <summary>
    /// Puts the dialog into its empty state: zero cells in the scroll, empty labels, hidden
    /// challenge node, buy button, checkbox and enter button, and both paging buttons disabled. It
    /// is the fallback each time the data turns out invalid.
    /// </summary>
    private void InitPanelEmpty()
    {
        if(null != mFoldingScroll)
        {
            mFoldingScroll.Init(0, null, null);
            mFoldingScroll.UpdateView();
        }

        if(null != pageInfo_Label)
        {
            pageInfo_Label.text = string.Empty;
        }

        if(null != mode_Label)
        {
            mode_Label.text = string.Empty;
        }

        if(null != changeTime_Node)
        {
            changeTime_Node.SetActive(false);
        }

        if(null != challengeTime_Label)
        {
            challengeTime_Label.text = string.Empty;
        }

        if(null != challengeTime_Btn)
        {
            challengeTime_Btn.Show(false);
        }

        if ( null != prePage_Btn )
        {
            prePage_Btn.SetEnable(false);
        }

        if ( null != nextPage_Btn )
        {
            nextPage_Btn.SetEnable(false);
        }

        if(null != modeChange_CheckBox)
        {
            modeChange_CheckBox.Show(false);
        }

        if(null != enterTower_Btn)
        {
            enterTower_Btn.Show(false);
        }
    }

    /// <summary>
    /// Loads everything both modes need and fills configs; any missing piece returns false with
    /// isInitSuccess still false, and by then configs may already hold arrays for the modes
    /// processed before the failure.
    /// </summary>
    private bool InitData()
    {
        isInitSuccess = false;

        mDungeonData = UEGlobal.GetDungeon();
        if(null == mDungeonData)
        {
            return false;
        }

        vipInfo = UEDataUtil.GetVipConfig();
        if(null == vipInfo)
        {
            return false;
        }

        dungeonBgConf = UIDataUtil.GetLstHundredTowerMap();
        if(null == dungeonBgConf)
        {
            return false;
        }

        // 获取本地记录的各个模式最高层数信息
        towerLayerMax[(int)UEDungeon.DUNGEON_TOWER_MODE.Normal] = mDungeonData.GetHundredTowerMaxLayer(UEDungeon.DUNGEON_TOWER_MODE.Normal);
        towerLayerMax[(int)UEDungeon.DUNGEON_TOWER_MODE.Challenge] = mDungeonData.GetHundredTowerMaxLayer(UEDungeon.DUNGEON_TOWER_MODE.Challenge);
        // Both modes need a positive layer count, because it bounds the page count and the number
        // of configs built.
        for(int i = 0; i < towerLayerMax.Length; ++i)
        {
            if(towerLayerMax[i] <= 0)
            {
                return false;
            }
        }

        // Two modes; all per-mode arrays below are indexed 0 for Normal and 1 for Challenge.
        int modeNum = 2;
        if(null == mTowerConfig || mTowerConfig.Length < modeNum)
        {
            return false;
        }

        mTowerConfig[(int)UEDungeon.DUNGEON_TOWER_MODE.Normal] = UEDataUtil.GetTowerConfig();
        mTowerConfig[(int)UEDungeon.DUNGEON_TOWER_MODE.Challenge] = UEDataUtil.GetTowerChallengeConfig();
        for(int index = 0; index < modeNum; ++index)
        {
            if(null == mTowerConfig[index] || null == mTowerConfig[index].layerInfos)
            {
                return false;
            }
        }

        // Highest cleared zero-based layer per mode; the code treats -1 or below as no record.
        for(int i = 0; i < modeNum; ++i)
        {
            mHostMostLayer[i] = mDungeonData.GetHostPlayerTowerMostLayer((UEDungeon.DUNGEON_TOWER_MODE)i);
        }

        if (UEGlobal.GetClientSpecialConf() != null)
        {
            disPlayLimit = UEGlobal.GetClientSpecialConf().TowerDisPlayLimit;
        }
        else
        {
            disPlayLimit = 5;
        }

        // 范围(-1, +5)输出最多层数
        // 无记录
        if(mHostMostLayer[0] <= -1)
        {
            // With no Normal record, only the first disPlayLimit layers are revealed, for example
            // 5.
            displayNum = disPlayLimit;
        }

        // 通关最高层数是最大层数
        else if(mHostMostLayer[0] >= towerLayerMax[0] - 1)
        {
            // Once the best Normal layer is the last one (best 99 with 100 layers), every layer is
            // revealed.
            displayNum = towerLayerMax[0];
        }

        // 普通
        else
        {
            // Reveals the cleared layers plus disPlayLimit more: a best of 9 (ten layers cleared)
            // with limit 5 gives 9 + 1 + 5 = 15 layers.
            displayNum = mHostMostLayer[0] + 1 + disPlayLimit;
        }

        if(displayNum <= 0)
        {
            return false;
        }

        for(int i = 0; i < modeNum; ++i)
        {
            // Each mode shows the smaller of displayNum and its own maximum; displayNum 15 with 10
            // Challenge layers gives 10 for Challenge and 15 for Normal.
            towerDungeonNum[i] = (displayNum < towerLayerMax[i]) ? displayNum : towerLayerMax[i];
            if(towerDungeonNum[i] <= 0)
            {
                return false;
            }
        }

        DYNAMIC_INSTANCE_CONFIG[] confs = null;
        DYNAMIC_INSTANCE_CONFIG conf;
        int dunNum = 0;
        for(int mode = 0; mode < modeNum; ++mode)
        {
            dunNum = towerDungeonNum[mode];
            confs = new DYNAMIC_INSTANCE_CONFIG[dunNum];
            // layerInfos must hold at least as many entries as the layers to show, and each entry
            // must name a positive inst_tid with a dungeon config; any gap aborts the whole init.
            if(null != mTowerConfig[mode] && null != mTowerConfig[mode].layerInfos && mTowerConfig[mode].layerInfos.Length >= dunNum)
            {
                for(int i = 0; i < dunNum; ++i)
                {
                    if(null != mTowerConfig[mode].layerInfos[i] && mTowerConfig[mode].layerInfos[i].inst_tid > 0)
                    {
                        conf = UEDataUtil.GetDungeonConfig((uint)(mTowerConfig[mode].layerInfos[i].inst_tid));
                        if(null == conf)
                        {
                            return false;
                        }

                        confs[i] = conf;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
            // Stored by mode so that configs[mode][layer] is the instance config of zero-based
            // layer layer.
            configs[(UEDungeon.DUNGEON_TOWER_MODE)mode] = confs;
        }

        // Only now can RefreshPanel draw the list.
        isInitSuccess = true;
        return true;
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="mode">当前显示的模式</param>
    private bool RefreshData(UEDungeon.DUNGEON_TOWER_MODE mode = UEDungeon.DUNGEON_TOWER_MODE.Normal, bool isForce = false)
    {
        // Mode values outside 0..1 are rejected before anything changes.
        if((int)mode <= -1 || (int)mode >= 2)
        {
            return false;
        }

        // Re-selecting the current mode is a no-op unless forced, which is why OnInit and
        // OnCmdTowerReCallBack pass isForce.
        if(mode == displayMode && isForce == false)
        {
            return true;
        }

        // The mode is switched before the remaining checks, so even a later false return leaves
        // displayMode changed.
        this.displayMode = mode;

        if(null == mHostMostLayer || mHostMostLayer.Length < 2)
        {
            return false;
        }

        int modeInt = (int)mode;
        // dungeonLayer is the 1-based layer whose page becomes curPage, while selectedLayer is the
        // zero-based layer to select.
        int dungeonLayer = 1;

        // 默认未选中状态会刷新页面指向小怪塔最大层，挑战塔指向小怪塔通关最大层
        if(selectedLayer <= -1)
        {
            // This uses the record of the mode being shown; with no record in that mode, the first
            // layer and page 1 are used.
            if(mHostMostLayer[modeInt] <= -1)
            {
                dungeonLayer = 1;
                selectedLayer = 0;
            }
            else if(mHostMostLayer[modeInt] >= towerLayerMax[modeInt] - 1)
            {
                // When the mode is fully cleared, the last layer is selected.
                dungeonLayer = towerLayerMax[modeInt];
                selectedLayer = towerLayerMax[modeInt] - 1;
            }
            else if(mode == UEDungeon.DUNGEON_TOWER_MODE.Normal)
            {
                // Normal points at the next uncleared layer: best 9 gives selectedLayer 10 and
                // dungeonLayer 11.
                dungeonLayer = mHostMostLayer[(int)UEDungeon.DUNGEON_TOWER_MODE.Normal] + 2;
                selectedLayer = mHostMostLayer[(int)UEDungeon.DUNGEON_TOWER_MODE.Normal] + 1;
            }
            else if(mode == UEDungeon.DUNGEON_TOWER_MODE.Challenge)
            {
                if(mHostMostLayer[(int)UEDungeon.DUNGEON_TOWER_MODE.Normal] <= -1)
                {
                    dungeonLayer = 1;
                    selectedLayer = 0;
                }
                else
                {
                    // Challenge points at the highest cleared Normal layer itself: Normal best 9
                    // gives selectedLayer 9 and dungeonLayer 10.
                    dungeonLayer = mHostMostLayer[(int)UEDungeon.DUNGEON_TOWER_MODE.Normal] + 1;
                    selectedLayer = mHostMostLayer[(int)UEDungeon.DUNGEON_TOWER_MODE.Normal];
                }
            }
        }
        // 已选状态会刷新页面指向当前选中层面--不存在超出范围已经处理过了
        else
        {
            // An existing selection is kept but clamped into the new mode's revealed range;
            // switching to a Challenge list of 10 layers with selectedLayer 14 gives 9.
            if(selectedLayer >= towerDungeonNum[modeInt])
            {
                selectedLayer = towerDungeonNum[modeInt] - 1;
            }

            if(selectedLayer < 0)
            {
                selectedLayer = 0;
            }

            dungeonLayer = selectedLayer + 1;
        }        

        // The server state is refetched for the new mode, and the old detail is reset because it
        // belongs to the previous selection.
        serverData = mDungeonData.GetTowerServerData(displayMode);
        pageDetailInfo.Reset();

        // Ceiling division: 45 layers give 45 / 20 + 1 = 3 pages, while 40 layers give exactly 2.
        if(towerDungeonNum[modeInt] % CELL_PER_PAGE > 0)
        {
            maxPage = towerDungeonNum[modeInt] / CELL_PER_PAGE + 1;
        }
        else
        {
            maxPage = towerDungeonNum[modeInt] / CELL_PER_PAGE;
        }

        if(maxPage <= 0)
        {
            return false;
        }
        
        // Same ceiling for the page of dungeonLayer: layer 11 is on page 1, layer 21 on page 2,
        // layer 40 on page 2.
        if(dungeonLayer % CELL_PER_PAGE > 0)
        {
            curPage = dungeonLayer / CELL_PER_PAGE + 1;
        }
        else
        {
            curPage = dungeonLayer / CELL_PER_PAGE;
        }

        if(curPage <= 1)
        {
            curPage = 1;
        }

        // Without any record in this mode the list always opens on page 1, whatever the selection.
        if(mHostMostLayer[modeInt] <= -1)
        {
            curPage = 1;
        }

        // Keeps curPage within the page count after the clamps above.
        if(curPage >= maxPage)
        {
            curPage = maxPage;
        }

        // Previous is enabled on any page after the first, and Next below on any page before the
        // last.
        if(curPage <= 1)
        {
            if(null != prePage_Btn)
            {
                prePage_Btn.SetEnable(false);
            }
        }
        else
        {
            if(null != prePage_Btn)
            {
                prePage_Btn.SetEnable(true);
            }
        }

        if(curPage == maxPage)
        {
            if(null != nextPage_Btn)
            {
                nextPage_Btn.SetEnable(false);
            }
        }
        else
        {
            if(null != nextPage_Btn)
            {
                nextPage_Btn.SetEnable(true);
            }
        }

        return true;
    }

    // 刷新信息
    private void RefreshPanel()
    {
        // 清除信息及逻辑
        if((int)displayMode <= -1 || (int)displayMode >= 2)
        {
            // Guards against an out-of-range mode before it is used as a dictionary key and array
            // index.
            InitPanelEmpty();
            return;
        }

        // isInitSuccess is tested before the two dictionary lookups, so short-circuit evaluation
        // skips them when init failed and configs may lack the key.
        if(null == displayedConfigs || curPage <= 0 || null == configs || false == isInitSuccess || configs[displayMode] == null || configs[displayMode].Length <= 0)
        {
            InitPanelEmpty();
            return;
        }

        int start = CELL_PER_PAGE * (curPage - 1);
        // Slices the current page: with 45 configs, page 2 is indexes 20 to 39 and page 3 is
        // indexes 40 to 44.
        int end = (start + CELL_PER_PAGE > configs[displayMode].Length) ? configs[displayMode].Length : start + CELL_PER_PAGE;

        displayedConfigs.Clear();

        for(int i = start; i < end; ++i)
        {
            if(i < configs[displayMode].Length)
            {
                displayedConfigs.Add(configs[displayMode][i]);

                // A null config is added before the check, but the panel is then blanked and the
                // rest of the refresh skipped.
                if(configs[displayMode][i] == null)
                {
                    InitPanelEmpty();
                    return;
                }
            }
        }

        if(displayedConfigs.Count <= 0)
        {
            InitPanelEmpty();
            return;
        }

        // Updates the mode label, challenge panel and selection colors before the cells are built
        // or refilled.
        SwitchPanelWhenChangeMode(displayMode);

        // 刷新信息--包括右侧详细信息
        if(null != mFoldingScroll)
        {
            List<DlgGridCell> list = mFoldingScroll.GetCellList();
            // When the page needs a different number of cells (first build, a partial last page,
            // or a mode change), the scroll is rebuilt with the create and select callbacks, and
            // the selection is restored from the slot index, then from the layer, or else cleared.
            if(null == list || displayedConfigs.Count != list.Count)
            {
                mFoldingScroll.Init(displayedConfigs.Count, OnCreateTowerCell, OnSelectTowerCell);

                if(isCellSelected == true)
                {
                    if(selectedCellIndex >= 0 && selectedCellIndex < displayedConfigs.Count)
                    {
                        mFoldingScroll.UpdateView();
                        mFoldingScroll.SelectAndScrollToCell(selectedCellIndex, false);
                        // selectedCellIndex survives page changes, so the same slot on the new
                        // page becomes the selection; slot 3 on page 2 becomes layer 23.
                        selectedLayer = GetRealIndex(selectedCellIndex);
                    }
                    else if(selectedLayer >= 0)
                    {
                        // If the stored slot is out of range, the absolute layer is mapped onto
                        // this page instead, and a layer on another page clears the selection.
                        selectedCellIndex = GetIndex(selectedLayer);
                        if(selectedCellIndex <= -1)
                        {
                            mFoldingScroll.UpdateView();
                            selectedLayer = -1;
                            selectedCellIndex = -1;
                            isCellSelected = false;
                        }
                        else
                        {
                            mFoldingScroll.UpdateView();
                            mFoldingScroll.SelectAndScrollToCell(selectedCellIndex, false);
                        }
                    }
                    else
                    {
                        mFoldingScroll.UpdateView();
                        selectedLayer = -1;
                        selectedCellIndex = -1;
                        isCellSelected = false;
                    }
                }
                else
                {
                    // Without an earlier click, a valid slot is only scrolled to, not selected,
                    // yet selectedLayer is still recomputed from it.
                    if(selectedCellIndex >= 0 && selectedCellIndex < displayedConfigs.Count)
                    {
                        mFoldingScroll.UpdateView();
                        mFoldingScroll.ScrollToCell(selectedCellIndex, false);
                        selectedLayer = GetRealIndex(selectedCellIndex);
                    }
                    else if(selectedLayer >= 0)
                    {
                        selectedCellIndex = GetIndex(selectedLayer);
                        if(selectedCellIndex <= -1)
                        {
                            mFoldingScroll.UpdateView();
                            selectedLayer = -1;
                            selectedCellIndex = -1;
                            isCellSelected = false;
                        }
                        else
                        {
                            mFoldingScroll.UpdateView();
                            // This path passes an extra true argument, unlike the selected branch
                            // above.
                            mFoldingScroll.SelectAndScrollToCell(selectedCellIndex, false, true);
                        }
                    }
                    else
                    {
                        mFoldingScroll.UpdateView();
                        selectedLayer = -1;
                        selectedCellIndex = -1;
                        isCellSelected = false;
                    }
                }
            }
            else if(list.Count == displayedConfigs.Count)
            {
                // Same cell count: the existing cells are reused and refilled through
                // OnCreateTowerCell instead of rebuilding the scroll.
                DlgGridCell selectedCell = mFoldingScroll.GetSelectedCell();
                DlgHundredTowerCell selectedTowerCell = selectedCell as DlgHundredTowerCell;

                if(null != list)
                {
                    for(int i = 0; i < list.Count; ++i)
                    {
                        OnCreateTowerCell(list[i], i);
                    }
                }

                // A selectedCellIndex of -1 makes GetRealIndex return -1, which clears
                // selectedLayer.
                selectedLayer = GetRealIndex(selectedCellIndex);


                // pageDetailInfo was reset by RefreshData, so detail for a selected cell with
                // IsFolding false is requested again; the reply comes back through OnDataRecieve.
                if (isCellSelected == true && null != selectedTowerCell && selectedTowerCell.IsFolding == false)
                {
                    if(selectedLayer >= 0)
                    {
                        // 发送信息请求
                        UEC2SCmd.GetTowerLayerInfo(selectedLayer, (byte)displayMode);
                    }
                }
            }
        }

        if(null != pageInfo_Label)
        {
            // Shown as current/total, for example "2/3".
            pageInfo_Label.text = curPage.ToString() + "/" + maxPage.ToString();
        }

        if(null != modeChange_CheckBox)
        {
            modeChange_CheckBox.Show();
        }

        // 正常
        if(null != enterTower_Btn)
        {
            enterTower_Btn.Show();
        }
    }

    /// <summary>
    /// Sets the localized mode label, redraws the challenge count panel and recolors the cells for
    /// the given mode; an out-of-range mode leaves the label unchanged.
    /// </summary>
    private void SwitchPanelWhenChangeMode(UEDungeon.DUNGEON_TOWER_MODE mode = UEDungeon.DUNGEON_TOWER_MODE.Normal)
    {
        if(mode == UEDungeon.DUNGEON_TOWER_MODE.Challenge)
        {
            if(null != mode_Label)
            {
                mode_Label.text = UEGlobal.GetString("TOWER_MODE_CHALLENGE");
            }
        }
        else if(mode == UEDungeon.DUNGEON_TOWER_MODE.Normal)
        {
            if(null != mode_Label)
            {
                mode_Label.text = UEGlobal.GetString("TOWER_MODE_NORMAL");
            }
        }

        RefreshChallengePanel();

        RefreshCellSelectColor(mode);
    }

    /// <summary>
    /// In Challenge mode with server data, shows remaining entries against the configured free
    /// count and shows the buy button only when no entries remain; in any other case the challenge
    /// widgets are hidden and cleared.
    /// </summary>
    private void RefreshChallengePanel()
    {
        if(displayMode == UEDungeon.DUNGEON_TOWER_MODE.Challenge)
        {
            if(null != serverData && null != mTowerConfig && mTowerConfig.Length > (int)UEDungeon.DUNGEON_TOWER_MODE.Challenge)
            {
                if(null != changeTime_Node)
                {
                    changeTime_Node.SetActive(true);
                }

                if(null != challengeTime_Label)
                {
                    challengeTime_Label.text = string.Format(UEGlobal.GetString("TOWER_CHALLENGE_TIME"), serverData.challenge_resist_time, mTowerConfig[(int)UEDungeon.DUNGEON_TOWER_MODE.Challenge].default_free_num);
                }

                if(null != challengeTime_Btn)
                {
                    if(serverData.challenge_resist_time > 0)
                    {
                        challengeTime_Btn.Show(false);
                    }
                    else
                    {
                        challengeTime_Btn.Show(true);
                    }
                }
            }
            else
            {
                if(null != changeTime_Node)
                {
                    changeTime_Node.SetActive(false);
                }

                if(null != challengeTime_Label)
                {
                    challengeTime_Label.text = string.Empty;
                }

                if(null != challengeTime_Btn)
                {
                    challengeTime_Btn.Show(false);
                }
            }
        }
        else
        {
            if(null != changeTime_Node)
            {
                changeTime_Node.SetActive(false);
            }

            if(null != challengeTime_Label)
            {
                challengeTime_Label.text = string.Empty;
            }

            if(null != challengeTime_Btn)
            {
                challengeTime_Btn.Show(false);
            }
        }
    }

    /// <summary>
    /// Sets the mode's selection color on the scroll's template cell, so cells created later pick
    /// it up, and on every cell already created.
    /// </summary>
    private void RefreshCellSelectColor(UEDungeon.DUNGEON_TOWER_MODE mode = UEDungeon.DUNGEON_TOWER_MODE.Normal)
    {
        if(null != mFoldingScroll && null != selectColors && selectColors.Length >= 2 && (int)mode >= 0 && (int)mode < 2)
        {
            Color color = selectColors[(int)mode];
            GameObject go = mFoldingScroll._sourceCellObj;

            DlgHundredTowerCell herosCell = go.GetComponent<DlgHundredTowerCell>();
            if(null != herosCell)
            {
                herosCell.SetSelectedColor(color);
            }

            // 刷新已创建出的各选项颜色
            List<DlgGridCell> tcList = mFoldingScroll.GetCellList();
            DlgGridCell tGridCell = null;
            DlgHundredTowerCell tHeroCell = null;
            if(null != tcList)
            {
                for(int i = 0; i < tcList.Count; ++i)
                {
                    tGridCell = tcList[i];

                    tHeroCell = tGridCell as DlgHundredTowerCell;

                    if(null != tHeroCell)
                    {
                        tHeroCell.SetSelectedColor(color);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Entering needs a selected cell with IsFolding false; with no such cell a notice is shown
    /// instead.
    /// </summary>
    private void OnEnterTowerBtnClick()
    {
        if(null == mFoldingScroll)
        {
            return;
        }

        DlgGridCell gridCell = mFoldingScroll.GetSelectedCell();
        DlgHundredTowerCell dungeonCell = gridCell as DlgHundredTowerCell;
        if(null != dungeonCell && false == dungeonCell.IsFolding)
        {
            int i = dungeonCell.Index;
            // The cell's page slot is turned into the absolute layer, which both the entry checks
            // and the recorded tower info use.
            int realIndex = GetRealIndex(i);
            if(true == IsCanEnterTower(realIndex))
            {
                DYNAMIC_INSTANCE_CONFIG config = displayedConfigs[i];

                // The tower record is reset and set to this layer and mode before the
                // create-instance command is sent; CallbackEnterDungeon follows the same order.
                mDungeonData.ResetTowerRecordInfo();
                mDungeonData.RecordTowerInfo(realIndex, displayMode);
                UEC2SCmd.CmdCreateInstance(config.id);
            }
        }
        // 提示--未选中层
        else
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("TOWER_NOTSELECT_LAYER"), DlgTipMan.MessageType.ERROR);
            return;
        }
    }

    /// <summary>
    /// Switching to Challenge requires the host level to reach tower_challenge_min_level when the
    /// special-ID config exists; a missing host stops the switch. RefreshData runs without force
    /// because the mode differs, and RefreshPanel then redraws.
    /// </summary>
    private void OnModeChangeBtnClick()
    {
        if(displayMode == UEDungeon.DUNGEON_TOWER_MODE.Normal)
        {
            SPECIAL_ID_CONFIG specialCfg = UEDataUtil.GetSpecialIDConfig();
            if (specialCfg != null)
            {
                UEHostPlayer host = UEGlobal.GetHostPlayer();
                if (host == null)
                {
                    return;
                }
                if (host.Level < specialCfg.tower_challenge_min_level)
                {
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("TOWER_CHALLENGE_LEVEL_LIMIT"), specialCfg.tower_challenge_min_level), DlgTipMan.MessageType.ERROR);
                    return;
                }
            }
            RefreshData(UEDungeon.DUNGEON_TOWER_MODE.Challenge);
        }
        else if(displayMode == UEDungeon.DUNGEON_TOWER_MODE.Challenge)
        {
            RefreshData(UEDungeon.DUNGEON_TOWER_MODE.Normal);
        }

        RefreshPanel();
    }

    private void OnHelpBtnClick()
    {
        // Opens the help dialog through the UI manager.
        UIManager.Instance.OpenDialog<DlgHundredTowerHelp>();
    }

    private void OnBuyTicketBtnClick()
    {
        CheckBuyChallengeTicket();
    }

    /// <summary>
    /// Acts only in Challenge mode. When no entries remain, it either reports the purchase limit or
    /// offers a purchase paid with the ticket item if the host has any, else with cash; with
    /// entries left it does nothing. With isShowNotify false, it sends the purchase without a
    /// dialog or notice.
    /// </summary>
    private void CheckBuyChallengeTicket(bool isShowNotify = true)
    {
        if(displayMode == UEDungeon.DUNGEON_TOWER_MODE.Challenge)
        {
            if(null == serverData)
            {
                return;
            }

            if(null == mTowerConfig || mTowerConfig.Length <= 0 || mTowerConfig.Length <= (int)displayMode)
            {
                return;
            }

            int vLevel = UEGlobal.GetHostVipLevel();

            if(null == vipInfo || null == vipInfo.level_conf || vLevel < 0 || vLevel >= vipInfo.level_conf.Length)
            {
                return;
            }

            // Maximum purchases allowed for the host's VIP level; the level must index level_conf.
            int lastNum = vipInfo.level_conf[vLevel].max_challenge_tower_buy_time;

            // 已达到最大次数
            if(serverData.challenge_resist_time == 0 && serverData.challenge_buy_limit >= lastNum)
            {
                if(isShowNotify == true)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("TOWER_CHALLENGE_LIMIT"), DlgTipMan.MessageType.ERROR);
                }
                return;
            }
            else if(serverData.challenge_resist_time == 0 && serverData.challenge_buy_limit >= 0 && serverData.challenge_buy_limit < lastNum)
            {
                // Count of the ticket item in the normal pack; its essence entry provides the name
                // shown in the item dialog.
                int itemNum = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetItemTotalNum((uint)(mTowerConfig[(int)displayMode].item_tid));
                DATA_TYPE dataType;
                COMMON_MATERIAL_ESSENCE item = (COMMON_MATERIAL_ESSENCE)UEGlobal.GetDataMan().GetData((uint)(mTowerConfig[(int)displayMode].item_tid), ID_SPACE.ID_SPACE_ESSENCE, out dataType);
                if(item == null)
                {
                    return;
                }

                string itemName = item.name;

                if (itemNum <= 0)
                {
                    // cash_cost is indexed by purchases already made, so with challenge_buy_limit
                    // 2 and costs {10, 20, 50} the price is 50; an index past the array is treated
                    // as the limit.
                    if(serverData.challenge_buy_limit < 0
                        || null == mTowerConfig[(int)displayMode].cash_cost
                        || mTowerConfig[(int)displayMode].cash_cost.Length <= serverData.challenge_buy_limit)
                    {
                        if(isShowNotify == true)
                        {
                            UEGlobal.ShowNotify(UEGlobal.GetString("TOWER_CHALLENGE_LIMIT"), DlgTipMan.MessageType.ERROR);
                        }
                        return;
                    }
                    int cashNum = mTowerConfig[(int)displayMode].cash_cost[serverData.challenge_buy_limit];

                    if (cashNum < 0)
                    {
                        return;
                    }

                    UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
                    long cost = 0;

                    // 弹出提示
                    if(isShowNotify == true)
                    {
                        // The dialog carries purchase type 1 and the price to CallbackBuyTicket as
                        // info1 and info2.
                        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("TOWER_CHALLENGE_BUY_CASH"), cashNum), string.Empty, CallbackBuyTicket, (byte)(1), cashNum);
                    }
                    // 直接刷新
                    else
                    {
                        // Without a dialog, the cash check runs here and the purchase is sent only
                        // if it passes.
                        if(hostTreasure.CheckCash(cashNum, ref cost, true, true))
                        {
                            UEC2SCmd.BuyTowerChallengeTime(1);
                        }
                    }
                }
                else
                {
                    if(isShowNotify == true)
                    {
                        // Item payment is sent as purchase type 0.
                        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("TOWER_CHALLENGE_BUY_ITEM"), itemName), string.Empty, CallbackBuyTicket, (byte)(0));
                    }
                    else
                    {
                        UEC2SCmd.BuyTowerChallengeTime(0);
                    }
                }
            }
            else if(serverData.challenge_resist_time > 0)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Runs on OK only; info1 must be a boxed byte and info2, when present, a boxed int, or the
    /// unboxing casts throw InvalidCastException.
    /// </summary>
    private void CallbackBuyTicket(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (DlgMsgBox.MB_BUTTON.OK == btn)
        {
            byte type = (byte)info1;

            int money = -1;
            if(info2 != null)
            {
                money = (int)info2;
            }

            // A cash purchase with a known price is sent only after CheckCash passes.
            if (type == 1 && money >= 0)
            {
                long cost = 0;
                UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
                if (hostTreasure != null)
                {
                    if (hostTreasure.CheckCash(money, ref cost, true, true))
                    {
                        UEC2SCmd.BuyTowerChallengeTime(type);
                    }
                }
            }
            else if(type == 0)
            {
                // Item purchases need no cash check.
                UEC2SCmd.BuyTowerChallengeTime(type);
            }
            else
            {
                UEC2SCmd.BuyTowerChallengeTime(type);
            }
        }
    }

    /// <summary>
    /// With one page both buttons are disabled; otherwise curPage drops by one, going from page 2
    /// to 1 disables Previous, and arriving on the second-to-last page re-enables Next (page 3 of 3
    /// goes to 2, so Next turns on).
    /// </summary>
    private void OnPreBtnClick()
    {
        if(maxPage <= 1)
        {
            if(null != prePage_Btn)
            {
                prePage_Btn.SetEnable(false);
            }

            if(null != nextPage_Btn)
            {
                nextPage_Btn.SetEnable(false);
            }
            return;
        }
        else if(maxPage > 1)
        {
            if(curPage == 2)
            {
                curPage--;
                if(null != prePage_Btn)
                {
                    prePage_Btn.SetEnable(false);
                }
            }
            else if(curPage != 1)
            {
                curPage--;
            }
            else
            {
                return;
            }
        }

        if(curPage == maxPage - 1)
        {
            if(null != nextPage_Btn)
            {
                nextPage_Btn.SetEnable(true);
            }
        }

        // Only the panel is redrawn; RefreshData is not called, so the selected slot carries over
        // to the new page.
        RefreshPanel();
    }

    /// <summary>
    /// Mirror of OnPreBtnClick: curPage rises by one, reaching the last page disables Next, and
    /// reaching page 2 enables Previous.
    /// </summary>
    private void OnNextBtnClick()
    {
        if(maxPage <= 1)
        {
            if(null != prePage_Btn)
            {
                prePage_Btn.SetEnable(false);
            }

            if(null != nextPage_Btn)
            {
                nextPage_Btn.SetEnable(false);
            }
            return;
        }
        else if(maxPage > 1)
        {
            if(curPage == maxPage - 1)
            {
                curPage++;
                if(null != nextPage_Btn)
                {
                    nextPage_Btn.SetEnable(false);
                }
            }
            else if(curPage != maxPage)
            {
                curPage++;
            }
            else
            {
                return;
            }
        }

        if(curPage == 2)
        {
            if(null != prePage_Btn)
            {
                prePage_Btn.SetEnable(true);
            }
        }

        RefreshPanel();
    }

    #region 单元格相关接口

    /// <summary>
    /// Scroll callback for each cell on the page; the slot index is turned into an absolute layer
    /// for the pass time, the can-enter shading and the background.
    /// </summary>
    private void OnCreateTowerCell(DlgGridCell cell, int index)
    {
        DlgHundredTowerCell dungeonCell = cell as DlgHundredTowerCell;
        if(null == dungeonCell || null == displayedConfigs)
        {
            return;
        }

        int layer = GetRealIndex(index);

        int hostPassTime = GetLayerPassTime(layer, displayMode);

        // Slots without a config are left as they were.
        if(index >= 0 && index < displayedConfigs.Count && null != displayedConfigs[index])
        {
            TowerPageGeneralInfo info = new TowerPageGeneralInfo();
            info.dungeonConf = displayedConfigs[index];
            info.hostPassTime = hostPassTime;
            if(hostPassTime <= 0)
            {
                info.isPass = false;
            }
            else
            {
                info.isPass = true;
            }
            info.towerMode = displayMode;
            info.isCanEnter = IsCanRegisterTower(layer);
            // The background is looked up by the config's id_instance.
            info.bgPath = GetDungeonBgPath(displayedConfigs[index].id_instance);
            dungeonCell.InitData(info);
        }
    }

    /// <summary>
    /// A cell with IsFolding false becomes the selection and its detail is requested from the
    /// server; otherwise the cell is unselected and isCellSelected cleared.
    /// </summary>
    private void OnSelectTowerCell(DlgGridCell cell, int index)
    {
        DlgHundredTowerCell dungeonCell = cell as DlgHundredTowerCell;
        if(null != dungeonCell)
        {
            if(false == dungeonCell.IsFolding)
            {
                int layer = GetRealIndex(index);
                selectedLayer = layer;
                selectedCellIndex = dungeonCell.Index;
                isCellSelected = true;

                // The reply arrives later in OnDataRecieve and is accepted only if this layer and
                // mode are still current.
                UEC2SCmd.GetTowerLayerInfo(layer, (byte)displayMode);
            }
            // 如果选择的是已经折叠展开的就取消选中
            else
            {
                if(null != mFoldingScroll)
                {
                    mFoldingScroll.UnSelectCell(index);
                    isCellSelected = false;
                }
            }
        }
    }

    #endregion

    #region 主界面副本信息

    // 是否满足进入副本的条件
    private bool IsCanEnterTower(int layer, bool isShowNotify = true)
    {
        // Takes an absolute layer that must be on the current page, then checks team state,
        // registration, enter state, fight power and, in Challenge mode, entries left. A
        // registered team dungeon turns into a confirmation dialog, and the method returns false.
        if(null == mFoldingScroll)
        {
            return false;
        }

        int start = CELL_PER_PAGE * (curPage - 1);

        int index = layer - start;

        if(index >= displayedConfigs.Count || index < 0)
        {
            return false;
        }

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        DYNAMIC_INSTANCE_CONFIG config = displayedConfigs[index];
        if(null == host || null == mDungeonData || null == config)
        {
            return false;
        }

        // 队伍提示
        if (host.Team != null)
        {
            if (isShowNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_TEAM_REGISTER_FORBID"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }

        // 种类提示
        UEDungeon.DUNGEON_REGISTE_RESULT tResult = mDungeonData.CheckRegister(config.id, isShowNotify, true);
        // CheckRegister and CheckDungeonEnterState get isShowNotify, so they may show their own
        // notices.
        if(tResult != UEDungeon.DUNGEON_REGISTE_RESULT.REGISTE_OK)
        {
            return false;
        }

        // 具体情况提示
        if(mDungeonData.CheckDungeonEnterState((int)config.id, isShowNotify) == false)
        {
            return false;
        }

        // 战斗力
        if(host.FightPower < config.min_fight_value && isShowNotify == true)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("TOWER_FIGHTPOWER_NOTENOUGH"), DlgTipMan.MessageType.ERROR);
            return false;
        }

        // 挑战塔可进入判断
        if(displayMode == UEDungeon.DUNGEON_TOWER_MODE.Challenge)
        {
            if(null == serverData)
            {
                return false;
            }

            if(null == mTowerConfig || mTowerConfig.Length <= 0 || mTowerConfig.Length <= (int)displayMode)
            {
                return false;
            }

            int vLevel = UEGlobal.GetHostVipLevel();

            // A missing VIP config or out-of-range VIP level blocks Challenge entry even though
            // only the entry count is checked below.
            if(null == vipInfo || null == vipInfo.level_conf || vLevel < 0 || vLevel >= vipInfo.level_conf.Length)
            {
                return false;
            }

            // 不能再进入
            if(serverData.challenge_resist_time == 0)
            {
                if(isShowNotify == true)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("TOWER_CHALLENGE_NO_COUNT"), DlgTipMan.MessageType.ERROR);
                }
                return false;
            }
        }
        if(UEGlobal.isAnyTeamDungeonRegistered())
        {
            // config, layer and isShowNotify are passed as info1 to info3 for
            // CallbackEnterDungeon, which finishes the entry if the user confirms.
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("IN_TEAM_PLAY_SINGGLE_HINT"), string.Empty, CallbackEnterDungeon, config, layer, isShowNotify);
            return false;
        }

        return true;
    }

    private void CallbackEnterDungeon(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if(DlgMsgBox.MB_BUTTON.OK == btn)
        {
            // Unboxes the values IsCanEnterTower passed, then repeats the registration and
            // enter-state checks before recording the layer and creating the instance.
            DYNAMIC_INSTANCE_CONFIG config = (DYNAMIC_INSTANCE_CONFIG)info1;
            int layer = (int)info2;
            bool isShowNotify = (bool)info3;
            UEDungeon.DUNGEON_REGISTE_RESULT tResult = mDungeonData.CheckRegister(config.id, isShowNotify, true);
            if(tResult != UEDungeon.DUNGEON_REGISTE_RESULT.REGISTE_OK)
            {
                return;
            }

            // 具体情况提示
            if(mDungeonData.CheckDungeonEnterState((int)config.id, isShowNotify) == false)
            {
                return;
            }

            mDungeonData.ResetTowerRecordInfo();
            mDungeonData.RecordTowerInfo(layer, displayMode);
            UEC2SCmd.CmdCreateInstance(config.id);
        }
    }

    // 副本是否可见，可见不代表可以进，可以进必须要满足上面函数的条件进行判断，指阴影处理
    private bool IsCanRegisterTower(int layer)
    {
        // Decides only how a cell is drawn: silent registration checks plus fight power, with no
        // notices and no team or Challenge-count checks.
        if(null == mFoldingScroll)
        {
            return false;
        }

        int start = CELL_PER_PAGE * (curPage - 1);

        int index = layer - start;

        if(index >= displayedConfigs.Count || index < 0)
        {
            return false;
        }

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        DYNAMIC_INSTANCE_CONFIG config = displayedConfigs[index];
        if(null == host || null == mDungeonData || null == config)
        {
            return false;
        }

        UEDungeon.DUNGEON_REGISTE_RESULT tResult = isCanRegister(config.id);
        if(tResult != UEDungeon.DUNGEON_REGISTE_RESULT.REGISTE_OK)
        {
            return false;
        }

        // 战斗力
        if(host.FightPower < config.min_fight_value)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 获取利用层数获取本地通关时间
    /// </summary>
    /// <param name="layer">层数[0-]</param>
    /// <param name="mode">模式</param>
    /// <returns>通关时间，单位秒</returns>
    private int GetLayerPassTime(int layer, UEDungeon.DUNGEON_TOWER_MODE mode = UEDungeon.DUNGEON_TOWER_MODE.Normal)
    {
        // Only layers up to the host's best in that mode are asked for a pass time; with best 9,
        // layer 10 returns 0 without a query.
        if((int)mode <= -1 || (int)mode >= 2)
        {
            return 0;
        }

        if(null == mDungeonData)
        {
            return 0;
        }

        if(null == mHostMostLayer || mHostMostLayer.Length <= (int)mode)
        {
            return 0;
        }

        if(layer < 0 || layer > mHostMostLayer[(int)mode])
        {
            return 0;
        }

        return mDungeonData.GetHostPlayerTowerLayerPassTime(layer, mode);
    }

    /*********************************ID计算功能函数区*************************************/
    // 层面转换到副本中数组位置--abcde -> fghij : x - CELL_PER_PAGE * (curPage - 1) = f - CELL_PER_PAGE * (curPage - 1) ... [0 <= f < CELL_PER_PAGE]
    private int GetRealIndex(int cellIndex)
    {
        // Slot to absolute layer: page 3, slot 4 gives 20 * 2 + 4 = 44; -1 for a bad page or slot.
        if(curPage <= 0 || cellIndex < 0 || cellIndex > CELL_PER_PAGE)
        {
            return -1;
        }

        return CELL_PER_PAGE * (curPage - 1) + cellIndex;
    }

    // 将层数转换为数组位置，-1表示没有该层
    private int GetIndex(int layerIndex)
    {
        // Absolute layer to page slot, the inverse of GetRealIndex: layer 44 on page 3 gives 4,
        // layer 10 on page 3 gives -1, and layers past the mode's configs also give -1.
        if(null == configs || configs[displayMode] == null || null == displayedConfigs || configs[displayMode].Length <= 0)
        {
            return -1;
        }

        if(curPage <= 0 || layerIndex < 0)
        {
            return -1;
        }

        if(layerIndex >= configs[displayMode].Length)
        {
            return -1;
        }

        int start = CELL_PER_PAGE * (curPage - 1);

        int index = layerIndex - start;

        if(index >= 0 && index < displayedConfigs.Count)
        {
            return index;
        }

        return -1;
    }

    #endregion

    #region 宏图功能
    /// <summary>
    /// Returns the bgPath of the first entry whose mapId equals the value passed, or null when none
    /// matches.
    /// </summary>
    private string GetDungeonBgPath(int mapId)
    {
        if(null != dungeonBgConf)
        {
            for(int i = 0; i < dungeonBgConf.Count; ++i)
            {
                if(null != dungeonBgConf[i] && mapId == dungeonBgConf[i].mapId)
                {
                    return dungeonBgConf[i].bgPath;
                }
            }
        }
        return null;
    }

    #endregion

    #region 副本进入规则判断

    //根据团队状态需要的判断
    UEDungeon.DUNGEON_REGISTE_RESULT isCanRegister(uint dungeonId)
    {
        // Runs the registration checks in order with all notices off and returns the first
        // failure's result; REGISTE_OK only when all pass.
        if (mDungeonData == null)
        {
            return UEDungeon.DUNGEON_REGISTE_RESULT.OTHER;
        }

        DYNAMIC_INSTANCE_CONFIG pConfig = UEDataUtil.GetDungeonConfig(dungeonId);
        UEHostPlayer curHost = UEGlobal.GetHostPlayer();
        if (pConfig == null || curHost == null)
        {
            return UEDungeon.DUNGEON_REGISTE_RESULT.OTHER;
        }
        if (!mDungeonData.CheckDungeonOpen(pConfig, false))
        {
            return UEDungeon.DUNGEON_REGISTE_RESULT.NO_OPEN;
        }
        else if (!mDungeonData.CheckDungeonInOpenTime(pConfig, false))
        {
            return UEDungeon.DUNGEON_REGISTE_RESULT.NOT_INT_OPEN_TIME;
        }
        else if (!mDungeonData.CheckDungeonLv(pConfig, false))
        {
            return UEDungeon.DUNGEON_REGISTE_RESULT.ERRO_LV;
        }
        else if (!mDungeonData.CheckDungeonTicket(pConfig, false))
        {
            return UEDungeon.DUNGEON_REGISTE_RESULT.TICKET_NOT_ENOUGH;
        }
        else if (!mDungeonData.CheckDungeonVital(pConfig, false, false))
        {
            return UEDungeon.DUNGEON_REGISTE_RESULT.VITAL_NOT_ENOUGH;
        }
        else if (!mDungeonData.CheckDungeonCount(pConfig.id, false))
        {
            return UEDungeon.DUNGEON_REGISTE_RESULT.DAILY_COUNTER_NOT_ENOUGH;
        }

        return UEDungeon.DUNGEON_REGISTE_RESULT.REGISTE_OK;
    }

    #endregion

    #region British code

    /// <summary>
    /// Checkbox path for the mode switch with the same level gate as OnModeChangeBtnClick; on a
    /// failed gate the box is unchecked again, and neither the mode nor the panel changes.
    /// </summary>
    private void ModeChangeOnCheck(bool isCheck)
    {
        if (isCheck)
        {
            SPECIAL_ID_CONFIG specialCfg = UEDataUtil.GetSpecialIDConfig();
            if (specialCfg != null)
            {
                UEHostPlayer host = UEGlobal.GetHostPlayer();
                if (host == null)
                {
                    return;
                }
                if (host.Level < specialCfg.tower_challenge_min_level)
                {
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("TOWER_CHALLENGE_LEVEL_LIMIT"), specialCfg.tower_challenge_min_level), DlgTipMan.MessageType.ERROR);

                    if (modeChange_CheckBox != null)
                    {
                        modeChange_CheckBox.SetChecked(false, false);
                    }
                    return;
                }
            }
            RefreshData(UEDungeon.DUNGEON_TOWER_MODE.Challenge);
        }
        else
        {
            RefreshData(UEDungeon.DUNGEON_TOWER_MODE.Normal);
        }

        RefreshPanel();
    }

    #endregion


    #region vitaltimes modify
    /// <summary>
    /// Wipes out one run of the given layer by sending CmdWipeOut with count 1. When no Challenge
    /// entries remain, it instead reports the limit or offers a ticket purchase. Otherwise it runs
    /// wipe-out config, level, star, vital, ticket, cost item, daily count and pack room checks in
    /// order, and the first failure stops it.
    /// </summary>
    public void ChallengeModeSwap(DYNAMIC_INSTANCE_CONFIG config)
    {
        if (config == null)
        {
            return;
        }

        int vLevel = UEGlobal.GetHostVipLevel();
        if(null == vipInfo || null == vipInfo.level_conf || vLevel < 0 || vLevel >= vipInfo.level_conf.Length)
        {
            return;
        }
        int lastNum = vipInfo.level_conf[vLevel].max_challenge_tower_buy_time;

        // This entry check uses serverData whatever displayMode is.
        if (serverData != null && serverData.challenge_resist_time <= 0)
        {
            if (serverData.challenge_buy_limit >= lastNum)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("TOWER_CHALLENGE_NO_COUNT"), DlgTipMan.MessageType.ERROR);
                return;
            }
            else
            {
                // Accepting leads to CheckBuyChallengeTicket through CallbackBuyTicketFromSwap.
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("TOWER_SWAP_LIMIT"),
                    string.Empty, CallbackBuyTicketFromSwap);
                return;
            }
        }

        UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
        UEDungeon hostDungeon = UEGlobal.GetDungeon();
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        SPECIAL_ID_CONFIG specialCfg = UEDataUtil.GetSpecialIDConfig();
        if (hostTreasure == null || config == null || hostDungeon == null || hostPlayer == null || specialCfg == null)
        {
            return;
        }

        COPY_WIPEOUT_CONFIG wipeoutCfg = UEDataUtil.GetDungeonWipeoutConfig(config.copy_wipeout_id);
        if (wipeoutCfg == null)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("NO_CORRECT_WIPEOUT_ID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (wipeoutCfg.require_level > hostPlayer.Level)
        {
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("NOT_ENOUGH_LEVEL_DETAIL"), wipeoutCfg.require_level), DlgTipMan.MessageType.ERROR);
            return;
        }
        int star = hostDungeon.GetStarByInstanceID((int)config.id);
        // The layer needs a star count of at least 3 to be wiped out.
        if (star < 3)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("NOT_ENOUGH_STAR"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (!hostDungeon.CheckDungeonVital(config.id, true))
        {
            return;
        }

        if (!hostDungeon.CheckDungeonTicket(config.id, true))
        {
            return;
        }
        
        // Too few wipe-out cost items offers a dialog that opens the item purchase through
        // CallbackTicket.
        if (UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK) != null
            && specialCfg.wipeout_cost_item_num > UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetItemTotalNum(specialCfg.wipeout_cost_item))
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("BUY_TICKET"),
                UEGlobal.GetString("WIPEOUT_FAILED"), CallbackTicket);
            return;
        }
        
        UEDungeon.DungeonCounter dailyCounter = hostDungeon.GetDailyCounter(config.id);
        if (dailyCounter != null && dailyCounter.dailyCounter >= dailyCounter.dailyMaxCounter)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("TOWER_LAYER_UPLIMIT"), DlgTipMan.MessageType.ERROR);
            return;
        }

        // Normal, servant and equip room are checked separately so that each failure opens its own
        // inventory dialog callback; the final combined check passes an extra true argument.
        if (UEGlobal.GetHostPackSet() == null || !UEGlobal.GetHostPackSet().CheckPackRoom(wipeoutCfg.require_normal_slot_num, 0, 0))
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("WIPEOUT_FAILED_NORMAL"),
                UEGlobal.GetString("WIPEOUT_FAILED"), CallbackWipeoutFailNormal);
            return;
        }

        if (UEGlobal.GetHostPackSet() == null || !UEGlobal.GetHostPackSet().CheckPackRoom(0, 0, wipeoutCfg.require_servant_slot_num))
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("WIPEOUT_FAILED_SERVANT"),
                UEGlobal.GetString("WIPEOUT_FAILED"), CallbackWipeoutFailServant);
            return;
        }

        if (UEGlobal.GetHostPackSet() == null || !UEGlobal.GetHostPackSet().CheckPackRoom(0, wipeoutCfg.require_equip_slot_num, 0))
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("WIPEOUT_FAILED_EQUIP"),
                UEGlobal.GetString("WIPEOUT_FAILED"), CallbackWipeoutFailEquip);
            return;
        }

        if (UEGlobal.GetHostPackSet() == null || !UEGlobal.GetHostPackSet().CheckPackRoom(wipeoutCfg.require_normal_slot_num, wipeoutCfg.require_equip_slot_num, wipeoutCfg.require_servant_slot_num, true))
        {
            return;
        }

        UEC2SCmd.CmdWipeOut(config.copy_wipeout_id, 1);
    }

    /// <summary>
    /// On OK, runs the ticket purchase flow with notices shown, which acts only while displayMode
    /// is Challenge.
    /// </summary>
    private void CallbackBuyTicketFromSwap(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (DlgMsgBox.MB_BUTTON.OK == btn)
        {
            CheckBuyChallengeTicket();
        }
    }

    /// <summary>
    /// On OK, opens the general item purchase dialog for the wipe-out cost item when its id is
    /// positive.
    /// </summary>
    public void CallbackTicket(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (DlgMsgBox.MB_BUTTON.OK == btn)
        {
            SPECIAL_ID_CONFIG specialCfg = UEDataUtil.GetSpecialIDConfig();
            if (specialCfg != null && specialCfg.wipeout_cost_item > 0)
            {
                DlgGeneralItemBuy generalItemBuy = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>();
                if (generalItemBuy != null)
                {
                    generalItemBuy.InitData(specialCfg.wipeout_cost_item);
                }
            }
        }
    }

    /// <summary>
    /// On OK, opens the inventory dialog and switches its tab view to 2.
    /// </summary>
    public void CallbackWipeoutFailNormal(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (DlgMsgBox.MB_BUTTON.OK == btn)
        {
            DlgInventory inventory = UEGlobal.GetUIMan().OpenDialog<DlgInventory>();
            if (inventory != null)
            {
                inventory._tabView.UpdateView(2);
            }
        }
    }

    /// <summary>
    /// On OK, opens the inventory dialog and switches its tab view to 1.
    /// </summary>
    public void CallbackWipeoutFailServant(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (DlgMsgBox.MB_BUTTON.OK == btn)
        {
            DlgInventory inventory = UEGlobal.GetUIMan().OpenDialog<DlgInventory>();
            if (inventory != null)
            {
                inventory._tabView.UpdateView(1);
            }
        }
    }

    /// <summary>
    /// On OK, opens the equipment dialog on tab 2 and then the forge dialog on tab 1.
    /// </summary>
    public void CallbackWipeoutFailEquip(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (DlgMsgBox.MB_BUTTON.OK == btn)
        {
            DlgEquipMain equip = UEGlobal.GetUIMan().OpenDialog<DlgEquipMain>();
            if (equip != null)
            {
                equip._gridViewTab.UpdateView(2);
                DlgEquipForge forge = UEGlobal.GetUIMan().OpenDialog<DlgEquipForge>();
                if (forge != null)
                {
                    forge._tab.UpdateView(1);
                }
            }
        }
    }

    #endregion


    #region callback
    /// <summary>
    /// Full reload when new tower data arrives: InitData runs again, then RefreshData is forced in
    /// the current mode so the selection is kept and clamped, and the panel is redrawn; a failed
    /// init leaves the panel blank.
    /// </summary>
    public void OnCmdTowerReCallBack()
    {
        if (false == InitData())
        {
            InitPanelEmpty();
            return;
        }

        RefreshData(displayMode, true);
        RefreshPanel();
    }

    /// <summary>
    /// Shows the hover for the wipe-out cost item from the special-ID config.
    /// </summary>
    private void OnChallengeModeSwapItemBtnClick()
    {
        SPECIAL_ID_CONFIG conf = UEDataUtil.GetSpecialIDConfig();
        if(null != conf)
        {
            UIUtility.ShowIvtrItemHover(conf.wipeout_cost_item, DlgEquipHover.From.Other);
        }
    }

    /// <summary>
    /// The string must be an unsigned integer, or UInt32.Parse throws before the checkbox is
    /// touched; 0 unchecks and 1 checks the mode box with the second argument true, and other
    /// values change nothing.
    /// </summary>
    public override void OperateCall(string str)
    {
        base.OperateCall(str);

        uint num = UInt32.Parse(str);
        if (modeChange_CheckBox != null)
        {
            if (num == (uint)UEDungeon.DUNGEON_TOWER_MODE.Normal)
            {
                modeChange_CheckBox.SetChecked(false, true);
            }
            else if (num == (uint)UEDungeon.DUNGEON_TOWER_MODE.Challenge)
            {
                modeChange_CheckBox.SetChecked(true, true);
            }
        }
    }
    #endregion
}
