/*
 * Drives the wing dialog: a scroll list of wings on the left and, on the right, one of four panels
 * (locked, upgrade, break, finished) chosen from each wing's unlock state. A selection goes from
 * OnSelectCell to RefreshData, which hands off to LockedSet, UpgradeSet, BreakSet or OKSet. Each
 * of these switches the panel roots, fills labels from the wing configs and records the panel in
 * mNowPage. Button callbacks send requests through UEC2SCmd, and public methods such as
 * UpgradeBack, EffectFly, StopLoopEffect and UpdateSwitchBtn play result effects or refresh parts
 * of the view when called. Tick runs the bless-bar animation, the delayed refresh after a break,
 * cooldown gating of the upgrade and break buttons, the limit-time countdown and the repeating
 * auto-upgrade loop. Wait flags shared between Tick and UpgradeChecked keep auto upgrade from
 * sending a new request while the previous one or a purchase is still pending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 翅膀界面
/// </summary>
public class DlgWing : DlgPanel
{
    #region 锁定状态控件

    /// <summary>
    /// 属性名字和值根节点
    /// </summary>
    public List<GameObject> AttrRootLocked = new List<GameObject>();

    /// <summary>
    /// 属性名字list
    /// </summary>
    public List<UILabel> AttrNameLocked = new List<UILabel>();

    /// <summary>
    /// 属性值list
    /// </summary>
    public List<UILabel> AttrValueLocked = new List<UILabel>();

    /// <summary>
    /// LockedSet uses this line for the first unmet requirement: the front-wing condition when that
    /// is unmet, otherwise the level or task condition.
    /// </summary>
    public UILabel UnlockCondition1;

    /// <summary>
    /// Second requirement line, used only when the front-wing condition is unmet; it then shows a
    /// level or task requirement, or is hidden when both pass.
    /// </summary>
    public UILabel UnlockCondition2;

    /// <summary>
    /// LockedSet shows this only when the front-wing, level and task requirements all pass; a click
    /// sends the unlock request for mCurSelWingID.
    /// </summary>
    public DlgButton UnlockBtn;

    /// <summary>
    /// 阶段名
    /// </summary>
    public UILabel UnlockStageLabel;

    #endregion

    #region 强化状态控件

    /// <summary>
    /// 属性名字和值根节点
    /// </summary>
    public List<GameObject> AttrRootUpgrade = new List<GameObject>();

    /// <summary>
    /// 属性名字list
    /// </summary>
    public List<UILabel> AttrNameUpgrade = new List<UILabel>();

    /// <summary>
    /// 基础属性值list
    /// </summary>
    public List<UILabel> AttrBaseUpgrade = new List<UILabel>();

    /// <summary>
    /// 培养属性list
    /// </summary>
    public List<UILabel> AttrValueUpgrade = new List<UILabel>();

    /// <summary>
    /// 属性值进度条list
    /// </summary>
    public List<UIProgressBar> AttrProgressBarUpgrade = new List<UIProgressBar>();

    /// <summary>
    /// 属性值进度条特效播放点
    /// </summary>
    public List<GameObject> ProgressBarEffectNodeUpgrade = new List<GameObject>();

    /// <summary>
    /// 培养按钮
    /// </summary>
    public DlgButton UpgradeBtn;

    /// <summary>
    /// 自动培养复选框
    /// </summary>
    public DlgCheckBox AutoUpgradeCheckBox;

    /// <summary>
    /// Material slots of the upgrade panel, indexed like cfg.up_req_item; UpdateUpgradeItemInfo
    /// fills them by position and hides the unused tail, and FireCellTween plays on the slot at
    /// mCurItemIndex.
    /// </summary>
    public List<DlgInventoryItem> IvtrItemLst = new List<DlgInventoryItem>();

    /// <summary>
    /// Parallel slots that get the same item id as the matching IvtrItemLst entry, when this list
    /// is long enough.
    /// </summary>
    public List<DlgInventoryItem> IvtrItemLstTween = new List<DlgInventoryItem>();

    /// <summary>
    /// Quick-buy buttons; OnInit wires indices 0 to 4 directly to FastBuyCallBackItem1 to 5, so the
    /// list needs at least five entries.
    /// </summary>
    public List<DlgButton> BuyItemBtns = new List<DlgButton>();

    /// <summary>
    /// Per-slot "have/need" labels written with a bold tag, e.g. "[b]2/5".
    /// </summary>
    public List<UILabel> ItemNumLst = new List<UILabel>();

    /// <summary>
    /// Selection markers; UpdateUpgradeItemInfo hides all of them and shows only the one at
    /// info.item_index, the material that UpgradeChecked consumes next.
    /// </summary>
    public List<GameObject> ItemChooseLst = new List<GameObject>();

    /// <summary>
    /// 培养点播放特效
    /// </summary>
    public GameObject UpgradeEffectNode;

    /// <summary>
    /// 培养中的金钱数量
    /// </summary>
    public UILabel GoldLabelUpgrade;

    /// <summary>
    /// Parent of the material slots; FireCellTween plays tween group 2 on it.
    /// </summary>
    public GameObject MateriaRoot;

    /// <summary>
    /// Per-slot effect anchors; FireCellTween clears the anchor at mCurItemIndex and adds the burst
    /// effect there.
    /// </summary>
    public List<GameObject> ItemEffectNodeLst = new List<GameObject>();

    #endregion

    #region 强化完成界面控件

    /// <summary>
    /// 阶段名
    /// </summary>
    public UILabel UpgradeStageLabel;

    #endregion

    #region 翅膀突破界面控件

    /// <summary>
    /// Its item callback, OnItemCallBack, shows the hover for the regular or substitute material at
    /// the clicked index.
    /// </summary>
    public DlgSimpleGridView ItemGridView;

    /// <summary>
    /// Shown only when the material at the current index has a price above 0, so auto buy is
    /// offered only for items that can be bought.
    /// </summary>
    public GameObject AutoBuyNode;

    /// <summary>
    /// When checked, UpgradeChecked buys missing regular materials with CmdFastShopping; this
    /// toggle and SubstituteItemCheckBox exclude each other.
    /// </summary>
    public DlgCheckBox AutoBuyCheckBox;

    /// <summary>
    /// Currency display, shown only while auto buy is checked.
    /// </summary>
    public DlgSimpleTreasure SimpleTreasure;

    /// <summary>
    /// Shown only when the wing config sets is_use_substitue; the substitute item is used only
    /// while this is checked and auto buy is not.
    /// </summary>
    public DlgCheckBox SubstituteItemCheckBox;

    /// <summary>
    /// 翅膀突破按钮
    /// </summary>
    public DlgButton BreakBtn;

    /// <summary>
    /// 需要的强化石数目
    /// </summary>
    public UILabel BreakStone;

    /// <summary>
    /// 需要的金钱数目
    /// </summary>
    public UILabel Gold;

    /// <summary>
    /// 强化石购买按钮
    /// </summary>
    public DlgButton BuyBreakStone;

    /// <summary>
    /// 突破所需金钱
    /// </summary>
    public UILabel BreakGoldLabel;

    /// <summary>
    /// 祝福值左右摇摇摇动画父控件
    /// </summary>
    public GameObject BlessObj;

    /// <summary>
    /// 突破所需道具icon
    /// </summary>
    public UISprite BreakItemIcon;

    /// <summary>
    /// 突破所需道具Btn
    /// </summary>
    public DlgButton BreakItemBtn;

    /// <summary>
    /// 祝福值label
    /// </summary>
    public UILabel Bless;

    /// <summary>
    /// 节点父对象
    /// </summary>
    public GameObject EffectNode;

    /// <summary>
    /// 祝福值进度条
    /// </summary>
    public UIProgressBar BlessBar;

    /// <summary>
    /// 增长节点
    /// </summary>
    public GameObject EffectNodeBar;

    #endregion

    #region 完美无瑕状态控件

    /// <summary>
    /// 属性名字和值根节点
    /// </summary>
    public List<GameObject> AttrRootOK = new List<GameObject>();

    /// <summary>
    /// 属性名字list
    /// </summary>
    public List<UILabel> AttrNameOK = new List<UILabel>();

    /// <summary>
    /// 属性值list
    /// </summary>
    public List<UILabel> AttrValueOK = new List<UILabel>();

    /// <summary>
    /// 阶段名
    /// </summary>
    public UILabel OKStageLabel;

    #endregion

    /// <summary>
    /// 滑动框
    /// </summary>
	public DlgScrollView ScrollView;

    /// <summary>
    /// UpdateViewPort passes it the selected wing id together with scale and yOffset from the wing
    /// table.
    /// </summary>
    public DlgWingViewPort WingViewPort;

    /// <summary>
    /// Visible only on the finished panel: disabled with the active label when the selected wing is
    /// the host's current WingID, enabled otherwise.
    /// </summary>
    public DlgButton SwitchShapeBtn;

    /// <summary>
    /// 锁定状态节点
    /// </summary>
    public GameObject LockedRoot;

    /// <summary>
    /// 强化状态节点
    /// </summary>
    public GameObject ReinforceRoot;

    /// <summary>
    /// 突破状态节点
    /// </summary>
    public GameObject BreakRoot;

    /// <summary>
    /// 完成状态节点
    /// </summary>
    public GameObject OkRoot;


    public GameObject ModelRoot;

    /// <summary>
    /// Text of SwitchShapeBtn, set to the WING_SWITCH_ACTIVE or WING_SWITCH_NOTACTIVE string.
    /// </summary>
    public UILabel SwitchLabel;

    /*主人公属性根节点*/
    public GameObject PropertyRoot;

    /// <summary>
    /// 皮肤根节点
    /// </summary>
    public GameObject SkinRoot;

    public GameObject RuneRoot;

    public GameObject BgRoot;

    /// <summary>
    /// Opens DlgWingHelp.
    /// </summary>
    public DlgButton HelpBtn;

    /// <summary>
    /// SetLimitActiveShow decides when this is visible, and UpdateTimeLimitBtn disables it once the
    /// wing has a limit-time stamp.
    /// </summary>
    public DlgButton LimitTimeActiveBtn;

    /// <summary>
    /// Holds the limit-time title and countdown; hidden on the break panel and when the countdown
    /// runs out.
    /// </summary>
    public GameObject LimitTimeObj;

    /// <summary>
    /// Title shown before activation, formatted with the config's time_limit.
    /// </summary>
    public UILabel LimitActiveTitleLabel;

    /// <summary>
    /// Countdown text, rewritten every Tick from mCounter until the counter fills.
    /// </summary>
    public UILabel LimitActiveContentLabel;

    #region 变量
    /// <summary>
    /// 缓存的英雄主机实体
    /// </summary>
    UEHostWing mWing = null;

    /// <summary>
    /// 当前选择的英雄id
    /// </summary>
    public int mCurSelWingID;

    /// <summary>
    /// 当前所处状态
    /// </summary>
    public int mNowPage;

    /// <summary>
    /// 翅膀配置表
    /// </summary>
    List<UIDataWing> mWingXml;

    /// <summary>
    /// 当前选中格子
    /// </summary>
    int mCurSelectCell;

    /// <summary>
    /// 缓存的特效节点
    /// </summary>
    GameObject mUpragdeEffectNode;

    /// <summary>
    /// 培养特效资源
    /// </summary>
    const string UPGRADEEFFECT = "Effect&UI&Prefabs&UI_ZuoQiShengJi";

    /// <summary>
    /// 翅膀强化特效播放偏移
    /// </summary>
    public Vector3 EffectBreakPos = new Vector3(0, 300, -150);


    /// <summary>
    /// 翅膀培养特效播放偏移
    /// </summary>
    public Vector3 EffectUpgradePos = new Vector3(0, 300, 0);

    /// <summary>
    /// 翅膀突破机关特效
    /// </summary>
    public string BREAKLOOPEFFECT = string.Empty;

    /// <summary>
    /// 翅膀突破动画播放节点
    /// </summary>
    GameObject mBreakEffectNodeBegin;

    /// <summary>
    /// Target under BlessBar placed at the old bless position; the flying effect travels to it
    /// along a Bezier path.
    /// </summary>
    GameObject mBreakEffectNodeEnd;

    /// <summary>
    /// Effect asset played on mBreakEffectNodeBegin, the node that flies toward the bless bar.
    /// </summary>
    string JINGYANEFFECT = "Effect&UI&Prefabs&UI_JingYanHuoDe";

    Vector3 mDeltaEffectPos = Vector3.zero;

    /// <summary>
    /// Added on the upgrade progress-bar node only when the bar value is above 0.
    /// </summary>
    string PROGRESSEFFECT_VALUE = "Effect&UI&Prefabs&UI_JinDuTiao_Kuang_Tou";

    /// <summary>
    /// Burst effect added on the current material slot by FireCellTween.
    /// </summary>
    string RANDEFFECT = "Effect&UI&Prefabs&UI_DianJin_Jin_BaoGuang";

    /// <summary>
    /// Added on the progress-bar node on every FireUpgradeEffect call.
    /// </summary>
    string PROGRESSEFFECT_NODE = "Effect&UI&Prefabs&UI_JinDuTiao_Kuang";

    /// <summary>
    /// Real time when EffectFly started the flight; Tick measures the 0.25 s flight and the
    /// following 0.2 s bar growth from it.
    /// </summary>
    float mFlyBegin = 0;

    /// <summary>
    /// True only between 0.25 s and 0.45 s after mFlyBegin, while Tick grows BlessBar by
    /// mBlessDelta.
    /// </summary>
    bool mProgressInrc = false;

    /// <summary>
    /// Bar growth rate in bar fraction per second, sized so the gap from old to new bless closes in
    /// 0.2 s.
    /// </summary>
    float mBlessDelta = 0;

    /// <summary>
    /// Added on EffectNodeBar when the flight starts; the node stays hidden until the growth
    /// window.
    /// </summary>
    string BLESSEFFECT = "Effect&UI&Prefabs&UI_JingDuTiao";

    /// <summary>
    /// Set together with mProgressInrc; while set, Tick moves the flying node toward
    /// mBreakEffectNodeEndSecond and shows EffectNodeBar.
    /// </summary>
    bool mFireSecond = false;

    /// <summary>
    /// Minimum gap in seconds between auto-upgrade attempts, measured against mLastAutoUpgrade on
    /// the BelraVex real-time clock.
    /// </summary>
    public float WINGAUTOUPGRADETIME = 0.2f;

    /// <summary>
    /// Target under BlessBar placed at the new bless position; the second leg of the flight heads
    /// for it.
    /// </summary>
    GameObject mBreakEffectNodeEndSecond;

    /// <summary>
    /// 翅膀突破攻击循环机关节点
    /// </summary>
    GameObject mBreakLoopEffectNode;

    /// <summary>
    /// Set by StopLoopEffect; Tick waits 2 s after mFireBreakTime, refreshes the upgrade panel,
    /// model, list and gold, then clears it.
    /// </summary>
    bool mFireBreak = false;

    /// <summary>
    /// Real time at which StopLoopEffect started that 2 s wait.
    /// </summary>
    float mFireBreakTime = 0.0f;

    /// <summary>
    /// Limit-time countdown built by UpdateTimeStamp with a period in milliseconds; Tick advances
    /// it and drops it once full.
    /// </summary>
    UECounter mCounter;

    /// <summary>
    /// Material slot in use, copied from info.item_index by UpdateUpgradeItemInfo and read by
    /// FireCellTween.
    /// </summary>
    int mCurItemIndex = 0;

    /// <summary>
    /// Time of the last upgrade request on the BelraVex clock; set back to 0 when auto upgrade
    /// stops, so a fresh start is not delayed.
    /// </summary>
    float mLastAutoUpgrade = 0;

    /// <summary>
    /// Wings listed on the left, filtered by cachedDisPlayType; scroll indices map straight to
    /// positions in this list.
    /// </summary>
    public List<WingCell> cellData = new List<WingCell>();

    int mScrollToIndex;

    /// <summary>
    /// Bless as a bar fraction from the last BreakSet, e.g. bless 40 gives 0.4; EffectFly starts
    /// from it and Tick snaps the bar to it after the animation.
    /// </summary>
    float mLastBless = 0;

    /// <summary>
    /// Set when an upgrade request is sent, cleared by UpgradeBack or ResetAutoSign; while set,
    /// UpgradeChecked sends nothing, and after mBuyItemTimeOut seconds it gives up and unchecks
    /// auto upgrade.
    /// </summary>
    bool mWaitForUpgrade = false;
    float mUpgradeTime = 0f;

    /// <summary>
    /// Set after an auto-buy request; while set, Tick keeps calling UpgradeChecked even with auto
    /// upgrade unchecked, until the items arrive or the timeout passes.
    /// </summary>
    bool mWaitForBuyItem = false;
    float mBuyItemTime = 0f;
    /// <summary>
    /// Timeout in seconds, shared by the buy wait and the upgrade wait.
    /// </summary>
    float mBuyItemTimeOut = 3.0f;
    /// <summary>
    /// Filter of the last InitDisplayData call, reused when GetCurSelectIndex rebuilds cellData.
    /// </summary>
    WING_UI_TYPE cachedDisPlayType = WING_UI_TYPE.All; 
    #endregion

    #region 生命周期
    public DlgWing()
    {
        FireEffect = false;
        mLastBless = 0f;
    }

    /// <summary>
    /// Set when EffectFly starts the bless animation; BreakSet then leaves BlessBar to Tick, and
    /// OnSelectCell clears it.
    /// </summary>
    public bool FireEffect { get; set; }

    /// <summary>
    /// Caches the host wing and the wing table, wires every button and checkbox, and builds the
    /// effect anchor nodes. Most later methods use mWing without a null check, so they depend on a
    /// host user being present here.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();
        mWing = UEGlobal.GetHostUser() != null ? UEGlobal.GetHostUser().HostWing : null;
        mWingXml = UIDataUtil.GetLstWing();
        if (UnlockBtn != null)
        {
            UnlockBtn.SetOnClickCallback(OnUnlockClick);
        }

        if (BuyBreakStone != null)
        {
            BuyBreakStone.SetOnClickCallback(FastBuyCallBack);
        }

        if (BreakBtn != null)
        {
            BreakBtn.SetOnClickCallback(OnBreakClick);
        }

        if (UpgradeBtn != null)
        {
            UpgradeBtn.SetOnClickCallback(OnUpgradeClick);
        }

        if(BreakItemBtn != null)
        {
            BreakItemBtn.SetOnClickCallback(BreakHover);
        }

        if (AutoUpgradeCheckBox != null)
        {
            AutoUpgradeCheckBox.SetOnCheckCallback(UpgradeChecked);
        }

        if (SubstituteItemCheckBox != null)
        {
            SubstituteItemCheckBox.SetOnCheckCallback(OnSubstituteItemChecked);
        }

        if (LimitTimeActiveBtn != null)
        {
            LimitTimeActiveBtn.SetOnClickCallback(LimitTimeActive);
        }

        if (SwitchShapeBtn != null)
        {
            SwitchShapeBtn.SetOnClickCallback(OnSwitchShapeClick);
        }
        if (ItemGridView != null)
        {
            ItemGridView.Init(null, OnItemCallBack);
        }
        if (HelpBtn != null)
        {
            HelpBtn.SetOnClickCallback(OnHelpBtnClicked);
        }

        if (AutoBuyCheckBox != null)
        {
            AutoBuyCheckBox.SetOnCheckCallback(OnAutoBuyChecked);
        }

        // Runs before any selection, so the auto-buy and substitute controls start hidden and
        // unchecked.
        InitAutoBuyAndSubstituteItem();

        // Indexed directly: BuyItemBtns with fewer than five entries makes OnInit throw here.
        BuyItemBtns[0].SetOnClickCallback(FastBuyCallBackItem1);
        BuyItemBtns[1].SetOnClickCallback(FastBuyCallBackItem2);
        BuyItemBtns[2].SetOnClickCallback(FastBuyCallBackItem3);
        BuyItemBtns[3].SetOnClickCallback(FastBuyCallBackItem4);
        BuyItemBtns[4].SetOnClickCallback(FastBuyCallBackItem5);
        
        UIManager uiMan = UEGlobal.GetUIMan();
        // Anchors are built only when the UI manager and EffectNode exist; BlessBar and
        // UpgradeEffectNode are also dereferenced inside this block.
        if (uiMan != null && EffectNode != null && JINGYANEFFECT != null)
        {
            // Flying effect node under EffectNode; RefreshData destroys EffectNode's children and
            // rebuilds this node with the same settings.
            mBreakEffectNodeBegin = UEMonoTools.NewGameObject();
            mBreakEffectNodeBegin.transform.parent = EffectNode.transform;
            mBreakEffectNodeBegin.transform.localPosition = Vector3.zero;
            mBreakEffectNodeBegin.transform.localScale = new Vector3(1, 1, 1);
            mBreakEffectNodeBegin.layer = 16;

            // This node and the next sit under BlessBar; EffectFly moves them to the old and new
            // bless positions.
            mBreakEffectNodeEnd = UEMonoTools.NewGameObject();
            mBreakEffectNodeEnd.transform.parent = BlessBar.transform;
            mBreakEffectNodeEnd.transform.localPosition = Vector3.zero;
            mBreakEffectNodeEnd.transform.localScale = new Vector3(1, 1, 1);
            mBreakEffectNodeEnd.layer = 16;

            mBreakEffectNodeEndSecond = UEMonoTools.NewGameObject();
            mBreakEffectNodeEndSecond.transform.parent = BlessBar.transform;
            mBreakEffectNodeEndSecond.transform.localPosition = Vector3.zero;
            mBreakEffectNodeEndSecond.transform.localScale = new Vector3(1, 1, 1);
            mBreakEffectNodeEndSecond.layer = 16;

            uiMan.AddEffect(JINGYANEFFECT,
                        mBreakEffectNodeBegin.transform, null, null, -1);

            // Loop effect node under UpgradeEffectNode, shown while the break panel is active.
            mBreakLoopEffectNode = UEMonoTools.NewGameObject();
            mBreakLoopEffectNode.transform.parent = UpgradeEffectNode.transform;
            mBreakLoopEffectNode.transform.localPosition = Vector3.zero;
            mBreakLoopEffectNode.transform.localScale = new Vector3(1, 1, 1);
            mBreakLoopEffectNode.layer = 16;

            uiMan.AddEffect(BREAKLOOPEFFECT,
                 mBreakLoopEffectNode.transform, null, null, -1);

            // Both start hidden; EffectFly shows the flying node, and UITweenPlay and RefreshData
            // show the loop node.
            mBreakEffectNodeBegin.SetActive(false);
            mBreakLoopEffectNode.SetActive(false);
        }
    }

    /// <summary>
    /// 显示翅膀类型
    /// </summary>
    /// <param name="type"></param>
    public void InitWingDisPlayType(WING_UI_TYPE type = WING_UI_TYPE.All)
    {
        // Builds cellData for the filter, then opens the list and the right panel on the wing that
        // GetFirstCanDo picks.
        InitDisplayData(type);
        if (cellData == null)
        {
            return;
        }
        int count = cellData.Count;      

        // GetFirstCanDo returns a position inside cellData or 0, so with an empty list the index
        // is 0 and the final else branch calls UIInit(0).
        int index = GetFirstCanDo();
        if (ScrollView != null)
        {
            ScrollView.Init(count, OnCreateScrollCell, OnSelectCell);
            if (index>=count && count>0)
			{
            	ScrollView.UpdateView(-1);
			}
            else if (index >= 0)
            {
                ScrollView.UpdateView(index);
            }
            else
            {
                ScrollView.UpdateView(-1);
            }
        }
        if (index>=count && count>0)
        {
            int indexLast = index - 1;
            if (cellData != null && indexLast >= 0 && indexLast < cellData.Count && cellData.Count > 0)
            {
                UIInit(cellData[indexLast].wingID);
                ScrollView.ScrollToCell(indexLast, false);
            }
        }
        else if (cellData != null && index >= 0 && index < cellData.Count && cellData.Count > 0)
        {
            // The panel and the scroll use the same index, so the highlighted cell matches the
            // panel shown.
            UIInit(cellData[index].wingID);
            ScrollView.ScrollToCell(index, false);
        }
        else
        {
            UIInit(0);
            ScrollView.ScrollToCell(index,false);
        }
    }


   /// <summary>
   /// With All the host's list is used as it is; with a filter each wing is matched to its table
   /// row by tid, the row is stored in uiData, and the wing is kept when the row's disPlayType
   /// equals the filter. A missing table or host list leaves cellData and cachedDisPlayType
   /// unchanged.
   /// </summary>
   void InitDisplayData(WING_UI_TYPE type = WING_UI_TYPE.All)
    {
        List<WingCell> wings = mWing.GetWingCellData();
        if (mWingXml == null || wings == null)
        {
            return;
        }
        cachedDisPlayType = type;

        cellData.Clear();
        if (type == WING_UI_TYPE.All)
        {
            cellData = wings;
        }
        else
        {
            for (int i = 0, imax = wings.Count; i < imax; i++)
            {
                for (int j = 0, jmax = mWingXml.Count; j < jmax; j++)
                {
                    if (mWingXml[j] != null && wings != null && wings[i].wingID == mWingXml[j].tid)
                    {
                        wings[i].uiData = mWingXml[j];
                        if (mWingXml[j].disPlayType == (int)type)
                        {
                            cellData.Add(wings[i]);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 创建左侧滑动预制
    /// </summary>
    /// <param name="item"></param>
    /// <param name="index"></param>
    public void OnCreateScrollCell(DlgGridCell item, int index)
    {
        // Fills in the name of the cell being built, then recomputes isActive and isTimeActive for
        // every wing before the cell is initialised. isActive is true only for the host's current
        // WingID, and only when that wing can be called or has a limit-time stamp; isTimeActive is
        // only set here, never cleared.
        DlgWingCell dlgCell = item.GetComponent<DlgWingCell>();

        if (cellData == null ||
            cellData.Count <= 0 ||
            cellData.Count <= index ||
            index < 0 ||
            cellData[index] == null)
        {
            return;
        }

        if (dlgCell != null)
        {
            //名字
            for (int i = 0; i < mWingXml.Count; i++)
            {
                // Names come from the wing table by tid; a wing with no row keeps its previous
                // name.
                if (cellData[index].wingID == mWingXml[i].tid)
                {
                    cellData[index].name = mWingXml[i].name;
                    break;
                }
            }
            for (int i = 0; i < cellData.Count; i++)
            {
                uint tempTime = mWing.GetActiveTimeStamp((uint)cellData[i].wingID);
                if (cellData[i].wingID == UEGlobal.GetHostPlayer().WingID)
                {
                    if (mWing.CanCurWingBeCalled((int)cellData[i].wingID) || tempTime > 0)
                    {
                        cellData[i].isActive = true;
                    }
                    else
                    {
                        cellData[i].isActive = false;
                    }
                }
                else
                {
                    cellData[i].isActive = false;
                }

                if (tempTime > 0)
                {
                    cellData[i].isTimeActive = true;
                }
            }
            dlgCell.Init(index, cellData[index]);
        }
    }

    /// <summary>
    /// 当前翅膀选中回调
    /// </summary>
    /// <param name="cell"></param>
    /// <param name="index"></param>
    public void OnSelectCell(DlgGridCell cell, int index)
    {
        // Same index guard as OnCreateScrollCell.
        if (cellData == null ||
            cellData.Count <= 0 ||
            cellData.Count <= index ||
            index < 0 ||
            cellData[index] == null)
        {
            return;
        }

        // Kept so the model reloads only on a real change and so UITweenPlay knows which wing's
        // panel is being left.
        int beforeId = mCurSelWingID;

        FireEffect = false;

        mCurSelWingID = cellData[index].wingID;

        // Auto upgrade is turned off on every selection, so it never keeps running against a
        // different wing.
        if (AutoUpgradeCheckBox != null && AutoUpgradeCheckBox.IsChecked())
        {
            AutoUpgradeCheckBox.SetChecked(false);
        }
        // Runs before RefreshData and resets the substitute box to unchecked, so
        // UpdateUpgradeItemInfo inside UpgradeSet fills the slots with regular materials.
        RefreshAutoBuyAndSubstituteItemState();
        RefreshData(cellData[index]);
        if (beforeId != mCurSelWingID)
        {
            UpdateViewPort();
        }

        UITweenPlay(mCurSelWingID, beforeId);

        // The switch button is visible only on the finished panel; a wing other than the host's
        // current one is offered for switching, while the current one is disabled and the active
        // flags are recomputed.
        if (SwitchShapeBtn.gameObject.activeSelf && cellData[index].wingID != UEGlobal.GetHostPlayer().WingID)
        {
            SwitchShapeBtn.SetEnable(true);
            SwitchLabel.text = UEGlobal.GetString("WING_SWITCH_NOTACTIVE");
        }
        else if (SwitchShapeBtn.gameObject.activeSelf && cellData[index].wingID == UEGlobal.GetHostPlayer().WingID)
        {
            SwitchShapeBtn.SetEnable(false);
            SwitchLabel.text = UEGlobal.GetString("WING_SWITCH_ACTIVE");

            for (int i = 0; i < cellData.Count; i++)
            {
                uint tempTime = mWing.GetActiveTimeStamp((uint)cellData[i].wingID);
                if (cellData[i].wingID == UEGlobal.GetHostPlayer().WingID)
                {
                    if (mWing.CanCurWingBeCalled((int)cellData[i].wingID) || tempTime > 0)
                    {
                        cellData[i].isActive = true;
                        cellData[i].isTimeActive = true;
                    }
                    else
                    {
                        cellData[i].isActive = false;
                    }
                }
                else
                {
                    cellData[i].isActive = false;
                }

                if (tempTime > 0)
                {
                    cellData[i].isTimeActive = true;
                }
            }
        }
        // ResetAutoSign drops pending upgrade or buy waits left from the previous wing, then the
        // limit-time controls and countdown are rebuilt for the new one.
        mCurSelectCell = index;
        ResetAutoSign();
        SetLimitActiveShow(mCurSelWingID);
        UpdateTimeStamp((uint)mCurSelWingID);
    }

    /// <summary>
    /// Picks the panel from the wing's unlock record; a wing with no record, or an empty unlock
    /// list, gets the locked panel. Nothing happens when mWing.mInfo is null. Unlike RefreshData,
    /// this also refreshes the limit-time button.
    /// </summary>
    public void UIInit(int id)
    {
        if (mWing.mInfo != null)
        {
            if (mWing.mInfo.lstUnlock.Count > 0 && mWing.GetUnlockInfo(id) != null)
            {
                UEHostWing.WingInfo.UnLock temp = mWing.GetUnlockInfo(id);
                if (temp.state == WING_STATE.WING_STATE_BREAK)
                {
                    BreakSet(temp);
                }
                else if (temp.state == WING_STATE.WING_STATE_UPGRADE)
                {
                    UpgradeSet(temp);
                }
                else if (temp.state == WING_STATE.WING_STATE_OK)
                {
                    OKSet(temp);
                }

                SetLimitActiveShow(temp.id);
                UpdateTimeLimitBtn((uint)temp.id);
            }
            else
            {
                LockedSet(id);
                SetLimitActiveShow(id);
                UpdateTimeLimitBtn((uint)id);
            }
        }
    }

    /// <summary>
    /// 锁定状态的 数据填充和按钮
    /// </summary>
    public void LockedSet(int id)
    {
        // Only the locked panel root stays visible, and the switch button is hidden.
        LockedRoot.SetActive(true);
        ReinforceRoot.SetActive(false);
        BreakRoot.SetActive(false);
        OkRoot.SetActive(false);
        if (SwitchShapeBtn != null)
        {
            SwitchShapeBtn.gameObject.SetActive(false);
        }
        // A missing wing or upgrade config ends the call early, leaving the attribute rows and
        // labels of the previous wing on screen.
        WING_CONFIG cfg = UEDataUtil.GetWingConfig((uint)id);

        if (cfg == null)
        {
            return;
        }

        WING_UPGRADE_CONFIG upgradeCfg = UEDataUtil.GetWingUpgradeConfig(cfg.upgrade_tid);

        if (upgradeCfg == null)
        {
            return;
        }

        /*属性填充*/
        int index = 0;
        // Open attributes fill rows in order, skipping closed ones, until the rows run out. The
        // locked panel shows attr_base plus attr_max_num; slots from index 8 on are divided by 20
        // and printed as a percentage, so a sum of 30 prints as 1.5%.
        for (int i = 0; i < upgradeCfg.attr_item.Length; i++)
        {
            if (upgradeCfg.attr_item[i].is_open_attr > 0 &&
                index < AttrRootLocked.Count)
            {
                AttrRootLocked[index].SetActive(true);
                AttrNameLocked[index].text = UEGlobal.GetString(string.Format("WING_ATTR{0}", i + 1));
                if (i < 8)
                {
                    AttrValueLocked[index].text = (upgradeCfg.attr_item[i].attr_base + upgradeCfg.attr_item[i].attr_max_num).ToString();
                }
                else
                {
                    float temp = (upgradeCfg.attr_item[i].attr_base + upgradeCfg.attr_item[i].attr_max_num) / 20.0f;
                    AttrValueLocked[index].text = string.Format("{0}%", temp.ToString("0.##"));
                }
                index++;
            }
        }

        // Rows after the last open attribute are hidden.
        if (index < AttrRootLocked.Count)
        {
            for (int i = index; i < AttrRootLocked.Count; i++)
            {
                AttrRootLocked[i].SetActive(false);
            }
        }

        UEHostTask task = UEGlobal.GetHostTaskMan();
        UEHostPlayer player = UEGlobal.GetHostPlayer();

        // When the front wing in the chain is not finished, line one says so and line two shows
        // the first unmet level or task requirement; in this branch the unlock button stays hidden
        // even if level and task pass.
        if (cfg.unlock_front_id > 0 && !mWing.IsFrontOK(cfg.unlock_front_id))
        {
            UnlockCondition1.gameObject.SetActive(true);
            UnlockBtn.gameObject.SetActive(false);
            UnlockCondition1.text = UEGlobal.GetString("WING_UNLOCK_FRONT_OK");

            // E.g. unlock_level 30 with a level 25 player shows the level text.
            if (player != null && player.Level < cfg.unlock_level)
            {
                UnlockCondition2.gameObject.SetActive(true);
                UnlockBtn.gameObject.SetActive(false);
                UnlockCondition2.text = string.Format(UEGlobal.GetString("WING_UNLOCK_LEVEL"), cfg.unlock_level);
            }
            else if (cfg.unlock_task_id > 0 && task!=null &&task.GetTaskCompleteCount(cfg.unlock_task_id) < cfg.unlock_task_cnt)
            {
                UnlockCondition2.gameObject.SetActive(true);
                UnlockBtn.gameObject.SetActive(false);
                UETaskDef.UETask temp = UEGlobal.GetTaskMan().GetTaskTempByID(cfg.unlock_task_id);
                if (temp != null)
                {
                    UnlockCondition2.text = string.Format(UEGlobal.GetString("WING_UNLOCK_TASK"), UEGlobal.GetTaskMan().GetTaskNameStringByID(temp.taskName, cfg.unlock_task_id));
                }
            }
            else
            {
                UnlockCondition2.gameObject.SetActive(false);
            }
        }
        else
        {
            // Front condition met: line two is unused and line one checks level, then task; only
            // when both pass does the unlock button appear.
            UnlockCondition2.gameObject.SetActive(false);

            if (player != null && player.Level < cfg.unlock_level)
            {
                UnlockCondition1.gameObject.SetActive(true);
                UnlockBtn.gameObject.SetActive(false);
                UnlockCondition1.text = string.Format(UEGlobal.GetString("WING_UNLOCK_LEVEL"), cfg.unlock_level);
            }
            else if (cfg.unlock_task_id > 0 && task != null && task.GetTaskCompleteCount(cfg.unlock_task_id) < cfg.unlock_task_cnt)
            {
                UnlockCondition1.gameObject.SetActive(true);
                UnlockBtn.gameObject.SetActive(false);
                UETaskDef.UETask temp = UEGlobal.GetTaskMan().GetTaskTempByID(cfg.unlock_task_id);
                if (temp != null)
                {
                    UnlockCondition1.text = string.Format(UEGlobal.GetString("WING_UNLOCK_TASK"), UEGlobal.GetTaskMan().GetTaskNameStringByID(temp.taskName, cfg.unlock_task_id));
                }
            }
            else
            {
                UnlockCondition1.gameObject.SetActive(false);
                UnlockBtn.gameObject.SetActive(true);
            }
        }

        // Stage label comes from the table row with the same tid; with no match the label keeps
        // its old text.
        List<UIDataWing> temp1 = UIDataUtil.GetLstWing();
        for (int i = 0; i < temp1.Count; i++)
        {
            if (temp1[i].tid == id)
            {
                UnlockStageLabel.text = UEHostWing.GetWingStageString(temp1[i].level);
                UnlockStageLabel.gameObject.SetActive(true);
                break;
            }
        }

        // mNowPage 1 marks the locked panel; the other Set methods use 2 for upgrade, 3 for break
        // and 4 for finished, and SetLimitActiveShow, RefreshData and FastBuyCallBack test these
        // values.
        mNowPage = 1;
        mCurSelWingID = id;
    }
    
    /// <summary>
    ///  强化状态的 数据填充和按钮
    /// </summary>
    /// <param name="info"></param>
    public void UpgradeSet(UEHostWing.WingInfo.UnLock info)
    {
        LockedRoot.SetActive(false);
        ReinforceRoot.SetActive(true);
        BreakRoot.SetActive(false);
        OkRoot.SetActive(false);
        if (SwitchShapeBtn != null)
        {
            SwitchShapeBtn.gameObject.SetActive(false);
        }
        // Without an upgrade config the panel roots are switched but nothing else is filled.
        WING_UPGRADE_CONFIG cfg = mWing.GetUpgradeConfigByID(info.id);

        if (cfg == null)
        {
            return;
        }
        if (GoldLabelUpgrade != null)
        {
            // Gold cost of one upgrade.
            GoldLabelUpgrade.text = cfg.up_need_money.ToString();
        }

        /*属性填充*/
        int index = 0;
        // Rows show the base value and the trained bonus apart, and the bar shows trained progress
        // against the cap, e.g. attrValue 40 with attr_max_num 100 gives 0.4. Slots from index 8
        // divide both numbers by 20 and print percentages.
        for (int i = 0; i < cfg.attr_item.Length; i++)
        {
            if (cfg.attr_item[i].is_open_attr > 0 &&
                index < AttrRootUpgrade.Count)
            {
                AttrRootUpgrade[index].gameObject.SetActive(true);
                AttrNameUpgrade[index].text = UEGlobal.GetString(string.Format("WING_ATTR{0}", i + 1));
                if (i < 8)
                {
                    AttrBaseUpgrade[index].text = cfg.attr_item[i].attr_base.ToString();
                    AttrValueUpgrade[index].text = string.Format("+{0}", info.attrValue[i]);
                }
                else
                {
                    float temp = cfg.attr_item[i].attr_base / 20.0f;
                    float attrPercent = info.attrValue[i] / 20.0f;
                    AttrBaseUpgrade[index].text = string.Format("{0}%", temp.ToString("0.##"));
                    AttrValueUpgrade[index].text = string.Format("+{0}%", attrPercent.ToString("0.##"));
                }
                AttrProgressBarUpgrade[index].value = (float)info.attrValue[i] / cfg.attr_item[i].attr_max_num;
                index++;
            }
        }

        if (index < AttrRootUpgrade.Count)
        {
            for (int i = index; i < AttrRootUpgrade.Count; i++)
            {
                if (AttrRootUpgrade[i] != null)
                {
                    AttrRootUpgrade[i].gameObject.SetActive(false);
                }
            }
        }

        // Upgrade button is disabled when mWing.IsAttrFull reports the wing full, enabled
        // otherwise.
        if (mWing.IsAttrFull(mCurSelWingID))
        {
            if(UpgradeBtn != null)
            {
                UpgradeBtn.SetEnable(false);
            }
        }
        else
        {
            if (UpgradeBtn != null)
            {
                UpgradeBtn.SetEnable(true);
            }
        }

        mNowPage = 2;
        mCurSelWingID = info.id;

        // Called after mCurSelWingID is set, so the material slots use this wing's config.
        UpdateUpgradeItemInfo();

        /*阶段名设置*/
        List<UIDataWing> temp1 = UIDataUtil.GetLstWing();
        for (int i = 0; i < temp1.Count; i++)
        {
            if (temp1[i].tid == info.id)
            {
                UpgradeStageLabel.text = UEHostWing.GetWingStageString(temp1[i].level);
                UpgradeStageLabel.gameObject.SetActive(true);
                break;
            }
        }
        //set time active
        for (int i = 0; i < cellData.Count; i++)
        {
            uint tempTime = mWing.GetActiveTimeStamp((uint)cellData[i].wingID);
            if (cellData[i].wingID == UEGlobal.GetHostPlayer().WingID)
            {
                if (mWing.CanCurWingBeCalled((int)cellData[i].wingID) || tempTime > 0)
                {
                    cellData[i].isActive = true;
                }
                else
                {
                    cellData[i].isActive = false;
                }
            }
            else
            {
                cellData[i].isActive = false;
            }

            if (tempTime > 0)
            {
                cellData[i].isTimeActive = true;
            }
        }
        SetLimitActiveShow(mCurSelWingID);
    }

    /// <summary>
    /// 完成状态下的 图标等信息显示和控制
    /// </summary>
    /// <param name="info"></param>
    public void OKSet(UEHostWing.WingInfo.UnLock info, bool bFirstWing = false)
    {
        // Finished panel; this is the only panel that shows the switch button.
        LockedRoot.SetActive(false);
        ReinforceRoot.SetActive(false);
        BreakRoot.SetActive(false);
        OkRoot.SetActive(true);
        if (SwitchShapeBtn != null)
        {
            SwitchShapeBtn.gameObject.SetActive(true);
        }
        WING_UPGRADE_CONFIG cfg = mWing.GetUpgradeConfigByID(info.id);

        if (cfg == null)
        {
            return;
        }

        /*属性填充*/
        int index = 0;
        // Finished rows show attr_max_num plus attr_base, with the same divide-by-20 percentage
        // format for slots from index 8.
        for (int i = 0; i < cfg.attr_item.Length; i++)
        {
            if (cfg.attr_item[i].is_open_attr > 0 &&
                index < AttrRootUpgrade.Count)
            {
                AttrRootOK[index].gameObject.SetActive(true);
                AttrNameOK[index].text = UEGlobal.GetString(string.Format("WING_ATTR{0}", i + 1));
                if (i < 8)
                {
                    AttrValueOK[index].text = string.Format("{0}", cfg.attr_item[i].attr_max_num + cfg.attr_item[i].attr_base);
                }
                else
                {
                    float temp = (cfg.attr_item[i].attr_max_num + cfg.attr_item[i].attr_base) / 20.0f;
                    AttrValueOK[index].text = string.Format("{0}%", temp.ToString("0.##"));
                }
                index++;
            }
        }
        if (index < AttrRootUpgrade.Count)
        {
            for (int i = index; i < AttrRootUpgrade.Count; i++)
            {
                if (AttrRootOK[i] != null)
                {
                    AttrRootOK[i].gameObject.SetActive(false);
                }
            }
        }
        

        // When this is the host's current wing, or bFirstWing is passed, the switch button is
        // disabled and only the host wing is flagged active; the loop after this block then
        // recomputes isActive with the callable and stamp checks.
        if (UEGlobal.GetHostPlayer().WingID > 0 && SwitchShapeBtn != null)
        {
            if (info.id == UEGlobal.GetHostPlayer().WingID || bFirstWing)
            {
                SwitchShapeBtn.SetEnable(false);
                SwitchLabel.text = UEGlobal.GetString("WING_SWITCH_ACTIVE");

                for (int i = 0; i < cellData.Count; i++)
                {
                    if (cellData[i].wingID == UEGlobal.GetHostPlayer().WingID)
                    {
                        cellData[i].isActive = true;
                    }
                    else
                    {
                        cellData[i].isActive = false;
                    }
                }
            }
        }

        for (int i = 0; i < cellData.Count; i++)
        {
            uint tempTime = mWing.GetActiveTimeStamp((uint)cellData[i].wingID);
            if (cellData[i].wingID == UEGlobal.GetHostPlayer().WingID)
            {
                if (mWing.CanCurWingBeCalled((int)cellData[i].wingID) || tempTime > 0)
                {
                    cellData[i].isActive = true;
                }
                else
                {
                    cellData[i].isActive = false;
                }
            }
            else
            {
                cellData[i].isActive = false;
            }

            if (tempTime > 0)
            {
                cellData[i].isTimeActive = true;
            }
        }

        /*阶段名设置*/
        List<UIDataWing> temp1 = UIDataUtil.GetLstWing();
        for (int i = 0; i < temp1.Count; i++)
        {
            if (temp1[i].tid == info.id)
            {
                if (OKStageLabel != null)
                {
                    OKStageLabel.text = UEHostWing.GetWingStageString(temp1[i].level);
                    OKStageLabel.gameObject.SetActive(true);
                }
                break;
            }
        }
        SetLimitActiveShow(mCurSelWingID);
        // mNowPage 4 marks the finished panel.
        mNowPage = 4;
    }

    /// <summary>
    /// 突破状态的 数据填充和按钮
    /// </summary>
    /// <param name="info"></param>
    public void BreakSet(UEHostWing.WingInfo.UnLock info)
    {
        // Break panel: shows bless, the breakthrough item with its count, and the gold cost, and
        // hides the limit-time controls.
        LockedRoot.SetActive(false);
        ReinforceRoot.SetActive(false);
        BreakRoot.SetActive(true);
        OkRoot.SetActive(false);
        if (SwitchShapeBtn != null)
        {
            SwitchShapeBtn.gameObject.SetActive(false);
        }
        if(BreakItemIcon!= null)
        {
            BreakItemIcon.gameObject.SetActive(true);
        }
        WING_UPGRADE_CONFIG cfg = mWing.GetUpgradeConfigByID(info.id);

        if (cfg == null)
        {
            return;
        }

        if (Bless != null)
        {
            // Bless is on a 0 to 100 scale and the bar gets bless / 100, e.g. 35 gives 0.35.
            Bless.text = string.Format(UEGlobal.GetString("WING_BLESS"), info.bless);
        }

        // While FireEffect is set the bar is left to Tick, but mLastBless is still updated, so the
        // snap after the animation lands on this value.
        if (BlessBar != null && !FireEffect)
        {
            BlessBar.value = (float)info.bless / 100.0f;
        }
        mLastBless = info.bless / 100.0f;

        if (SwitchShapeBtn != null)
        {
            SwitchShapeBtn.gameObject.SetActive(false);
        }

        int nowNum = 0;
       
        // Count comes from the host pack, or 0 when there is no pack.
        nowNum = UEGlobal.GetHostPackSet() != null ? UEGlobal.GetHostPackSet().GetItemNum(cfg.active_need_item_id, true) : 0;

        int needNum = cfg.active_need_item_num;
        DATA_TYPE TempType;
        // The icon changes only when the item resolves to MINION_MATERIAL_ESSENCE data; otherwise
        // the previous icon stays.
        MINION_MATERIAL_ESSENCE temp = UEGlobal.GetDataMan().GetData((uint)cfg.active_need_item_id, ID_SPACE.ID_SPACE_ESSENCE, out TempType) as MINION_MATERIAL_ESSENCE;
        if (temp != null)
        {
            UEUITools.SetSpriteName(BreakItemIcon, 
                UIUtility.GetIconName(temp.item_prop.icon_path),
                UEUITools.SpriteSetType.None);
        }

        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("{0}/{1}", nowNum, needNum);
        if (BreakStone != null)
        {
            BreakStone.text = sb.ToString();
        }
        // Buy button appears only when short and the item has a price above 0: 3/5 with a price
        // shows it, 5/5 hides it.
        if (nowNum < needNum &&
            UEGlobal.GetItemPrice((int)cfg.active_need_item_id) > 0)
        {
            BuyBreakStone.gameObject.SetActive(true);
        }
        else
        {
            BuyBreakStone.gameObject.SetActive(false);
        }

        uint needGold = cfg.active_need_money;
        sb = new StringBuilder();
        sb.AppendFormat("{0}", needGold);
        if (BreakGoldLabel != null)
        {
            BreakGoldLabel.text = sb.ToString();
        }

        if (LimitTimeObj != null)
        {
            LimitTimeObj.SetActive(false);
        }

        if (LimitTimeActiveBtn != null)
        {
            LimitTimeActiveBtn.gameObject.SetActive(false);
        }
        mNowPage = 3;
        mCurSelWingID = info.id;
    }

    #endregion

    #region 按钮回调函数

    /// <summary>
    /// 翅膀解锁按钮回调
    /// </summary>
    public void OnUnlockClick()
    {
        // Sends the unlock request for the selected wing; this method does not update the view
        // itself.
        UEC2SCmd.CmdWingUnlock((uint)mCurSelWingID);
    }

    /// <summary>
    /// 翅膀强化按钮回调
    /// </summary>
    public void OnUpgradeClick()
    {
        // While auto upgrade is on or an auto buy is pending, Tick drives UpgradeChecked, so a
        // manual click is ignored.
        if ((AutoUpgradeCheckBox != null && AutoUpgradeCheckBox.IsChecked()) || mWaitForBuyItem)
        {
            return;
        }
        UEHostCoolTime coolTime = UEGlobal.GetCoolTimeMan();
        if (coolTime == null)
        {
            return;
        }
        // A running single-upgrade cooldown, or none registered, blocks the click; Tick also
        // mirrors this cooldown into the button's enabled state.
        UEHostCoolTime.CoolTime temp = coolTime.GetCoolTime(UECD.COOLDOWN_ID.CD_ID_SINGLE_WING_UPGRADE);
        if (temp == null || temp.CurTime > 0)
        {
            return;
        }

        UpgradeChecked(true);
    }


    /// <summary>
    /// 翅膀突破按钮回调
    /// </summary>
    public void OnBreakClick()
    {
        UEHostCoolTime coolTime = UEGlobal.GetCoolTimeMan();
        if (coolTime == null)
        {
            return;
        }
        // Same cooldown gate as upgrading, using the break cooldown id.
        UEHostCoolTime.CoolTime temp = coolTime.GetCoolTime(UECD.COOLDOWN_ID.CD_ID_SINGLE_WING_BREAK);
        if (temp == null || temp.CurTime > 0)
        {
            return;
        }
        UEC2SCmd.CmdWingBreak((uint)mCurSelWingID);
    }
    #endregion

    /// <summary>
    /// Acts only when id is the selected wing: disables the switch button, flags only the host's
    /// current WingID as active and rebuilds the list.
    /// </summary>
    public void UpdateSwitchBtn(int id)
    {
        if (id == mCurSelWingID)
        {
            SwitchShapeBtn.SetEnable(false);
            for (int i = 0; i < cellData.Count; i++)
            {
                if (cellData[i].wingID == UEGlobal.GetHostPlayer().WingID)
                {
                    cellData[i].isActive = true;
                }
                else
                {
                    cellData[i].isActive = false;
                }
            }
            UpdateLeftScroll();
        }
    }

    /// <summary>
    /// 刷新左侧scrollview
    /// </summary>
    public void UpdateLeftScroll()
    {
        // GetCurSelectIndex rebuilds cellData first, so the scroll is set up again with the fresh
        // count and keeps the selected wing highlighted.
        if (ScrollView != null && cellData != null)
        {
            int tempIndex = GetCurSelectIndex();
            ScrollView.Init(cellData.Count, OnCreateScrollCell, OnSelectCell);
            ScrollView.UpdateView(tempIndex);
            ScrollView.ScrollToCell(tempIndex, false);
        }
    }

    public int GetCurSelectIndex()
    {
        // Rebuilds cellData with the cached filter before searching; returns 0 when the selected
        // wing is not in the list.
        InitDisplayData(cachedDisPlayType);
        if (cellData != null)
        {
            for (int i = 0; i < cellData.Count; i++)
            {
                if (mCurSelWingID == cellData[i].wingID)
                {
                    return i;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Reacts only when id is the selected wing. With a stamp, the button is disabled, the
    /// countdown label shown and the wing flagged time-active; with none, the limit-time controls
    /// are hidden and the flag cleared. Both paths restart the countdown and rebuild the list.
    /// </summary>
    public void UpdateTimeLimitBtn(uint id)
    {
        uint temp = mWing.GetActiveTimeStamp(id);
        if (id == mCurSelWingID && (temp > 0))
        {
            LimitTimeActiveBtn.SetEnable(false);
            LimitActiveTitleLabel.gameObject.SetActive(false);
            LimitActiveContentLabel.gameObject.SetActive(true);
            
            UpdateTimeStamp(id);

            for (int i = 0; i < cellData.Count; i++)
            {
                if (cellData[i].wingID == id)
                {
                    cellData[i].isTimeActive = true;
                    break;
                }
            }
            UpdateLeftScroll();
        }
        else if (id == mCurSelWingID && temp == 0)
        {
            LimitTimeActiveBtn.gameObject.SetActive(false);
            LimitTimeObj.SetActive(false);

            UpdateTimeStamp(id);

            for (int i = 0; i < cellData.Count; i++)
            {
                if (cellData[i].wingID == id)
                {
                    cellData[i].isTimeActive = false;
                    break;
                }
            }
            UpdateLeftScroll();
        }
    }

    #region 翅膀突破道具快捷购买

    /// <summary>
    /// 突破材料道具购买接口
    /// </summary>
    public void FastBuyCallBack()
    {
        // The buy dialog opens first; it gets the breakthrough item only on the break panel
        // (mNowPage 3), and on other panels it opens without data.
        DlgGeneralItemBuy quickBuy = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);

        if (quickBuy != null)
        {
            UEHostWing.WingInfo.UnLock info = mWing.GetUnlockInfo(mCurSelWingID);
            WING_UPGRADE_CONFIG cfg = mWing.GetUpgradeConfigByID(mCurSelWingID);

            if (cfg == null)
            {
                return;
            }
            if (mNowPage == 3)
            {
                quickBuy.InitData((uint)cfg.active_need_item_id, -1);
            }
        }
    }

    #endregion

    #region 其他方法


    /// <summary>
    /// 当前翅膀数据刷新
    /// </summary>
    /// <param name="cell"></param>
    private void RefreshData(WingCell cell)
    {
        // Locked wings go straight to LockedSet; otherwise the unlock record's state picks the
        // panel, and a missing record returns before the effect rebuild.
        if (cell.state == WING_STATE.WING_STATE_LOCKED)
        {
            LockedSet(cell.wingID);
        }
        else
        {
            UEHostWing.WingInfo.UnLock info = mWing.GetUnlockInfo(cell.wingID);

            if (info == null)
            {
                return;
            }
            if (info.state == WING_STATE.WING_STATE_BREAK)
            {
                BreakSet(info);
            }
            else if (info.state == WING_STATE.WING_STATE_UPGRADE)
            {
                UpgradeSet(info);
            }
            else if (info.state == WING_STATE.WING_STATE_OK)
            {
                OKSet(info);
            }
        }

        // Clears EffectNode's children, including the previous flying node, and rebuilds
        // mBreakEffectNodeBegin hidden, so a half-played flight is dropped.
        UEMonoTools.DestroyAllChildren(EffectNode, false);
        UIManager uiMan = UEGlobal.GetUIMan();
        if (uiMan != null && EffectNode != null && JINGYANEFFECT != null)
        {
            mBreakEffectNodeBegin = UEMonoTools.NewGameObject();
            mBreakEffectNodeBegin.transform.parent = EffectNode.transform;
            mBreakEffectNodeBegin.transform.localPosition = Vector3.zero;
            mBreakEffectNodeBegin.transform.localScale = new Vector3(1, 1, 1);
            mBreakEffectNodeBegin.layer = 16;
            uiMan.AddEffect(JINGYANEFFECT,
                        mBreakEffectNodeBegin.transform, null, null, -1);
            mBreakEffectNodeBegin.SetActive(false);

            if (mBreakLoopEffectNode != null)
            {
                // mNowPage was just set by the Set call, so the loop effect shows only on the
                // break panel.
                if (mNowPage == 3)
                {
                    mBreakLoopEffectNode.SetActive(true);
                }
                else
                {
                    mBreakLoopEffectNode.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 刷新模型展示
    /// </summary>
    public void UpdateViewPort()
    {
        // Scale and yOffset are looked up by tid; a wing missing from the table leaves the viewer
        // unchanged.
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

    public void FireBreakEffect()
    {
        UEUITools.PlayTween(this, 3, true);
    }

    /// <summary>
    /// Plays the bless gain: the node starts at EffectNode and reaches the old bless position on
    /// the bar in 0.25 s, then Tick grows the bar toward the new bless for 0.2 s while the node
    /// moves on. A bar position is x = (fraction - 0.5) * width plus the bar's own x; with width
    /// 200, bar x 10 and fraction 0.4 the target x is -10.
    /// </summary>
    public void EffectFly(int bless)
    {
        UIManager uiMan = UEGlobal.GetUIMan();
        if (uiMan == null)
        {
            return;
        }
        uiMan.AddEffect(BLESSEFFECT, EffectNodeBar.transform, null, null, -1);
        EffectNodeBar.SetActive(false);
        FireEffect = true;
        mBreakEffectNodeBegin.SetActive(true);
        mBreakEffectNodeEnd.transform.localPosition = new Vector3((mLastBless - 0.5f) * BlessBar.foregroundWidget.width +
                                                        BlessBar.transform.localPosition.x, BlessBar.transform.localPosition.y, 0);

        Vector3 o = mBreakEffectNodeBegin.transform.position;
        Vector3 d = mBreakEffectNodeEnd.transform.position;

        /*构造两个中间结点*/
        Vector3 v1 = d - o;

        /*起点偏右*/
        Vector3 v2 = new Vector3(v1.x * 0.5f + o.x, o.y, 0);

        /*终点偏上,幅度比较大*/
        Vector3 v3 = new Vector3(d.x, o.y+ v1.y * 0.5f, 0);

        // v2 sits halfway across at the start height and v3 sits over the end at half the vertical
        // gap, which bends the path between the two points.
        UEUITools.MoveOnRandomBezier(mBreakEffectNodeBegin,
             o,  d, v2, v3, 0.25f, 0.0f, iTween.EaseType.linear);
        mFlyBegin = Time.realtimeSinceStartup;
        
        mBreakEffectNodeEndSecond.transform.localPosition = new Vector3((bless / 100.0f - 0.5f) * BlessBar.foregroundWidget.width
                                                                + BlessBar.transform.localPosition.x, BlessBar.transform.localPosition.y, 0);
        // Growth per second: old 0.4 and bless 60 give (0.6 - 0.4) / 0.2 = 1.0, so the 0.2 s
        // window adds about 0.2.
        mBlessDelta = ((bless / 100.0f) - mLastBless) / 0.2f;
    }

    /// <summary>
    /// Entering a break wing resets and plays tween group 9 forward and shows the loop effect;
    /// leaving a break wing for any other state plays group 9 backward and hides it. Moving between
    /// two non-break wings plays nothing.
    /// </summary>
    public void UITweenPlay(int nowID, int preID = 0)
    {
        UEHostWing.WingInfo.UnLock nowInfo = mWing.GetUnlockInfo(nowID);
        UEHostWing.WingInfo.UnLock beforeInfo = mWing.GetUnlockInfo(preID);

        if (nowInfo != null && nowInfo.state == WING_STATE.WING_STATE_BREAK)
        {
            BreakRoot.SetActive(true);
            UEUITools.ResetTween(this, 9, true);
            UEUITools.PlayTween(this, 9, true);

            if (mBreakLoopEffectNode != null)
            {
                mBreakLoopEffectNode.SetActive(true);
            }
        }
        else if (beforeInfo != null && beforeInfo.state == WING_STATE.WING_STATE_BREAK)
        {
            if (nowInfo == null || (nowInfo != null && nowInfo.state != WING_STATE.WING_STATE_BREAK))
            {
                UEUITools.PlayTween(this, 9, false);

                if (mBreakLoopEffectNode != null)
                {
                    mBreakLoopEffectNode.SetActive(false);
                }
            }

        }
    }
    #endregion


    /// <summary>
    /// Disables the button first, so repeated clicks do nothing; if BeAcitveTimeLimit holds, the
    /// limit-time request is sent, otherwise it falls back to switching to the wing.
    /// </summary>
    public void LimitTimeActive()
    {
        LimitTimeActiveBtn.SetEnable(false);
        
        bool be = mWing.BeAcitveTimeLimit(mCurSelWingID);
        if (be)
        {
            UEC2SCmd.CmdWingTimeLimitActive((uint)mCurSelWingID);    
        }
        else
        {
            OnSwitchShapeClick();
        }
        
    }

    /// <summary>
    /// Disables the switch button, then calls RequestWing with 1 and the selected wing id; nothing
    /// is sent without a host user.
    /// </summary>
    public void OnSwitchShapeClick()
    {
        SwitchShapeBtn.SetEnable(false);
        UEHostUser hostUser = UEGlobal.GetHostUser();
        if (hostUser == null)
        {
            return;
        }
        hostUser.HostWing.RequestWing(1, mCurSelWingID);
    }

    /// <summary>
    /// 设置限时激活按钮的显示
    /// </summary>
    /// <param name="wingID"></param>
    public void SetLimitActiveShow(int wingID)
    {
        // A locked wing that shows its unlock button gets no limit-time controls.
        if (LockedRoot.activeSelf && UnlockBtn.gameObject.activeSelf)
        {
            LimitTimeActiveBtn.gameObject.SetActive(false);
            LimitTimeObj.SetActive(false);
            return;
        }
        LimitTimeActiveBtn.gameObject.SetActive(false);
        LimitTimeObj.SetActive(false);
        LimitActiveContentLabel.gameObject.SetActive(false);
        // This expects two time_limit_active entries.
        if (UEDataUtil.GetWingConfig((uint)wingID) == null)
        {
            return;
        }
        uint taskID = UEDataUtil.GetWingConfig((uint)wingID).time_limit_active[0].time_limit_active_task_tid;
        uint taskCnt = UEDataUtil.GetWingConfig((uint)wingID).time_limit_active[0].time_limit_active_task_cnt;
        uint timeLimit = UEDataUtil.GetWingConfig((uint)wingID).time_limit;
        uint taskID2 = UEDataUtil.GetWingConfig((uint)wingID).time_limit_active[1].time_limit_active_task_tid;
        uint taskCnt2 = UEDataUtil.GetWingConfig((uint)wingID).time_limit_active[1].time_limit_active_task_cnt;
        uint timeLimit2 = UEDataUtil.GetWingConfig((uint)wingID).time_limit;
        // Task one counts as done when its completion count reaches taskCnt; a missing task
        // template or task manager returns with everything hidden. Task two counts as done when
        // its id is 0.
        bool task1Done = false;
        if (taskID > 0)
        {
            UETaskDef.UETask temp = UEGlobal.GetTaskMan().GetTaskTempByID(taskID);
            if (temp == null)
            {
                return;
            }
            UEHostTask mTask = UEGlobal.GetHostTaskMan();
            if (mTask == null)
            {
                return;
            }
            if (mTask.GetTaskCompleteCount(taskID) >= taskCnt)
            {
                task1Done = true;
            }
        }
        bool task2Done = false;
        if (taskID2 > 0)
        {
            UETaskDef.UETask temp2 = UEGlobal.GetTaskMan().GetTaskTempByID(taskID2);
            if (temp2 == null)
            {
                return;
            }
            UEHostTask mTask2 = UEGlobal.GetHostTaskMan();
            if (mTask2 == null)
            {
                return;
            }
            if (mTask2.GetTaskCompleteCount(taskID2) >= taskCnt2)
            {
                task2Done = true;
            }
        }
        else
        {
            task2Done = true;
        }
        bool tasksDone = task1Done && task2Done;

        uint tempTime = mWing.GetActiveTimeStamp((uint)wingID);
        int index = -1;
        // First wing flagged active in cellData; used below to keep the button disabled when that
        // wing is the one shown.
        for (int i = 0; i < cellData.Count; i++)
        {
            if (cellData[i].isActive == true)
            {
                index = i;
                break;
            }
        }
        // A wing that can already be called keeps the limit-time controls hidden.
        if (mWing.CanCurWingBeCalled(wingID))
        {
            
        }
        else if (tasksDone && (mNowPage == 1 || mNowPage == 2) && wingID == mCurSelWingID && tempTime <= 0 && !mWing.CanCurWingBeCalled(wingID) && !mWing.BeInTimeLimitActiveList(wingID))
        {
            // Offer: tasks done, locked or upgrade panel, the selected wing, no stamp yet and not
            // in the active list; the title shows time_limit.
            LimitTimeActiveBtn.gameObject.SetActive(true);
            LimitTimeActiveBtn.SetEnable(true);
            LimitTimeObj.gameObject.SetActive(true);
            LimitActiveTitleLabel.gameObject.SetActive(true);
            LimitActiveTitleLabel.text = string.Format(UEGlobal.GetString("WING_TIMELIMITTITLE"), timeLimit);
        }
        else if (tasksDone && (mNowPage == 1 || mNowPage == 2) && wingID == mCurSelWingID && tempTime > 0 && !mWing.CanCurWingBeCalled(wingID) && mWing.BeInTimeLimitActiveList(wingID))
        {
            // Already running: the countdown is shown, and the button stays enabled unless this
            // wing is the first active one in cellData.
            LimitTimeActiveBtn.gameObject.SetActive(true);
            if (index >= 0 && cellData[index].wingID == wingID)
            {
                LimitTimeActiveBtn.SetEnable(false);
            }
            else
            {
                LimitTimeActiveBtn.SetEnable(true);
            }
            LimitTimeObj.gameObject.SetActive(true);
            LimitActiveTitleLabel.gameObject.SetActive(false);
            LimitActiveContentLabel.gameObject.SetActive(true);
            UpdateTimeStamp((uint)wingID);
        }
        else if (mNowPage == 3)
        {
            // On the break panel only the container is hidden again.
            LimitTimeObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 更新时间戳
    /// </summary>
    public void UpdateTimeStamp(uint id)
    {
        // Remaining seconds are the stamp minus server time; e.g. stamp 1000 and server 940 give a
        // 60000 ms counter. An expired or missing stamp leaves any existing counter as it is.
        uint tempTime = mWing.GetActiveTimeStamp(id);
        int leftTime = (int)tempTime - UEGlobal.GetGame().GetCurServStampTime();
        if (leftTime > 0)
        {
            mCounter = new UECounter();
            mCounter.period = (uint)(leftTime * 1000);
            mCounter.Reset(false);
        }
    }

    /// <summary>
    /// 选中id的翅膀
    /// </summary>
    /// <param name="id"></param>
    public void Select(uint id)
    {
        // Selects every cell whose wing id matches through the scroll view; id 0 is ignored.
        if ((id > 0) && (cellData != null))
        {
            for (int i = 0; i < cellData.Count; i++)
            {
                if (cellData[i].wingID == id)
                {
                    ScrollView.SelectCell(i,true);
                }
            }
        }
    }

    public void UpgradeHover()
    {
        UEHostWing.WingInfo.UnLock info = mWing.GetUnlockInfo(mCurSelWingID);
        if (info != null)
        {
        }
    }

    /// <summary>
    /// Shows the hover of the breakthrough item for the selected wing; nothing happens without an
    /// unlock record.
    /// </summary>
    public void BreakHover()
    {
        UEHostWing.WingInfo.UnLock info = mWing.GetUnlockInfo(mCurSelWingID);
        if (info != null)
        {
            uint itemID = mWing.GetUpgradeConfigByID(info.id).active_need_item_id;
            UIUtility.ShowIvtrItemHover(itemID, DlgEquipHover.From.Other);
        }
    }

    /// <summary>
    /// Runs five separate jobs each frame: the bless animation, the delayed refresh after a break,
    /// cooldown gating for the upgrade and break buttons, the limit-time countdown and the
    /// auto-upgrade loop.
    /// </summary>
    protected override void Tick()
    {
        base.Tick();


        if (FireEffect)
        {
            // Timeline from mFlyBegin: up to 0.25 s the node flies and the bar holds; from 0.25 to
            // 0.45 s the bar grows and the node heads for the new position; after 0.45 s the node
            // is hidden, returned to EffectNode and the bar snapped to mLastBless.
            if (Time.realtimeSinceStartup-mFlyBegin > 0.25 && (Time.realtimeSinceStartup - mFlyBegin) <= 0.45)
            {
                mProgressInrc = true;
                mFireSecond = true;
            }
            else if ((Time.realtimeSinceStartup - mFlyBegin) > 0.45)
            {
                mProgressInrc = false;
                mFireSecond = false;
                if (mBreakEffectNodeBegin != null)
                {
                    mBreakEffectNodeBegin.SetActive(false);
                    mBreakEffectNodeBegin.transform.position = EffectNode.transform.position;
                    BlessBar.value = mLastBless;
                }
            }
            else
            {
                mProgressInrc = false;
            }

            if (mProgressInrc)
            {
                BlessBar.value += mBlessDelta * Time.deltaTime;
                
                if (mFireSecond)
                {
                    // Issued on every frame of the growth window, steering the node toward the new
                    // bless position.
                    iTween.MoveTo(mBreakEffectNodeBegin, mBreakEffectNodeEndSecond.transform.position, 0.2f);
                   
                    if (EffectNodeBar != null)
                    {
                        EffectNodeBar.SetActive(true);
                    }
                }
            }
        }

        // 2 s after StopLoopEffect: if the wing is not maxed the upgrade panel is filled again,
        // then the model, list and gold refresh and the flag clears.
        if (mFireBreak && Time.realtimeSinceStartup - mFireBreakTime > 2.0f)
        {
            UEHostWing.WingInfo.UnLock info = mWing.GetUnlockInfo(mCurSelWingID);
            if (info != null && !mWing.IsAttrFull(mCurSelWingID))
            {
                UpgradeSet(info);
            }
            UpdateViewPort();
            UpdateLeftScroll();
            RefreshGold();

            mFireBreak = false;
            mFireBreakTime = 0.0f;
        }

        // Enabled state follows the cooldown each frame: enabled only when the cooldown exists and
        // CurTime is 0, and SetEnable is called only when that changes.
        if (UpgradeBtn.IsShow())
        {
            UEHostCoolTime coolTime = UEGlobal.GetCoolTimeMan();
            if (coolTime != null)
            {
                bool isEnable = false;
                UEHostCoolTime.CoolTime temp = coolTime.GetCoolTime(UECD.COOLDOWN_ID.CD_ID_SINGLE_WING_UPGRADE);
                if (temp != null &&
                    temp.CurTime == 0)
                {
                    isEnable = true;
                }
                if (UpgradeBtn.IsEnable() != isEnable)
                {
                    UpgradeBtn.SetEnable(isEnable);
                }
            }
        }

        if (BreakBtn.IsShow())
        {
            UEHostCoolTime coolTime = UEGlobal.GetCoolTimeMan();
            if (coolTime != null)
            {
                bool isEnable = false;
                UEHostCoolTime.CoolTime temp = coolTime.GetCoolTime(UECD.COOLDOWN_ID.CD_ID_SINGLE_WING_BREAK);
                if (temp != null &&
                    temp.CurTime == 0)
                {
                    isEnable = true;
                }
                if (BreakBtn.IsEnable() != isEnable)
                {
                    BreakBtn.SetEnable(isEnable);
                }
            }
        }

        /*限时激活计时器显示*/
        if (mCounter != null && !mCounter.IsFull())
        {
            // Advances by the tick time and prints (period - counter) / 1000 as seconds, e.g.
            // 60000 and 15000 show 45.
            mCounter.IncCounter(UEGlobal.GetTickTime());
            int leftTime = (int)((mCounter.period - mCounter.counter) / 1000);
            LimitActiveContentLabel.text = string.Format(UEGlobal.GetString("WING_TIMELIMITCONTENT"), UIUtility.TimeToString(leftTime));
        }
        else if (mCounter != null && mCounter.IsFull())
        {
            // Once full, the limit-time controls hide and the counter is dropped, so this branch
            // runs only once.
            LimitTimeActiveBtn.gameObject.SetActive(false);
            LimitTimeObj.SetActive(false);
            mCounter = null;
        }

        /*自动培养计时器*/
        if ((AutoUpgradeCheckBox != null && AutoUpgradeCheckBox.IsChecked()) || mWaitForBuyItem)
        {
            // Calls UpgradeChecked every WINGAUTOUPGRADETIME seconds while auto upgrade is checked
            // or a buy is pending; UpgradeChecked itself refuses while a request is still pending.
            if (BelraVex.BelraVexRoot.RealTime.RealTime - mLastAutoUpgrade > WINGAUTOUPGRADETIME)
            {
                UpgradeChecked(true);
            }
        }
    }

    /// <summary>
    /// Forwards to DlgMinionMain.RefreshGold only when that dialog exists and is showing.
    /// </summary>
    public void RefreshGold()
    {
        DlgMinionMain dialog = UEGlobal.GetUIMan().GetDialog<DlgMinionMain>();
        if (dialog != null && dialog.IsShow())
        {
            dialog.RefreshGold();
        }
    }

    //0=null,1=fail,2=succed,3=ok,4=upg,5=unlock
    public void ShowMsgTip(int type)
    {
        if (type == 1)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("WING_BREAK_FAIL"),
                        DlgTipMan.MessageType.SUCCES, false);
        }
        else if(type == 3)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("WING_BREAK_SUCCEED"),
                         DlgTipMan.MessageType.SPECIAL, false);
        }
        else if (type == 4)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("WING_UPGRADE_SUCCEED"),
                            DlgTipMan.MessageType.SUCCES, false);
        }
        else if (type == 5)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("WING_UNLOCK_SUCCEED"),
                     DlgTipMan.MessageType.SPECIAL, false);
        }
    }

    /// <summary>
    /// Ends the break loop: hides the loop node, plays tween group 9 backward and 10 forward, shows
    /// the break success tip and starts the 2 s wait that Tick uses for the refresh. Without
    /// EffectNode nothing happens; without the UI manager only the loop node is hidden.
    /// </summary>
    public void StopLoopEffect()
    {
        if (EffectNode != null)
        {
            mBreakLoopEffectNode.SetActive(false);

            UIManager uiMan = UEGlobal.GetUIMan();
            if (uiMan == null)
            {
                return;
            }

            PlayTweenBack();

            ShowMsgTip(3);

            mFireBreakTime = Time.realtimeSinceStartup;
            mFireBreak = true;
        }
    }


    /// <summary>
    /// 培养按钮（或自动培养按钮）按下
    /// </summary>
    /// <param name="tryUpgrade"></param>
    public void UpgradeChecked(bool tryUpgrade)
    {
        // Single entry point for manual and automatic upgrades. Passing false only clears the wait
        // flags; a break-state wing turns auto upgrade off; otherwise it checks the pending waits,
        // picks the regular or substitute material at info.item_index, and then stops, buys
        // missing items or sends the upgrade.
        UEHostWing.WingInfo.UnLock info = mWing.GetUnlockInfo(mCurSelWingID);

        if (info == null)
        {
            return;
        }

        WING_UPGRADE_CONFIG cfg = mWing.GetUpgradeConfigByID(mCurSelWingID);

        if (cfg == null)
        {
            return;
        }

        WING_CONFIG wingConfig = UEDataUtil.GetWingConfig((uint)mCurSelWingID);
        if (wingConfig == null)
        {
            return;
        }

        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        if (treasure == null)
        {
            return;
        }

        if (AutoUpgradeCheckBox == null)
        {
            return;
        }

        if (!tryUpgrade)
        {
            ResetAutoSign();
        }
        /*熔炼*/
        else if (info.state == WING_STATE.WING_STATE_BREAK)
        {
            if (AutoUpgradeCheckBox != null)
            {
                AutoUpgradeCheckBox.SetChecked(false);
            }
            mLastAutoUpgrade = 0.0f;
        }
        /*可能出现熔炼情况*/
        else if (info.state != WING_STATE.WING_STATE_BREAK)
        {
            // While an upgrade request is pending nothing is sent; after mBuyItemTimeOut (3 s) the
            // wait is dropped and auto upgrade is unchecked.
            float dtTime1 = 0f;
            if (mWaitForUpgrade)
            {
                dtTime1 = Time.realtimeSinceStartup - mUpgradeTime;
                if (dtTime1 >= mBuyItemTimeOut)
                {
                    ResetAutoSign();
                    if (AutoUpgradeCheckBox != null)
                    {
                        AutoUpgradeCheckBox.SetChecked(false);
                    }
                }
                return;
            }

            // The substitute is used only when its box is checked, auto buy is not, and the wing
            // config allows it.
            bool tempFlag = false;
            if(SubstituteItemCheckBox != null && AutoBuyCheckBox != null && SubstituteItemCheckBox.IsChecked() && !AutoBuyCheckBox.IsChecked())
            {
                tempFlag = true;
            }

            if(!wingConfig.is_use_substitue)
            {
                tempFlag = false;
            }

            // With no material entry for the current index nothing can be sent.
            if(cfg.up_req_item == null || cfg.up_req_item.Length <= info.item_index || cfg.up_req_item.Length <= 0)
            {
                return;
            }

            int itemID = tempFlag == true ? cfg.up_req_item[info.item_index].up_star_req_substitute_tid :
                                                                            cfg.up_req_item[info.item_index].up_req_item_tid;
            int itemNum = tempFlag == true ? cfg.up_req_item[info.item_index].up_star_req_substitute_num :
                                                                            cfg.up_req_item[info.item_index].up_req_item_num;
            int haveNum = UEGlobal.GetHostPackSet() == null ? 0 : UEGlobal.GetHostPackSet().GetItemNum((uint)itemID, true);
            // After an auto buy: while regular material is still short it keeps waiting until the
            // timeout, then gives up; once enough has arrived, or the substitute is in use, the
            // wait clears and the upgrade goes ahead in this same call.
            if (mWaitForBuyItem)
            {
                if (!tempFlag && haveNum < itemNum)
                {
                    dtTime1 = Time.realtimeSinceStartup - mBuyItemTime;
                    if (dtTime1 >= mBuyItemTimeOut)
                    {
                        mBuyItemTime = 0;
                        mWaitForBuyItem = false;
                        if (AutoUpgradeCheckBox != null)
                        {
                            AutoUpgradeCheckBox.SetChecked(false);
                        }
                    }
                    return;
                }
                else
                {
                    mBuyItemTime = 0;
                    mWaitForBuyItem = false;
                }
            }
            
            // Gold is checked first; too little gold stops auto upgrade with a message.
            if (!treasure.CheckMoney(cfg.up_need_money))
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("WING_UPGRADE_MONEY_LESS"),
                                DlgTipMan.MessageType.ERROR, false);
                AutoUpgradeCheckBox.SetChecked(false);
                mLastAutoUpgrade = 0.0f;
            }
            else if ((UEGlobal.GetHostPackSet() != null && haveNum < itemNum))
            {
                if (!tempFlag)
                {
                    // Buys only the shortfall, e.g. need 5, have 2, price 10 gives 3 items for 30.
                    // The purchase is sent only when cash suffices and the pack has room;
                    // otherwise auto upgrade is unchecked with no message.
                    int needNum = cfg.up_req_item[info.item_index].up_req_item_num - haveNum;
                    long needCash = 0;
                    int itemPrice = UEGlobal.GetItemPrice(cfg.up_req_item[info.item_index].up_req_item_tid);
                    if (itemPrice > 0 && AutoBuyCheckBox != null && AutoBuyCheckBox.IsChecked())
                    {
                        int tototalPrice = needNum * itemPrice;
                        if (itemPrice > 0 && treasure.CheckCash(tototalPrice, ref needCash, true, true) && UEGlobal.GetHostPackSet().CheckPackRoom(1, 0, 0, true))
                        {
                            UEC2SCmd.CmdFastShopping((uint)cfg.up_req_item[info.item_index].up_req_item_tid, needNum);
                            mWaitForBuyItem = true;
                            mBuyItemTime = Time.realtimeSinceStartup;
                        }
                        else
                        {
                            AutoUpgradeCheckBox.SetChecked(false);
                        }
                    }
                    else
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("WING_UPGRADE_ITEM_LESS"),
                                                    DlgTipMan.MessageType.ERROR, false);
                        AutoUpgradeCheckBox.SetChecked(false);
                        mLastAutoUpgrade = 0.0f;
                    }
                }
                else
                {
                    // A substitute shortfall cannot be bought here, so auto upgrade stops.
                    UEGlobal.ShowNotify(UEGlobal.GetString("WING_UPGRADE_SUBSTITUTE_ITEM_LESS"),
                                                    DlgTipMan.MessageType.ERROR, false);
                    AutoUpgradeCheckBox.SetChecked(false);
                    mLastAutoUpgrade = 0.0f;
                }
            }
            else
            {
                // Marks the request as pending and stamps both clocks: real time for the timeout
                // and the BelraVex clock for Tick's interval.
                mWaitForUpgrade = true;
                mUpgradeTime = Time.realtimeSinceStartup;
                UEC2SCmd.CmdWingUpgrade((uint)mCurSelWingID, tempFlag);
                mLastAutoUpgrade = BelraVex.BelraVexRoot.RealTime.RealTime;
            }
        }
    }

    /// <summary>
    /// Clears both pending waits without touching the checkbox.
    /// </summary>
    private void ResetAutoSign()
    {
        mWaitForUpgrade = false;
        mUpgradeTime = 0f;
        mWaitForBuyItem = false;
        mBuyItemTime = 0;
    }

    /// <summary>
    /// Plays tween group 9 backward and group 10 forward; StopLoopEffect calls it after a break.
    /// </summary>
    public void PlayTweenBack()
    {
        UEUITools.PlayTween(this, 9, false);
        UEUITools.PlayTween(this, 10, true);
    }

    /// <summary>
    /// Plays the slot and material tweens and restarts the burst effect on the slot at
    /// mCurItemIndex; that index must be valid for both IvtrItemLst and ItemEffectNodeLst.
    /// </summary>
    public void FireCellTween()
    {
        UEUITools.PlayTween(this.IvtrItemLst[mCurItemIndex], 1, true);
        UEUITools.PlayTween(MateriaRoot, 2, true);

        if (ItemEffectNodeLst[mCurItemIndex] != null)
        {
            UEMonoTools.DestroyAllChildren(ItemEffectNodeLst[mCurItemIndex], false);
        }

        UEGlobal.AddUIEffect(
                RANDEFFECT, ItemEffectNodeLst[mCurItemIndex].transform, null, null, -1);
    }

    /// <summary>
    /// Ends the pending upgrade wait so the next automatic attempt can run, then plays the progress
    /// effect on attribute row index.
    /// </summary>
    public void UpgradeBack(int index)
    {
        mWaitForUpgrade = false;
        FireUpgradeEffect(index);
    }

    /// <summary>
    /// Clears the row's effect node, adds the frame effect and moves the node to the end of the
    /// filled part of the bar: value 0.75 with width 200 gives x = 50. The value effect is added
    /// only when the bar is not empty.
    /// </summary>
    private void FireUpgradeEffect(int index)
    {
        if (ProgressBarEffectNodeUpgrade[index] != null)
        {
            UEMonoTools.DestroyAllChildren(ProgressBarEffectNodeUpgrade[index], false);
        }

        UIManager uiMan = UEGlobal.GetUIMan();

        if (uiMan == null)
        {
            return;
        }

        uiMan.AddEffect(PROGRESSEFFECT_NODE,
                         ProgressBarEffectNodeUpgrade[index].transform, null, null, -1);

        ProgressBarEffectNodeUpgrade[index].transform.localPosition 
                        = new Vector3((AttrProgressBarUpgrade[index].value - 0.5f) * AttrProgressBarUpgrade[index].foregroundWidget.width, 1, 0);

        if (AttrProgressBarUpgrade[index].value > 0)
        {
            uiMan.AddEffect(PROGRESSEFFECT_VALUE,
                        ProgressBarEffectNodeUpgrade[index].transform, null, null, -1);
        }
    }

    /// <summary>
    /// Shows the hover for the substitute or regular item at the grid index, depending on the
    /// config and the substitute box; an id of 0 shows nothing.
    /// </summary>
    public void OnItemCallBack(DlgGridCell cell,int index)
    {
        if (mWing == null)
        {
            return;
        }

        WING_CONFIG wingConfig = UEDataUtil.GetWingConfig((uint)mCurSelWingID);
        WING_UPGRADE_CONFIG cfg = mWing.GetUpgradeConfigByID(mCurSelWingID);
        if (cfg != null && wingConfig != null
            && SubstituteItemCheckBox!=null && cfg.up_req_item!=null && index >= 0 && index < cfg.up_req_item.Length)
        {
            uint itemID = 0;
            if (wingConfig.is_use_substitue && SubstituteItemCheckBox.IsChecked())
            {
                itemID = (uint)cfg.up_req_item[index].up_star_req_substitute_tid;
            }
            else
            {
                itemID = (uint)cfg.up_req_item[index].up_req_item_tid;
            }
            if (itemID > (uint)0)
            {
                UIUtility.ShowIvtrItemHover(itemID, DlgEquipHover.From.Other);
            }
        }
    }

    /// <summary>
    /// Opens the buy dialog and fills it with the regular material at index 0; FastBuyCallBackItem2
    /// to 5 do the same for indices 1 to 4.
    /// </summary>
    public void FastBuyCallBackItem1()
    {
        DlgGeneralItemBuy quickBuy = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);

        if (quickBuy != null)
        {
            WING_UPGRADE_CONFIG cfg = mWing.GetUpgradeConfigByID(mCurSelWingID);

            if (cfg != null)
            {
                uint itemID = (uint)cfg.up_req_item[0].up_req_item_tid;
                quickBuy.InitData(itemID, -1);
            }
        }
    }

    public void FastBuyCallBackItem2()
    {
        DlgGeneralItemBuy quickBuy = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);

        if (quickBuy != null)
        {
            WING_UPGRADE_CONFIG cfg = mWing.GetUpgradeConfigByID(mCurSelWingID);
            if (cfg != null)
            {
                uint itemID = (uint)cfg.up_req_item[1].up_req_item_tid;
                quickBuy.InitData(itemID, -1);
            }
        }
    }

    public void FastBuyCallBackItem3()
    {
        DlgGeneralItemBuy quickBuy = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);

        if (quickBuy != null)
        {
            WING_UPGRADE_CONFIG cfg = mWing.GetUpgradeConfigByID(mCurSelWingID);
            if (cfg != null)
            {
                uint itemID = (uint)cfg.up_req_item[2].up_req_item_tid;
                quickBuy.InitData(itemID, -1);
            }
        }
    }

    public void FastBuyCallBackItem4()
    {
        DlgGeneralItemBuy quickBuy = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);

        if (quickBuy != null)
        {
            WING_UPGRADE_CONFIG cfg = mWing.GetUpgradeConfigByID(mCurSelWingID);
            if (cfg != null)
            {
                uint itemID = (uint)cfg.up_req_item[3].up_req_item_tid;
                quickBuy.InitData(itemID, -1);
            }
        }
    }

    public void FastBuyCallBackItem5()
    {
        DlgGeneralItemBuy quickBuy = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);

        if (quickBuy != null)
        {
            WING_UPGRADE_CONFIG cfg = mWing.GetUpgradeConfigByID(mCurSelWingID);
            if (cfg != null)
            {
                uint itemID = (uint)cfg.up_req_item[4].up_req_item_tid;
                quickBuy.InitData(itemID, -1);
            }
        }
    }

    /*
 *@desc 右侧显示锁定状态属性
 */
    public class LockedAttr
    {
        /*节点*/
        public GameObject root;

        /*名字*/
        public UILabel name;

        /*值*/
        public UILabel value;
    }

    /*
     *@desc 右侧显示培养属性
     */
    public class UpgradeAttr
    {
        /*节点*/
        public GameObject root;

        /*名字*/
        public UILabel name;

        /*值*/
        public UILabel value;

        /*进度条*/
        public UIProgressBar progressBar;
    }

    /// <summary>
    /// Refreshes the selected wing's panel each time the dialog is shown; with no match in cellData
    /// nothing is refreshed.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        for (int i = 0; i < cellData.Count; i++)
        {
            if (cellData[i].wingID == mCurSelWingID)
            {
                RefreshData(cellData[i]);
                break;
            }
        }
    }

    /// <summary>
    /// Picks the starting wing: the last entry in BREAK or UPGRADE state, otherwise the last entry
    /// that is neither LOCKED nor NULL, otherwise 0. States OK, UPGRADE, LOCKED give 1; OK, OK,
    /// LOCKED also give 1, through the second pass.
    /// </summary>
    public int GetFirstCanDo()
    {
        int index = 0;
        if(cellData!=null)
        {

            bool found = false;
            for(int i=cellData.Count-1;i>=0;i--)
            {
                if (cellData[i] != null)
                {
                    UEHostWing.WingInfo.UnLock tempInfo = mWing.GetWingInfo(cellData[i].wingID);
                    if (tempInfo != null)
                    {
                        if (tempInfo.state == WING_STATE.WING_STATE_BREAK
                            || tempInfo.state == WING_STATE.WING_STATE_UPGRADE)
                        {
                            index = i;
                            found = true;
                            break;
                        }
                    }
                }

            }

            if(!found)
            {
                for (int i = cellData.Count - 1; i >= 0; i--)
                {
                    if (cellData[i] != null)
                    {
                        UEHostWing.WingInfo.UnLock tempInfo = mWing.GetWingInfo(cellData[i].wingID);
                        if (tempInfo != null
                            && tempInfo.state != WING_STATE.WING_STATE_LOCKED
                            && tempInfo.state != WING_STATE.WING_STATE_NULL)
                        {
                            index = i;
                            break;
                        }
                    }

                }
            }

           
            
        }
        return index;
    }

    public void OnHelpBtnClicked()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgWingHelp>(false);
    }

    /// <summary>
    /// Starting state: auto buy hidden and unchecked, currency hidden, substitute unchecked and
    /// hidden.
    /// </summary>
    private void InitAutoBuyAndSubstituteItem()
    {
        if (AutoBuyNode != null)
        {
            AutoBuyNode.gameObject.SetActive(false);
        }

        if (SimpleTreasure != null)
        {
            SimpleTreasure.Show(false);
        }

        if (AutoBuyCheckBox != null)
        {
            AutoBuyCheckBox.SetChecked(false);
        }

        if (SubstituteItemCheckBox != null)
        {
            SubstituteItemCheckBox.SetChecked(false);
            SubstituteItemCheckBox.Show(false);
        }
    }

    /// <summary>
    /// Auto buy and substitute exclude each other: checking auto buy shows the currency and hides
    /// the substitute box; unchecking hides the currency and shows the substitute box again only if
    /// the selected wing's config allows it. The slots are filled again either way.
    /// </summary>
    private void OnAutoBuyChecked(bool isCheck)
    {
        if (isCheck)
        {
            if (SimpleTreasure != null)
            {
                SimpleTreasure.Show(true);
            }

            if (SubstituteItemCheckBox != null)
            {
                SubstituteItemCheckBox.SetChecked(false);
                SubstituteItemCheckBox.Show(false);
            }
        }
        else
        {
            if (SimpleTreasure != null)
            {
                SimpleTreasure.Show(false);
            }

            if (SubstituteItemCheckBox != null)
            {
                bool isShow = false;
                if (mCurSelWingID > 0)
                {
                    WING_CONFIG config = UEDataUtil.GetWingConfig((uint)mCurSelWingID);
                    if (config != null && config.is_use_substitue)
                    {
                        isShow = true;
                    }
                }

                SubstituteItemCheckBox.SetChecked(false);
                SubstituteItemCheckBox.Show(isShow);
            }
        }

        UpdateUpgradeItemInfo();
    }

    /// <summary>
    /// Checking the substitute box hides and unchecks auto buy and hides the currency; unchecking
    /// it shows auto buy again, unchecked.
    /// </summary>
    private void OnSubstituteItemChecked(bool isCheck)
    {
        if (isCheck)
        {
            if (AutoBuyCheckBox != null)
            {
                AutoBuyCheckBox.Show(false);
                AutoBuyCheckBox.SetChecked(false);
            }

            if (SimpleTreasure != null)
            {
                SimpleTreasure.Show(false);
            }
        }
        else
        {
            if (AutoBuyCheckBox != null)
            {
                AutoBuyCheckBox.Show(true);
                AutoBuyCheckBox.SetChecked(false);
            }
        }

        UpdateUpgradeItemInfo();
    }

    /// <summary>
    /// Resets both toggles for a newly selected wing: substitute unchecked and shown only if
    /// allowed, auto buy unchecked and shown, currency hidden. Without a config, upgrade config or
    /// unlock record nothing changes.
    /// </summary>
    private void RefreshAutoBuyAndSubstituteItemState()
    {
        if (mCurSelWingID > 0 && mWing != null)
        {
            WING_CONFIG wingConfig = UEDataUtil.GetWingConfig((uint)mCurSelWingID);
            if (wingConfig == null)
            {
                return;
            }

            WING_UPGRADE_CONFIG cfg = mWing.GetUpgradeConfigByID(mCurSelWingID);
            if (cfg == null)
            {
                return;
            }

            UEHostWing.WingInfo.UnLock info = mWing.GetUnlockInfo(mCurSelWingID);
            if (info == null)
            {
                return;
            }

            if (SubstituteItemCheckBox != null)
            {
                if (wingConfig.is_use_substitue)
                {
                    SubstituteItemCheckBox.SetChecked(false);
                    SubstituteItemCheckBox.Show(true);
                }
                else
                {
                    SubstituteItemCheckBox.SetChecked(false);
                    SubstituteItemCheckBox.Show(false);
                }
            }

            if (SimpleTreasure != null)
            {
                SimpleTreasure.Show(false);
            }

            if (AutoBuyCheckBox != null)
            {
                AutoBuyCheckBox.SetChecked(false);
                AutoBuyCheckBox.Show(true);
            }
        }
    }

    /// <summary>
    /// Fills the material slots from cfg.up_req_item in substitute or regular mode. Each filled
    /// slot is dimmed to alpha 0.3 except the one at info.item_index, which gets full alpha and its
    /// marker and becomes mCurItemIndex.
    /// </summary>
    private void UpdateUpgradeItemInfo()
    {
        bool isUse = false;

        if (IvtrItemLst == null ||
            IvtrItemLstTween == null || 
            ItemChooseLst == null)
        {
            return;
        }
        if (mCurSelWingID > 0 && mWing != null)
        {
            WING_CONFIG wingConfig = UEDataUtil.GetWingConfig((uint)mCurSelWingID);
            if (wingConfig == null)
            {
                return;
            }

            WING_UPGRADE_CONFIG cfg = mWing.GetUpgradeConfigByID(mCurSelWingID);
            if (cfg == null)
            {
                return;
            }

            UEHostWing.WingInfo.UnLock info = mWing.GetUnlockInfo(mCurSelWingID);
            if (info == null)
            {
                return;
            }

            if (!wingConfig.is_use_substitue)
            {
                isUse = false;
            }
            else if (SubstituteItemCheckBox != null && AutoBuyCheckBox != null)
            {
                isUse = SubstituteItemCheckBox.IsChecked() && !AutoBuyCheckBox.IsChecked();
            }

            for (int i = 0; i < ItemChooseLst.Count; i++)
            {
                ItemChooseLst[i].SetActive(false);
            }

            // Substitute mode hides the buy buttons, yet whether AutoBuyNode shows still follows
            // the regular item's price.
            if (isUse)
            {
                int useCount = 0;
                for (int i = 0; i < IvtrItemLst.Count; i++)
                {
                    if (IvtrItemLst[i] != null && cfg.up_req_item != null && cfg.up_req_item.Length > i && cfg.up_req_item[i] != null && cfg.up_req_item[i].up_star_req_substitute_tid > 0)
                    {
                        IvtrItemLst[i].SetItem((UInt32)cfg.up_req_item[i].up_star_req_substitute_tid);

                        if (IvtrItemLstTween.Count > i && IvtrItemLstTween[i] != null)
                        {
                            IvtrItemLstTween[i].SetItem((UInt32)cfg.up_req_item[i].up_star_req_substitute_tid);
                        }

                        int nowNum = UEGlobal.GetHostPackSet() != null ? UEGlobal.GetHostPackSet().GetItemNum((UInt32)cfg.up_req_item[i].up_star_req_substitute_tid, true) : 0;
                        if (ItemNumLst != null)
                        {
                            if (ItemNumLst.Count > i && ItemNumLst[i] != null)
                            {
                                ItemNumLst[i].text = (string.Format("[b]{0}/{1}", nowNum, (UInt32)cfg.up_req_item[i].up_star_req_substitute_num));
                            }
                        }

                        IvtrItemLst[i].GetComponent<UIWidget>().alpha = 0.3f;                        

                        if (BuyItemBtns != null &&
                            BuyItemBtns.Count > i && 
                            i >= 0 && 
                            BuyItemBtns[i] != null)
                        {
                            BuyItemBtns[i].gameObject.SetActive(false);
                        }

                        int itemPrice = UEGlobal.GetItemPrice(cfg.up_req_item[i].up_req_item_tid);
                        if (info.item_index == i)
                        {
                            if (ItemChooseLst != null &&
                                ItemChooseLst.Count > info.item_index && 
                                ItemChooseLst[i] != null)
                            {
                                ItemChooseLst[info.item_index].SetActive(true);
                            }

                            IvtrItemLst[i].GetComponent<UIWidget>().alpha = 1.0f;
                            /*开启自动熔炼开关*/
                            mCurItemIndex = (int)info.item_index;
                            if (itemPrice > 0)
                            {
                                if (AutoBuyNode != null)
                                {
                                    AutoBuyNode.SetActive(true);
                                }
                            }
                            else
                            {
                                if (AutoBuyNode != null)
                                {
                                    AutoBuyNode.SetActive(false);
                                }
                            }
                        }
                        
                        useCount++;
                    }
                }
                                                             
                // Hides slots from the filled count onward; e.g. three valid entries and five
                // slots hide slots 3 and 4.
                if (useCount < IvtrItemLst.Count)
                {
                    for (int i = useCount; i < IvtrItemLst.Count; i++)
                    {
                        if (IvtrItemLst[i] != null)
                        {
                            IvtrItemLst[i].gameObject.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                int notUseCount = 0;
                for (int i = 0; i < IvtrItemLst.Count; i++)
                {
                    if (IvtrItemLst[i] != null && cfg.up_req_item != null && cfg.up_req_item.Length > i && cfg.up_req_item[i] != null && cfg.up_req_item[i].up_req_item_tid > 0)
                    {
                        IvtrItemLst[i].SetItem((UInt32)cfg.up_req_item[i].up_req_item_tid);

                        if (IvtrItemLstTween.Count > i && IvtrItemLstTween[i] != null)
                        {
                            IvtrItemLstTween[i].SetItem((UInt32)cfg.up_req_item[i].up_req_item_tid);
                        }

                        int nowNum = UEGlobal.GetHostPackSet() != null ? UEGlobal.GetHostPackSet().GetItemNum((UInt32)cfg.up_req_item[i].up_req_item_tid, true) : 0;
                        if (ItemNumLst != null)
                        {
                            if (ItemNumLst.Count > i && ItemNumLst[i] != null)
                            {
                                ItemNumLst[i].text = (string.Format("[b]{0}/{1}", nowNum, (UInt32)cfg.up_req_item[i].up_req_item_num));
                            }
                        }

                        IvtrItemLst[i].GetComponent<UIWidget>().alpha = 0.3f;

                        int itemPrice = UEGlobal.GetItemPrice(cfg.up_req_item[i].up_req_item_tid);
                        // Regular mode: a buy button shows only when the player is short and the
                        // item has a price above 0.
                        if (nowNum < cfg.up_req_item[i].up_req_item_num)
                        {
                            if (itemPrice > 0)
                            {
                                BuyItemBtns[i].gameObject.SetActive(true);
                            }
                            else
                            {
                                BuyItemBtns[i].gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            BuyItemBtns[i].gameObject.SetActive(false);
                        }

                        if (info.item_index == i)
                        {
                            if (ItemChooseLst != null &&
                                ItemChooseLst.Count > info.item_index && 
                                ItemChooseLst[i] != null)
                            {
                                ItemChooseLst[info.item_index].SetActive(true);
                            }

                            IvtrItemLst[i].GetComponent<UIWidget>().alpha = 1.0f;
                            /*开启自动熔炼开关*/
                            mCurItemIndex = (int)info.item_index;
                            if (itemPrice > 0)
                            {
                                if (AutoBuyNode != null)
                                {
                                    AutoBuyNode.SetActive(true);
                                }
                            }
                            else
                            {
                                if (AutoBuyNode != null)
                                {
                                    AutoBuyNode.SetActive(false);
                                }
                            }
                        }

                        notUseCount++;
                    }
                }

                if (notUseCount < IvtrItemLst.Count)
                {
                    for (int i = notUseCount; i < IvtrItemLst.Count; i++)
                    {
                        if (IvtrItemLst[i] != null)
                        {
                            IvtrItemLst[i].gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }
}
