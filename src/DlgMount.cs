/*
 * Drives the mount screen: a scrollable list of mounts on the left, filtered by display type, and
 * a panel on the right that shows one of four page groups (locked, star upgrade, break, full) for
 * the selected mount. Selecting a list cell stores mCurSelMountID, rebuilds the equip slots and
 * attribute views, picks the page through UpdatePage, and plays transition tweens and effects.
 * Button handlers check local conditions and cooldowns, then send requests through UEC2SCmd or
 * RequestMount. Public methods such as FireUpgradeEffect, EffectFly, StopLoopEffect,
 * UpdateSwitchBtn and UpdateTimeLimitBtn are entry points for refreshing the view after those
 * requests. Tick runs the red-point and bless counters, animates the bless bar, gates the upgrade
 * and break buttons by cooldown, counts down timed activation and repeats auto-upgrade. OnInit
 * must run first, because InitUIConfig fetches mountMan and mMount, and almost every other method
 * returns early or dereferences them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Public fields are Unity-serialized and are meant to be assigned on the prefab. Many methods
/// null-check them, but SwitchShapeBtn, SwitchLabel, the four page group lists, the ProgressRoot
/// lists, ProgressBar, BreakItemIcon, UpgradeBtn, BreakBtn and the time-limit objects are used
/// without checks, so they must be set.
/// </summary>
public class DlgMount : DlgPanel {
  /// <summary>
  ///
  /// 坐骑激活显示状态
  ///
  /// </summary>
  public enum MOUNTPROGRESS {
    /// <summary>
    /// DEFAULT is returned by GetMountShineResult only when the mount config is missing, and
    /// SetProgressLabel then changes nothing. FOUR uses ProgressRoot[2] with eight marker slots,
    /// SHINE uses ProgressRoot[1] and NOSHINE uses ProgressRoot[0], each with six slots.
    /// </summary>
    MOUNTPROGRESS_DEFAULT = 0,
    MOUNTPROGRESS_FOUR,
    MOUNTPROGRESS_SHINE,
    MOUNTPROGRESS_NOSHINE
  }

  /// <summary>
  /// Values start at 1, so the default 0 held by mNowPage matches no state and the first SwitchPage
  /// call always applies its groups.
  /// </summary>
  public enum PageState {
    Locked = 1,
    Reinforce,
    Break,
    UpFull
  }

  /// <summary>
  /// RealTime value at the last automatic upgrade request. Tick compares it with
  /// MOUNTAUTOUPGRADETIME to decide when to retry, and it is set back to 0 whenever auto-upgrade
  /// stops itself.
  /// </summary>
  private float mLastAutoUpgrade;
  /// <summary>
  /// Effect asset paths set on the prefab. The loop effect is attached once in InitUIConfig under
  /// mBreakLoopEffectNode; the one-shot effect is attached by FireBreakEffect under
  /// BreakEffectNode.
  /// </summary>
  public string BREAKLOOPEFFECT = string.Empty;
  public string BREAKEFFECT = string.Empty;
  /// <summary>
  /// Panel左方菜单（坐骑列表）
  /// </summary>
  public DlgScrollView ScrollView;
  /// <summary>
  /// Filled from mountMan.mStarsCells by RefreshStarCells; visible on tab index 0 of both tab
  /// views.
  /// </summary>
  public DlgGridView StarGridView;
  public DlgScrollView MountEquipPropScrollView;
  /// <summary>
  /// Always built with three slots by RefeshMountEquipSlot, whatever the mount.
  /// </summary>
  public DlgGridView MountEquipSlotGridView;
  /// <summary>
  /// Used only on the full page, where tab 0 shows StarGridView and tab 1 shows
  /// MountEquipPropScrollView.
  /// </summary>
  public DlgSimpleTabView tabSwitchView;
  public DlgMountEquipSelect mountEquipSelectTip;
  /// <summary>
  /// 坐骑抽奖
  /// </summary>
  public DlgButton ButtonLottery;
  /// <summary>
  /// 属性按钮
  /// </summary>
  public DlgButton AttrBtn;
  /// <summary>
  ///切换按钮
  /// </summary>
  public DlgButton SwitchShapeBtn;
  public UILabel SwitchLabel;
  /// <summary>
  /// 升阶
  /// </summary>
  public DlgButton UpgradeBtn;
  /// <summary>
  /// 解锁
  /// </summary>
  public DlgButton UnlockBtn;
  /// <summary>
  /// 突破
  /// </summary>
  public DlgButton BreakBtn;
  /// <summary>
  /// While it is checked, Tick calls OnAutoUpgradeChecked(true) again each time
  /// MOUNTAUTOUPGRADETIME has passed. Selecting another cell unchecks it, so auto-upgrade never
  /// carries over to a different mount.
  /// </summary>
  public DlgCheckBox AutoUpgradeCheckBox;
  /// <summary>
  /// 未解锁
  /// </summary>
  public List<GameObject> LockedGroup;
  /// <summary>
  /// 强化
  /// </summary>
  public List<GameObject> ReinforceGroup;
  /// <summary>
  /// 突破
  /// </summary>
  public List<GameObject> BreakGroup;
  /// <summary>
  /// 满阶
  /// </summary>
  public List<GameObject> UpFullGroup;
  /// <summary>
  /// Shown by RefreshMountEquipCells only when the mount has no equip properties to list.
  /// </summary>
  public GameObject NoMountEquipTip;
  /// <summary>
  /// 战力（未解锁显示的战力值）
  /// </summary>
  public UILabel BattleNum;
  public UILabel MountUpgradeStone;
  public UILabel MountBreakStone;
  public UILabel MountGold;
  public UILabel UpgradeStoneTitle;
  public UILabel BreakGoldLabel;
  public UILabel Bless;
  public UILabel UpgradeTitle;
  /// <summary>
  /// 突破特效父节点
  /// </summary>
  public GameObject EffectNode;
  /// <summary>
  /// 通天令购买
  /// </summary>
  public DlgButton BuyUpgradeStone;
  /// <summary>
  /// 进阶石购买
  /// </summary>
  public DlgButton BuyBreakStone;
  /// <summary>
  /// 祝福值条
  /// </summary>
  public GameObject BlessProgressbar;
  /// <summary>
  /// 坐骑展示
  /// </summary>
  public DlgMountViewPort MountViewPort;
  /// <summary>
  /// 坐骑信息
  /// </summary>
  public GameObject ModelRoot;
  /// <summary>
  /// 升星道具图标
  /// </summary>
  public UISprite UpgradeItemIcon;
  /// <summary>
  /// 突破道具图标
  /// </summary>
  public UISprite BreakItemIcon;

  /// <summary>
  /// Filled with unlockCellMaxNum cells by LockedSet; every cell is initialised with the same mount
  /// id.
  /// </summary>
  public DlgGridView unlockGirdView;
  public const int unlockCellMaxNum = 3;
  /// <summary>
  /// 坐骑激活显示
  /// </summary>
  public List<GameObject> ProgressRoot;
  /// <summary>
  /// In each ProgressRootLabel/ProgressRootSprite pair, even indices are the unreached form of a
  /// stage marker and odd indices the reached form of the same marker. The Sprite lists are
  /// UILabels whose text holds the stage number.
  /// </summary>
  public List<UILabel> ProgressRootLabel1;
  public List<UILabel> ProgressRootSprite1;
  public List<UILabel> ProgressRootLabel2;
  public List<UILabel> ProgressRootSprite2;
  public List<UILabel> ProgressRootLabel3;
  public List<UILabel> ProgressRootSprite3;
  /// <summary>
  /// 祝福进度条
  /// </summary>
  public UIProgressBar ProgressBar;
  /// <summary>
  /// 属性排行父节点
  /// </summary>
  public GameObject AttrRoot;
  /// <summary>
  /// 祝福值特效父节点
  /// </summary>
  public GameObject EffectNodeProgressBar;
  /// <summary>
  /// 坐骑升阶规则
  /// </summary>
  public GameObject GradeTipRoot;
  /// <summary>
  /// 属性加成表
  /// </summary>
  public GameObject AttrAddListRoot;
  /// <summary>
  /// 升阶成功特效父节点
  /// </summary>
  public GameObject UpgradeEffectNode;

  /// <summary>
  /// 限时激活按钮
  /// </summary>
  public DlgButton LimitTimeActiveBtn;
  /// <summary>
  /// Container shown with LimitTimeActiveBtn; SetLimitActiveShow, UpdateTimeLimitBtn and the
  /// countdown in Tick hide the two together.
  /// </summary>
  public GameObject LimitTimeObj;
  public UILabel LimitActiveTitleLabel;
  public UILabel LimitActiveContentLabel;

  public DlgButton UpgradeItemBtn;
  public DlgButton BreakItemBtn;
  public DlgButton HelpBtn;

  public GameObject BreakEffectNode;
  /// <summary>
  /// 属性父节点
  /// </summary>
  public DlgContainer AttributeTitleNode;
  public DlgTabView AttributeTabView;
  public DlgScrollView BreakAttributeView;

  /// <summary>
  /// Tween group ids passed to UEUITools. fullStarTweenID runs forward when a mount enters the
  /// stars-full, stage-below-max state and backward when it leaves it; BreakOkTweenID is played
  /// after a successful break.
  /// </summary>
  public const int fullStarTweenID = 9;
  public const int BreakOkTweenID = 10;
  /// <summary>
  /// Page currently shown. SwitchPage compares against it, so group visibility is only toggled when
  /// the page actually changes.
  /// </summary>
  public PageState mNowPage;
  /// <summary>
  /// Id of the selected mount, 0 before any selection. Every button handler and hover acts on this
  /// id rather than on a parameter.
  /// </summary>
  public int mCurSelMountID = 0;

  /// <summary>
  /// List index in typeMountData of the selected cell. It is set only after a successful selection
  /// and used by UpdateCurLeftScroll.
  /// </summary>
  int mCurSelectCell = 0;

  /// <summary>
  /// Both fetched once in InitUIConfig; most methods return early while either is null.
  /// </summary>
  UEHostMount mMount;
  UEMountMan mountMan;

  GameObject mUpragdeEffectNode;
  const string UPGRADEEFFECT = "Effect&UI&Prefabs&UI_ZuoQiShengJi";
  /// <summary>
  /// 祝福值进度特效初始父节点
  /// </summary>
  GameObject mBreakEffectNodeBegin;
  /// <summary>
  /// Targets for the bless flight. End sits at the bar's current fill, and EndSecond at the new
  /// fill; EffectFly positions both.
  /// </summary>
  GameObject mBreakEffectNodeEnd;
  GameObject mBreakEffectNodeEndSecond;
  /// <summary>
  /// Realtime at the start of the current bless flight; Tick measures its 0.25 s and 0.45 s phases
  /// from it.
  /// </summary>
  float mFlyBegin;
  /// <summary>
  /// True only inside the 0.25 s to 0.45 s window, when the bar fills at mBlessDelta per second.
  /// </summary>
  bool mProgressInrc;
  /// <summary>
  /// Fill change per second, computed so the gap between old and new bless closes in 0.2 s.
  /// </summary>
  float mBlessDelta;
  /// <summary>
  /// True in the same window as mProgressInrc; it makes Tick move the flying node to
  /// mBreakEffectNodeEndSecond and show the bar effect.
  /// </summary>
  bool mFireSecond = false;
  /// <summary>
  /// 英雄池特效
  /// </summary>
  GameObject mBreakLoopEffectNode;

  /// <summary>
  /// Armed by StopLoopEffect. Two seconds after mFireBreakTime, Tick refreshes the page, model and
  /// current list cell, then clears both fields.
  /// </summary>
  bool mFireBreak = false;
  float mFireBreakTime = 0.0f;

  List<GameObject> mEffectList = new List<GameObject>();
  string JINGYANEFFECT = "Effect&UI&Prefabs&UI_JingYanHuoDe";
  Vector3 mDeltaEffectPos = Vector3.zero;
  string BLESSEFFECT = "Effect&UI&Prefabs&UI_JingDuTiao";

  /// <summary>
  /// Countdown for a timed activation, in milliseconds. UpdateTimeStamp creates it; it is null when
  /// no countdown runs, and Tick drops it when full.
  /// </summary>
  UECounter mCounter;
  /// <summary>
  /// Period 500 ms; Tick runs CheckRedPoint each time it fills.
  /// </summary>
  UECounter mCounterForRedPoint;
  /// <summary>
  /// Period 1000 ms; Tick runs RefreshBlessConter each time it fills.
  /// </summary>
  UECounter mCounterForBless;

  /// <summary>
  /// Filtered view of mountMan.cellData for the current display type. List cells and every index
  /// used by this dialog refer to it.
  /// </summary>
  List<MountCell> typeMountData = new List<MountCell>();
  /// <summary>
  /// Filter of the last successful RefreshCacheData, reused by UpdateLeftScroll so rebuilding the
  /// list keeps the same filter.
  /// </summary>
  MountDisPlayType cachedDisPlayType = MountDisPlayType.All;

  /// <summary>
  /// Bless as a 0..1 fraction of the bar, for example Bless 40 gives 0.4. BreakSet updates it, and
  /// EffectFly and Tick read it.
  /// </summary>
  float mLastBless = 0;
  /// <summary>
  /// Starts with no bless flight running and an empty bar value.
  /// </summary>
  public DlgMount() {
    FireEffect = false;
    mLastBless = 0;
  }

  /// <summary>
  /// True while a bless flight runs. BreakSet then leaves ProgressBar.value alone, and Tick keeps
  /// driving the bar. Selecting a cell or reinitialising the list clears it.
  /// </summary>
  public bool FireEffect { get; set; }

  #region 初始化
  /// <summary>
  /// Runs the base initialisation first, then hooks up this dialog's buttons, counters and effect
  /// nodes.
  /// </summary>
  public override void OnInit() {
    base.OnInit();

    InitUIConfig();
  }

  /// <summary>
  /// The counters are created before the manager checks, so Tick can use them even when mountMan or
  /// mMount is null. If either manager is missing, no button callbacks are set and no effect nodes
  /// are built.
  /// </summary>
  private void InitUIConfig() {
    mCounterForRedPoint = new UECounter();
    mCounterForRedPoint.period = 500;
    mCounterForRedPoint.pause = false;

    mCounterForBless = new UECounter();
    mCounterForBless.period = 1000;
    mCounterForBless.pause = false;

    mountMan = UEGlobal.GetMountMan();
    if (mountMan == null)
      return;

    mMount = UEGlobal.GetHostMount();
    if (mMount == null)
      return;

    if (ButtonLottery != null)
      ButtonLottery.SetOnClickCallback(OnButtonLotteryClick);

    if (AttrBtn != null)
      AttrBtn.SetOnClickCallback(OnAttrClick);

    if (SwitchShapeBtn != null)
      SwitchShapeBtn.SetOnClickCallback(OnSwitchShapeClick);

    if (BreakBtn != null)
      BreakBtn.SetOnClickCallback(OnBreakClick);

    if (UnlockBtn != null)
      UnlockBtn.SetOnClickCallback(OnUnlockClick);

    if (UpgradeBtn != null)
      UpgradeBtn.SetOnClickCallback(OnUpgradeClick);

    if (AutoUpgradeCheckBox != null)
      AutoUpgradeCheckBox.SetOnCheckCallback(OnAutoUpgradeChecked);

    if (BuyUpgradeStone != null)
      BuyUpgradeStone.SetOnClickCallback(FastBuyCallBack);

    if (BuyBreakStone != null)
      BuyBreakStone.SetOnClickCallback(FastBuyCallBack);

    if (LimitTimeActiveBtn != null)
      LimitTimeActiveBtn.SetOnClickCallback(LimitTimeActive);

    if (UpgradeItemBtn != null)
      UpgradeItemBtn.SetOnClickCallback(UpgradeHover);

    if (BreakItemBtn != null)
      BreakItemBtn.SetOnClickCallback(BreakHover);

    if (HelpBtn != null)
      HelpBtn.SetOnClickCallback(HelpBtnHandler);

    UIManager mUIMan = UEGlobal.GetUIMan();
    // Builds three empty nodes on layer 16: the flight carrier under EffectNode, and the two
    // flight targets under ProgressBar so that EffectFly can place them in the bar's local space.
    if (mUIMan != null && EffectNode != null && JINGYANEFFECT != null) {
      mBreakEffectNodeBegin = UEMonoTools.NewGameObject();
      mBreakEffectNodeBegin.transform.parent = EffectNode.transform;
      mBreakEffectNodeBegin.transform.localPosition = Vector3.zero;
      mBreakEffectNodeBegin.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
      mBreakEffectNodeBegin.layer = 16;

      mBreakEffectNodeEnd = UEMonoTools.NewGameObject();
      mBreakEffectNodeEnd.transform.parent = ProgressBar.transform;
      mBreakEffectNodeEnd.transform.localPosition = Vector3.zero;
      mBreakEffectNodeEnd.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
      mBreakEffectNodeEnd.layer = 16;

      mBreakEffectNodeEndSecond = UEMonoTools.NewGameObject();
      mBreakEffectNodeEndSecond.transform.parent = ProgressBar.transform;
      mBreakEffectNodeEndSecond.transform.localPosition = Vector3.zero;
      mBreakEffectNodeEndSecond.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
      mBreakEffectNodeEndSecond.layer = 16;

      // Effects are attached only when CanLoadUIModel allows the MOUNT model; otherwise the nodes
      // stay empty.
      if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.MOUNT))
        mUIMan.AddEffect(JINGYANEFFECT, mBreakEffectNodeBegin.transform);

      // The break loop effect lives under UpgradeEffectNode. UITweenPlay and RefreshData turn it
      // on only while the selected mount is waiting for a break.
      mBreakLoopEffectNode = UEMonoTools.NewGameObject();
      mBreakLoopEffectNode.transform.parent = UpgradeEffectNode.transform;
      mBreakLoopEffectNode.transform.localPosition = Vector3.zero;
      mBreakLoopEffectNode.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
      mBreakLoopEffectNode.layer = 16;
      if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.MOUNT))
        mUIMan.AddEffect(BREAKLOOPEFFECT, mBreakLoopEffectNode.transform);
      // Both start hidden. EffectFly shows the carrier, and UITweenPlay or RefreshData shows the
      // loop node.
      mBreakEffectNodeBegin.SetActive(false);
      mBreakLoopEffectNode.SetActive(false);
    }
  }
  #endregion

  #region 坐骑左侧
  /// <summary>
  /// Resets selection and bless state, rebuilds typeMountData for the filter, and initialises the
  /// list with this dialog's create and select callbacks. The index from GetFirstCanDo is clamped
  /// into 0..count-1, so with five mounts it stays in 0..4. With an empty list the view is reset
  /// with no callbacks and index -1, so nothing is selected.
  /// </summary>
  public void InitDisPlayDataAndPanel(MountDisPlayType disPlayType = MountDisPlayType.All) {
    FireEffect = false;
    mLastBless = 0;
    mCurSelMountID = 0;
    mCurSelectCell = 0;

    RefreshCacheData(disPlayType);

    if (typeMountData == null)
      return;

    int count = typeMountData.Count;

    int index = GetFirstCanDo();

    if (ScrollView != null) {
      ScrollView.Init(count, OnCreateScrollCell, OnSelectCell);
      if (count > 0) {
        if (index < 0) {
          index = 0;
        } else if (index >= count) {
          index = count - 1;
        }

        ScrollView.UpdateView(index);
        ScrollView.ScrollToCell(index, false);
      } else {
        ScrollView.Init(0, null, null);
        ScrollView.UpdateView(-1);
      }
    }
  }
  /// <summary>
  /// Clamps the requested index to the list: -2 becomes 0, and 7 with three mounts becomes 2. An
  /// empty list leaves the view untouched.
  /// </summary>
  public void UpdateScrollView(int index) {
    if (typeMountData == null)
      return;

    int count = typeMountData.Count;
    if (ScrollView != null && count > 0) {
      if (index < 0)
        index = 0;
      if (index >= count) {
        ScrollView.UpdateView(count - 1);
        ScrollView.ScrollToCell(count - 1, false);

      } else {
        ScrollView.UpdateView(index);
        ScrollView.ScrollToCell(index, false);
      }
    }
  }
  /// <summary>
  /// Asks mountMan to refresh, then copies its cells into typeMountData. For All, every cell is
  /// copied, nulls included. For other types, each non-null cell is added once for every
  /// UIDataMount entry whose tid matches its mountID and whose disPlayType equals the enum value,
  /// so duplicate table rows would add it twice. An early return keeps both the old list and the
  /// old filter.
  /// </summary>
  private void RefreshCacheData(MountDisPlayType disPlayType = MountDisPlayType.All) {
    if (mountMan == null || mountMan.cellData == null) {
      return;
    }

    mountMan.DataRefresh();

    List<UIDataMount> typeDataMount = UIDataUtil.GetLstMount();

    if (typeDataMount == null)
      return;

    // The filter is recorded only once the source lists are known to exist.
    cachedDisPlayType = disPlayType;

    List<MountCell> DataMounts = mountMan.cellData;
    typeMountData.Clear();

    MountCell cell = null;
    UIDataMount tyDataMount = null;

    if (disPlayType == MountDisPlayType.All) {
      for (int i = 0, count = DataMounts.Count; i < count; i++) {
        typeMountData.Add(DataMounts[i]);
      }
    } else {
      for (int i = 0, count = DataMounts.Count; i < count; i++) {
        cell = DataMounts[i];
        if (cell != null) {
          for (int j = 0, jcount = typeDataMount.Count; j < jcount; j++) {
            tyDataMount = typeDataMount[j];
            if (tyDataMount.tid == cell.mountID && ((int)disPlayType) == tyDataMount.disPlayType) {
              typeMountData.Add(DataMounts[i]);
            }
          }
        }
      }
    }

  }

  /// <summary>
  /// Walks the list from the end and returns the highest index whose mount is unlocked and still
  /// has work left: stars not full, or stars full with a stage below the maximum. Example: index 3
  /// locked, index 2 full at max stage, index 1 missing stars gives 1. If no mount qualifies, the
  /// result is 0. mMount must be non-null.
  /// </summary>
  public int GetFirstCanDo() {
    int index = 0;
    bool haveIndex = false;
    for (int i = typeMountData.Count - 1; i >= 0; i--) {
      if (typeMountData[i] != null) {
        UEHostMount.MountInfo.UnLockMount mountInfo = mMount.GetUnlockMountInfo(typeMountData[i].mountID);
        if (mountInfo != null) {
          if (!mMount.IsMountStarFull(mountInfo) || mMount.IsMountStarFull(mountInfo) && mMount.GetMountMaxStage(mountInfo.MountID) != mountInfo.MountLevel) {
            index = i;
            haveIndex = true;
            break;
          }
        }
      }
    }

    return index;
  }

  /// <summary>
  /// 创建坐骑左侧表格
  /// </summary>
  /// <param name="item"></param>
  /// <param name="index"></param>
  public void OnCreateScrollCell(DlgGridCell item, int index) {
    // Out-of-range or negative indices leave the cell uninitialised instead of throwing.
    DlgMountCell cell = item as DlgMountCell;
    if (cell != null && mountMan != null && index >= 0 && typeMountData != null && typeMountData.Count > index) {
      cell.Init(index, typeMountData[index]);
    }
  }

  /// <summary>
  /// 选中左侧表格事件
  /// </summary>
  /// <param name="cell"></param>
  /// <param name="index"></param>
  public void OnSelectCell(DlgGridCell cell, int index) {

    // Order matters here. preID is captured before SetCurMountID changes the id, so RefreshData
    // can play the right transition tween, and the model is reloaded only when the id really
    // changed. A null or out-of-range index returns without changing the selection.
    if (mountMan == null || mMount == null)
      return;

    int preID = mCurSelMountID;
    FireEffect = false;
    if (typeMountData == null || index < 0 || typeMountData.Count <= index || typeMountData[index] == null) {
      return;
    } else
      SetCurMountID(typeMountData[index].mountID);
    RefreshData(typeMountData[index], preID);

    if (preID != mCurSelMountID)
      this.UpdateViewPort();

    if (mMount == null)
      return;

    // SwitchShapeBtn visibility was just set by SetSwitchShapeBtn inside RefreshData, so
    // activeSelf already reflects the newly selected mount.
    if (SwitchShapeBtn.gameObject.activeSelf && typeMountData[index].mountID != mMount.ActiveMount) {
      SwitchShapeBtn.SetEnable(true);
      SwitchLabel.text = UEGlobal.GetString("MOUNT_SWITCH_NOTACTIVE");
    } else if (SwitchShapeBtn.gameObject.activeSelf && typeMountData[index].mountID == mMount.ActiveMount) {
      SwitchShapeBtn.SetEnable(false);
      SwitchLabel.text = UEGlobal.GetString("MOUNT_SWITCH_ACTIVE");
      mountMan.SetCellData(false);
      mountMan.SetCellData(typeMountData);
    }

    // Recorded only after a successful selection so UpdateCurLeftScroll refreshes the right cell.
    mCurSelectCell = index;

    if (AutoUpgradeCheckBox != null && AutoUpgradeCheckBox.IsChecked())
      AutoUpgradeCheckBox.SetChecked(false);

    SetLimitActiveShow(mCurSelMountID);

    // Restarts the timed-activation countdown for the new mount; if it has no future timestamp,
    // the previous counter is kept.
    UpdateTimeStamp((uint)mCurSelMountID);
  }

  #endregion

  #region 坐骑右侧
  /// <summary>
  /// cellIndex is not passed on; each unlock cell works out its own contents from the mount id.
  /// </summary>
  private void OnInitGridCell(DlgGridCell cell, int cellIndex) {
    DlgMountUnlockCell curCell = cell as DlgMountUnlockCell;
    if (curCell != null) {
      curCell.Init(mCurSelMountID);
    }
  }
  /// <summary>
  /// The switch button appears only on an unlocked page (Reinforce, Break or UpFull) once
  /// MountLevel reaches unlock_stage in the mount config. For example, with unlock_stage 3, level 2
  /// hides it and level 3 shows it. It is disabled and labelled as active when this mount is
  /// already the active one.
  /// </summary>
  private void SetSwitchShapeBtn(UEHostMount.MountInfo.UnLockMount data = null) {
    if (data != null && (mNowPage == PageState.Reinforce || mNowPage == PageState.Break || mNowPage == PageState.UpFull)) {
      if (mMount != null && data.MountLevel >= UEDataUtil.GetMountConfig((UInt32)data.MountID).unlock_stage && SwitchShapeBtn != null) {
        SwitchShapeBtn.gameObject.SetActive(true);
        if (data.MountID == mMount.ActiveMount) {
          SwitchShapeBtn.SetEnable(false);
          SwitchLabel.text = UEGlobal.GetString("MOUNT_SWITCH_ACTIVE");
          mountMan.SetCellData(false);
          mountMan.SetCellData(typeMountData);
        } else {
          SwitchShapeBtn.SetEnable(true);
          SwitchLabel.text = UEGlobal.GetString("MOUNT_SWITCH_NOTACTIVE");
        }
      } else
        SwitchShapeBtn.gameObject.SetActive(false);
    } else
      SwitchShapeBtn.gameObject.SetActive(false);
  }

  /// <summary>
  /// Hides every object in all four page groups before one group is shown again.
  /// </summary>
  private void ClearPage() {
    for (int i = 0; i < LockedGroup.Count; i++) {
      if (LockedGroup[i] != null)
        LockedGroup[i].SetActive(false);
    }
    for (int i = 0; i < ReinforceGroup.Count; i++) {
      if (ReinforceGroup[i] != null)
        ReinforceGroup[i].SetActive(false);
    }
    for (int i = 0; i < BreakGroup.Count; i++) {
      if (BreakGroup[i] != null)
        BreakGroup[i].SetActive(false);
    }
    for (int i = 0; i < UpFullGroup.Count; i++) {
      if (UpFullGroup[i] != null)
        UpFullGroup[i].SetActive(false);
    }
  }

  /// <summary>
  /// Returns when the page is unchanged, so group objects are toggled only on a real transition.
  /// </summary>
  private void SwitchPage(PageState state) {
    if (mNowPage == state)
      return;
    mNowPage = state;
    ClearPage();
    switch (mNowPage) {
    case PageState.Locked:
      for (int i = 0; i < LockedGroup.Count; i++) {
        if (LockedGroup[i] != null)
          LockedGroup[i].SetActive(true);
      }
      break;
    case PageState.Reinforce:
      for (int i = 0; i < ReinforceGroup.Count; i++) {
        if (ReinforceGroup[i] != null)
          ReinforceGroup[i].SetActive(true);
      }
      break;
    case PageState.Break:
      for (int i = 0; i < BreakGroup.Count; i++) {
        if (BreakGroup[i] != null)
          BreakGroup[i].SetActive(true);
      }
      break;
    case PageState.UpFull:
      for (int i = 0; i < UpFullGroup.Count; i++) {
        if (UpFullGroup[i] != null)
          UpFullGroup[i].SetActive(true);
      }
      break;
    }
  }
  /// <summary>
  /// Switches to the locked page first, so the page changes even if the pack set is missing. Then
  /// it fills the unlock grid with three cells and shows UnlockBtn only when CanUnlock allows it.
  /// The battle value from CanUnlock is not shown here.
  /// </summary>
  private void LockedSet(int mountID) {
    if (mountMan == null || mMount == null)
      return;
    SwitchPage(PageState.Locked);
    UEHostPackSet packSet = UEGlobal.GetHostPackSet();
    if (packSet == null)
      return;

    if (unlockGirdView != null) {
      unlockGirdView.Init(unlockCellMaxNum, OnInitGridCell);
      unlockGirdView.UpdateView(0);
    }

    int battle;
    UnlockBtn.active = mountMan.CanUnlock(mountID, out battle);

  }
  /// <summary>
  /// Shows the star-upgrade page for the mount's current stage config. UpgradeBtn is disabled when
  /// stars are full; Tick later sets its enabled state from the bless cooldown alone.
  /// </summary>
  private void UpgradeSet(UEHostMount.MountInfo.UnLockMount data) {
    if (mountMan == null || mMount == null)
      return;
    SwitchPage(PageState.Reinforce);
    MOUNT_STAGE_CONFIG config = mMount.GetMountStageConfigByLevel(data.MountID, data.MountLevel);
    if (config == null)
      return;
    if (mMount.IsMountStarFull(data)) {
      if (UpgradeBtn != null)
        UpgradeBtn.SetEnable(false);
    } else {
      if (UpgradeBtn != null)
        UpgradeBtn.SetEnable(true);
    }

    // Count of the required item, 0 without a pack set, shown as "have/need", for example "3/10".
    // The quick-buy button appears only when short and when the item has a price above 0.
    int haveSum = UEGlobal.GetHostPackSet() == null ? 0 : UEGlobal.GetHostPackSet().GetItemNum((uint)config.up_star_need_item_id, true);
    int needSum = config.up_star_need_item_num;
    DATA_TYPE type;
    MINION_MATERIAL_ESSENCE it = UEGlobal.GetDataMan().GetData((uint)config.up_star_need_item_id, ID_SPACE.ID_SPACE_ESSENCE, out type) as MINION_MATERIAL_ESSENCE;
    if (UpgradeItemIcon != null && it != null) {
      UEUITools.SetSpriteName(UpgradeItemIcon, UIUtility.GetIconName(it.item_prop.icon_path));
    }

    System.Text.StringBuilder sb = new System.Text.StringBuilder();
    sb.AppendFormat("{0}/{1}", haveSum, needSum);

    if (MountUpgradeStone != null)
      MountUpgradeStone.text = sb.ToString();

    if (haveSum < needSum && UEGlobal.GetItemPrice(config.up_star_need_item_id) > 0) {
      BuyUpgradeStone.gameObject.SetActive(true);
    } else {
      BuyUpgradeStone.gameObject.SetActive(false);
    }

    uint moneySum = config.up_star_need_money;
    System.Text.StringBuilder sms = new System.Text.StringBuilder();
    sms.AppendFormat("{0}", moneySum);

    if (MountGold != null)
      MountGold.text = sms.ToString();

    // Battle value is shown with a leading plus, for example "+1200".
    int battleNum = mMount.GetBattleNum(data.MountID);
    System.Text.StringBuilder sbBattle = new System.Text.StringBuilder();
    sbBattle.AppendFormat("+{0}", battleNum.ToString());

    if (BattleNum != null)
      BattleNum.text = sbBattle.ToString();

    // Resets the full-star tween on the attribute list so the upgrade page starts from its default
    // look.
    UEUITools.ResetTween(AttrAddListRoot, fullStarTweenID, true, true);
    SetLimitActiveShow(mCurSelMountID);
  }

  /// <summary>
  /// Shows the break page. The bar is set to Bless/100, for example 35 gives 0.35, unless a flight
  /// animation is running, but mLastBless is always updated so the next EffectFly starts from the
  /// true value.
  /// </summary>
  private void BreakSet(UEHostMount.MountInfo.UnLockMount data) {
    if (mountMan == null || mMount == null)
      return;
    SwitchPage(PageState.Break);
    MOUNT_STAGE_CONFIG config = mMount.GetMountStageConfigByLevel(data.MountID, (UInt32)data.MountLevel);
    if (config == null)
      return;

    if (Bless != null)
      Bless.text = String.Format(UEGlobal.GetString("MOUNT_BLESS"), data.Bless);

    if (ProgressBar != null && !FireEffect) {
      ProgressBar.value = (float)data.Bless / 100.0f;
    }
    mLastBless = (float)data.Bless / 100.0f;

    int haveSum = UEGlobal.GetHostPackSet() == null ? 0 : UEGlobal.GetHostPackSet().GetItemNum(config.break_next_need_item_id, true);
    int needSum = config.break_next_need_item_num;
    DATA_TYPE type;
    MINION_MATERIAL_ESSENCE it = UEGlobal.GetDataMan().GetData(config.break_next_need_item_id, ID_SPACE.ID_SPACE_ESSENCE, out type) as MINION_MATERIAL_ESSENCE;
    if (it != null) {
      UEUITools.SetSpriteName(BreakItemIcon, UIUtility.GetIconName(it.item_prop.icon_path));
    }

    System.Text.StringBuilder sb = new System.Text.StringBuilder();
    sb.AppendFormat("{0}/{1}", haveSum, needSum);

    if (MountBreakStone != null)
      MountBreakStone.text = sb.ToString();

    // Same rule as the upgrade page: quick-buy appears only when items are short and the item is
    // priced.
    if (haveSum < needSum && UEGlobal.GetItemPrice((int)config.break_next_need_item_id) > 0) {
      BuyBreakStone.gameObject.SetActive(true);
    } else {
      BuyBreakStone.gameObject.SetActive(false);
    }

    uint moneySum = config.break_next_need_money;
    System.Text.StringBuilder sms = new System.Text.StringBuilder();
    sms.AppendFormat("{0}", moneySum);

    if (BreakGoldLabel != null)
      BreakGoldLabel.text = sms.ToString();

    RefreshBlessConter();

    SetLimitActiveShow(mCurSelMountID);
  }

  /// <summary>
  /// Shows the full page, resets its tab view to tab 0 and the full-star tween, and writes the
  /// battle value as "+N".
  /// </summary>
  private void upFull(UEHostMount.MountInfo.UnLockMount data) {
    if (mountMan == null || mMount == null)
      return;
    SwitchPage(PageState.UpFull);
    if (tabSwitchView != null) {
      tabSwitchView.Init(OnSelectSwitchCell);
      tabSwitchView.UpdateView(0);
    }
    UEUITools.ResetTween(AttrAddListRoot, fullStarTweenID, true, true);

    int battleNum = mMount.GetBattleNum(data.MountID);
    System.Text.StringBuilder sb = new System.Text.StringBuilder();
    sb.AppendFormat("+{0}", battleNum.ToString());
    if (BattleNum != null)
      BattleNum.text = sb.ToString();

  }

  /// <summary>
  /// Picks the page from the mount state. Null data means locked. Stars not full means upgrade.
  /// Stars full at the maximum stage means full, and stars full below it means break; for example,
  /// full stars at stage 5 of 5 give the full page. Unlocked mounts then refresh the selection and
  /// the stage markers. Every call also hides the equip select dialog, shows the viewport dialog
  /// and updates the switch button.
  /// </summary>
  public void UpdatePage(UEHostMount.MountInfo.UnLockMount data, int mountId = 0) {

    if (mountMan == null || mMount == null)
      return;
    if (data == null) {
      LockedSet(mountId);
    } else {
      if (mMount.IsMountStarFull(data)) {

        if (mMount.GetMountMaxStage(data.MountID) == data.MountLevel) {
          upFull(data);
        } else
          BreakSet(data);
      } else {
        UpgradeSet(data);
      }

      SetCurMountID(data.MountID);
      SetProgressLabel(data.MountID);
    }

    DlgMountEquipSelect dlg = UEGlobal.GetUIMan().GetDialog<DlgMountEquipSelect>();
    if (dlg != null)
      dlg.Hide();

    DlgMountViewPort Viewport = UEGlobal.GetUIMan().GetDialog<DlgMountViewPort>();
    if (Viewport != null)
      Viewport.Show();

    SetSwitchShapeBtn(data);
  }

  /// <summary>
  /// Does nothing when the list has no selected cell (-1).
  /// </summary>
  public void UpdateView() {
    if (ScrollView != null && ScrollView.CurSelectlIndex != -1)
      ScrollView.ReselectCurCell(true);
  }
  #endregion

  #region 右侧 - 按钮事件
  /// <summary>
  /// 坐骑请求抽奖
  /// </summary>
  public void OnButtonLotteryClick() {
    // Opens the mount lottery only when the player level reaches mount_equip_unlock_level;
    // otherwise it shows an error with that level. Without the special config, nothing happens.
    SPECIAL_ID_CONFIG specialIDCfg = UEDataUtil.GetSpecialIDConfig();
    if (specialIDCfg != null) {
      if (specialIDCfg.mount_equip_unlock_level <= UEGlobal.GetHostPlayerLevel()) {
        DlgLottery DlgLottery = UEGlobal.GetUIMan().OpenDialog<DlgLottery>(false);
        if (DlgLottery != null) {
          DlgLottery.ShowLotteryType(DlgLottery.SHOW_LOTTERY_TYPE.MOUNT);
        }
      } else {
        UEGlobal.ShowNotify(String.Format(UEGlobal.GetString("MOUNT_EQUIP_CANNOT_UNLOCK_LEVEL"), specialIDCfg.mount_equip_unlock_level),
                DlgTipMan.MessageType.ERROR);
      }
    }
  }

  /// <summary>
  /// 坐骑属性
  /// </summary>
  public void OnAttrClick() {

  }

  /// <summary>
  /// 坐骑变身
  /// </summary>
  public void OnSwitchShapeClick() {
    // Sends a Call request for the selected mount; user.HostMount is used without a check.
    UEHostUser user = UEGlobal.GetHostUser();
    if (user == null)
      return;
    user.HostMount.RequestMount((int)UEHostMount.MountOp.Call, mCurSelMountID);
  }

  /// <summary>
  /// 坐骑升级
  /// </summary>
  public void OnUpgradeClick() {
    // Returns silently while the bless cooldown is missing or still running, and for locked
    // mounts. Only the level-too-low result is reported locally, with break_next_req_level. Every
    // other check result still sends CmdMountUpgrade.
    if (mountMan == null || mMount == null)
      return;
    UEHostCoolTime coolTimeMan = UEGlobal.GetCoolTimeMan();
    if (coolTimeMan == null)
      return;
    UEHostCoolTime.CoolTime upgradeCoolTime = coolTimeMan.GetCoolTime((int)enumCOOLDOWN_INDEX.COOLDOWN_INDEX_MOUNT_BLESS);
    if (upgradeCoolTime == null || upgradeCoolTime.CurTime > 0)
      return;

    UEHostMount.MountInfo.UnLockMount data = mMount.GetUnlockMountInfo(mCurSelMountID);
    if (data == null)
      return;

    UEHostMount.MountCheckResult res = mMount.CheckMountUpStarCondition(mCurSelMountID, data.MountLevel);
    if (res == UEHostMount.MountCheckResult.MCR_HOST_LEVEL_LOWER) {
      MOUNT_STAGE_CONFIG config = mMount.GetMountStageConfigByLevel(mCurSelMountID, data.MountLevel);
      if (config == null)
        return;
      UEGlobal.ShowNotify(String.Format(UEGlobal.GetString("MOUNT_UPGRADE_LEVEL_LOWER"), config.break_next_req_level),
              DlgTipMan.MessageType.ERROR);
      return;
    }
    UEC2SCmd.CmdMountUpgrade(mCurSelMountID);
  }

  /// <summary>
  /// 坐骑突破
  /// </summary>
  public void OnBreakClick() {
    // Only the break cooldown is checked locally; item and money counts are not checked before
    // CmdMountBreak is sent.
    UEHostCoolTime coolTimeMan = UEGlobal.GetCoolTimeMan();
    if (coolTimeMan == null)
      return;
    UEHostCoolTime.CoolTime upgradeCoolTime = coolTimeMan.GetCoolTime((int)enumCOOLDOWN_INDEX.COOLDOWN_INDEX_MOUNT_BREAK);
    if (upgradeCoolTime == null || upgradeCoolTime.CurTime > 0)
      return;
    UEC2SCmd.CmdMountBreak(mCurSelMountID);
  }

  /// <summary>
  /// 自动消耗
  /// </summary>
  /// <param name="isChecked"></param>
  public void OnAutoUpgradeChecked(bool isChecked) {
    // Serves both the checkbox and Tick's repeat. The level check runs even when unchecking and
    // clears the box on failure. When checked, it stops on full stars, on too little money or on
    // too few items (for example 9 of 10 needed). Otherwise it sends one upgrade and stamps
    // mLastAutoUpgrade, so Tick fires again after MOUNTAUTOUPGRADETIME. data is dereferenced
    // without a null check.
    if (mountMan == null || mMount == null)
      return;

    UEHostMount.MountInfo.UnLockMount data = mMount.GetUnlockMountInfo(mCurSelMountID);
    MOUNT_STAGE_CONFIG config = mMount.GetMountStageConfigByLevel(mCurSelMountID, data.MountLevel);
    if (config == null)
      return;
    UEHostMount.MountCheckResult res = mMount.CheckMountUpStarCondition(mCurSelMountID, data.MountLevel);
    if (res == UEHostMount.MountCheckResult.MCR_HOST_LEVEL_LOWER) {
      AutoUpgradeCheckBox.SetChecked(false);
      UEGlobal.ShowNotify(String.Format(UEGlobal.GetString("MOUNT_UPGRADE_LEVEL_LOWER"), config.break_next_req_level),
              DlgTipMan.MessageType.ERROR);
      return;
    }
    UEHostTreasure host_treasure = UEGlobal.GetHostTreasure();
    if (host_treasure == null)
      return;
    UEHostPackSet packSet = UEGlobal.GetHostPackSet();
    if (packSet == null)
      return;

    if (AutoUpgradeCheckBox == null)
      return;
    if (!isChecked) {
      return;
    }

    if (mMount.IsMountStarFull(data)) {
      AutoUpgradeCheckBox.SetChecked(false);
      mLastAutoUpgrade = 0;
    } else if (!mMount.IsMountStarFull(data)) {
      if (!host_treasure.CheckMoney(config.up_star_need_money)) {
        UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_UPGRADE_MONEY_LESS"), DlgTipMan.MessageType.ERROR);
        AutoUpgradeCheckBox.SetChecked(false);
        mLastAutoUpgrade = 0;
      } else if (packSet.GetItemNum((uint)config.up_star_need_item_id, true) < config.up_star_need_item_num) {
        UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_UPGRADE_ITEM_LESS"), DlgTipMan.MessageType.ERROR);
        AutoUpgradeCheckBox.SetChecked(false);
        mLastAutoUpgrade = 0;
      } else {
        UEC2SCmd.CmdMountUpgrade(mCurSelMountID);
        mLastAutoUpgrade = BelraVex.BelraVexRoot.RealTime.RealTime;
      }
    }
  }

  /// <summary>
  /// 坐骑解锁
  /// </summary>
  public void OnUnlockClick() {
    // Sends the unlock request with no local check.
    UEC2SCmd.CmdMountUnlock(mCurSelMountID);
  }

  public void OnCreateStarGridCell(DlgGridCell item, int index) {
    DlgMountStarCell cell = item as DlgMountStarCell;
    // Ignores indices outside mountMan.mStarsCells.
    if (cell != null && mountMan.mStarsCells.Count > 0 && mountMan.mStarsCells.Count > index && index >= 0) {
      cell.Init(index, mountMan.mStarsCells[index]);
    }
  }

  public void OnCreateBreakAttributeCell(DlgGridCell cell, int index) {
    DlgBreakAttributeCell displayCell = cell as DlgBreakAttributeCell;
    if (displayCell != null && mountMan != null) {
      // No index check here; this relies on the grid being built with BreakAttributeCells.Count,
      // as RefreshBreakAttributeCells does.
      displayCell.Init(mountMan.BreakAttributeCells[index]);
    }
  }

  public void OnSelectSwitchCell(DlgGridCell cell, int index) {
    // Tab 0 shows the stars and tab 1 the equip properties; each view is hidden on the other tab.
    if (StarGridView != null && MountEquipPropScrollView != null) {
      StarGridView.Show(index == 0);
      MountEquipPropScrollView.Show(index == 1);
    }
  }

  /// <summary>
  /// When shown, it rebuilds the star and break-attribute grids. If break attributes exist, it uses
  /// the tab view with titles from the keys MOUNT_ATTRIBUTE_TAB0 and MOUNT_ATTRIBUTE_TAB1 and keeps
  /// the previously selected tab (0 if none). Otherwise it shows the plain title and hides equip
  /// properties. When hidden, it hides all four attribute views.
  /// </summary>
  public void RefreshAttributeView(int id, bool isShow) {
    if (isShow) {
      RefreshStarCells(id);
      bool hasBreakAttribute = RefreshBreakAttributeCells(id);

      if (AttributeTabView != null && AttributeTitleNode != null) {
        if (hasBreakAttribute) {
          AttributeTabView.Show();
          AttributeTitleNode.Show(false);
          string[] title = new string[2];

          for (int i = 0; i < title.Length; i++) {
            title[i] = UEGlobal.GetString("MOUNT_ATTRIBUTE_TAB" + i);
          }

          AttributeTabView.Init(title, OnSelectAttributeCell);

          int index = AttributeTabView.CurSelectlIndex == -1 ? 0 : AttributeTabView.CurSelectlIndex;
          AttributeTabView.UpdateView(index);
        } else {
          AttributeTabView.Show(false);
          AttributeTitleNode.Show(true);
          if (MountEquipPropScrollView != null) {
            MountEquipPropScrollView.Show(false);
          }
        }
      }
    }
    else
    {
      if (AttributeTabView != null) {
        AttributeTabView.Show(false);

      }

      if (AttributeTitleNode != null) {
        AttributeTitleNode.Show(false);
      }

      if (BreakAttributeView != null) {
        BreakAttributeView.Show(false);
      }

      if (MountEquipPropScrollView != null) {
        MountEquipPropScrollView.Show(false);
      }
    }
  }

  /// <summary>
  /// Index 0 shows stars, 1 break attributes and 2 equip properties; each view is hidden for the
  /// other indices.
  /// </summary>
  private void OnSelectAttributeCell(DlgGridCell cell, int index) {
    if (StarGridView != null) {
      StarGridView.Show(index == 0);
    }

    if (BreakAttributeView != null) {
      BreakAttributeView.Show(index == 1);
    }

    if (MountEquipPropScrollView != null) {
      MountEquipPropScrollView.Show(index == 2);
    }
  }

  /// <summary>
  /// mountMan fills mStarsCells for the id before the grid is rebuilt; UpdateView(-1) shows the
  /// grid without selecting a cell.
  /// </summary>
  public void RefreshStarCells(int id) {
    if (mountMan != null && mountMan.mStarsCells != null && StarGridView != null) {
      mountMan.SetCellStarInfo(id);
      StarGridView.Clear();
      StarGridView.Init(mountMan.mStarsCells.Count, OnCreateStarGridCell);
      StarGridView.UpdateView(-1);
    }
  }

  /// <summary>
  /// Returns whether the mount has any break attributes; it returns false when a manager, list or
  /// view is missing, which makes RefreshAttributeView fall back to the plain title.
  /// </summary>
  public bool RefreshBreakAttributeCells(int id) {
    if (mountMan != null && mountMan.BreakAttributeCells != null && BreakAttributeView != null) {
      mountMan.SetBreakAttributeCellInfo(id);
      BreakAttributeView.Clear();
      BreakAttributeView.Init(mountMan.BreakAttributeCells.Count, OnCreateBreakAttributeCell);
      BreakAttributeView.UpdateView(-1);
      return mountMan.BreakAttributeCells.Count != 0;
    }

    return false;
  }

  /// <summary>
  /// Rebuilds the property list from mountMan.ShowPropsList and shows NoMountEquipTip only when
  /// that list is empty.
  /// </summary>
  public void RefreshMountEquipCells(int id) {
    if (mountMan != null && MountEquipPropScrollView != null && NoMountEquipTip != null) {
      mountMan.SetMountEquipProp(id);

      MountEquipPropScrollView.Clear();

      MountEquipPropScrollView.Init(mountMan.ShowPropsList.Count, OnCreateMountequipCell, null);

      MountEquipPropScrollView.UpdateView(-1);

      NoMountEquipTip.gameObject.SetActive(mountMan.ShowPropsList.Count <= 0);
    }
  }

  /// <summary>
  /// Writes one property string into the cell's first UILabel component; indices beyond the list
  /// are skipped.
  /// </summary>
  public void OnCreateMountequipCell(DlgGridCell item, int index) {
    if (item._cellComponents != null && item._cellComponents.Length > 0) {
      UILabel label = item.GetCellComponent<UILabel>(0);
      if (label != null && mountMan != null && mountMan.ShowPropsList.Count > index) {
        label.text = mountMan.ShowPropsList[index];
      }
    }
  }

  public void RefeshMountEquipSlot(int id) {
    if (mountMan != null && MountEquipSlotGridView != null) {
      MountEquipSlotGridView.Clear();
      // Slot count is fixed at three; the id only matters through mCurSelMountID in the cell
      // callback.
      MountEquipSlotGridView.Init(3, OnCreateMountEquipSlotCell, this.OnSelectMountEquipSlotCell);//3: 默认孔数
      MountEquipSlotGridView.UpdateView(-1);
    }
  }

  public void OnCreateMountEquipSlotCell(DlgGridCell item, int index) {
    // Only slots with a quality entry are initialised. An empty slot (equip id 0 or less) gets a
    // red point when something can be equipped, a filled slot never does, and a locked mount shows
    // no point and gem 0.
    DlgMountEquipSlotItem slot = item.GetComponent<DlgMountEquipSlotItem>();
    if (slot != null && mMount.GetMountEquipSlotQuilty(mCurSelMountID, false) != null
        && mMount.GetMountEquipSlotQuilty(mCurSelMountID, false).Count > index) {
      slot.Init(index, (int)mMount.GetMountEquipSlotQuilty(mCurSelMountID, false)[index]);
      UEHostMount.MountInfo.UnLockMount mountInfo = mMount.GetUnlockMountInfo(mCurSelMountID);
      if (mountInfo != null) {
        if (mountInfo.MountEquipId[index] <= 0) {
          item.ShowRedPoint(mountMan.CanEquipInMountAboutSlot(mCurSelMountID, false), DlgButton.RedPointType.Red);
        } else {
          item.ShowRedPoint(false, DlgButton.RedPointType.Red);
        }

        slot.SetGemId((uint)mountInfo.MountEquipId[index]);
      } else {
        item.ShowRedPoint(false, DlgButton.RedPointType.Red);
        slot.SetGemId(0);
      }

      slot.SetInlayFlag(mountMan.CanEquipInMountAboutSlot(mCurSelMountID, false));
      slot.SetUnlayClickHandler(UnlayHandler);
    }
  }

  /// <summary>
  /// Slot index comes from the slot item's unlay click; the unload request targets the selected
  /// mount.
  /// </summary>
  private void UnlayHandler(int slot) {
    UEC2SCmd.MountUnLoadEquip(mCurSelMountID, slot);
  }
  /// <summary>
  /// Opens the equip select tip for the clicked slot only when mountMan reports something
  /// equippable for this mount.
  /// </summary>
  public void OnSelectMountEquipSlotCell(DlgGridCell item, int index) {
    if (mountMan.CanEquipInMountAboutSlot(mCurSelMountID, true)) {
      DlgMountEquipSelect tip = UEGlobal.GetUIMan().GetDialog<DlgMountEquipSelect>();
      if (tip != null) {
        tip.Init(index, mCurSelMountID);
        tip.Show();
      }
    }
  }

  #endregion

  #region UI刷新

  /// <summary>
  /// Updates the page, plays the transition tween relative to preID, then rebuilds the flight
  /// carrier: all EffectNode children, the old carrier included, are destroyed and a new hidden one
  /// is created. The loop effect stays on only on the break page for a mount not at max stage. An
  /// unlocked cell without mount info returns before any of this.
  /// </summary>
  private void RefreshData(MountCell cell, int preID = 0) {
    if (mountMan == null || mMount == null)
      return;

    if (cell.islock) {
      UpdatePage(null, cell.mountID);
    } else {
      UEHostMount.MountInfo.UnLockMount data = mMount.GetUnlockMountInfo(cell.mountID);
      if (data == null)
        return;
      UpdatePage(data);
    }

    UITweenPlay(cell.mountID, preID);

    UEMonoTools.DestroyAllChildren(EffectNode, false);
    UIManager mUIMan = UEGlobal.GetUIMan();
    if (mUIMan != null && EffectNode != null && JINGYANEFFECT != null) {
      mBreakEffectNodeBegin = UEMonoTools.NewGameObject();
      mBreakEffectNodeBegin.transform.parent = EffectNode.transform;
      mBreakEffectNodeBegin.transform.localPosition = Vector3.zero;
      mBreakEffectNodeBegin.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
      mBreakEffectNodeBegin.layer = 16;
      if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.MOUNT))
        mUIMan.AddEffect(JINGYANEFFECT, mBreakEffectNodeBegin.transform);
      mBreakEffectNodeBegin.SetActive(false);
      if (mBreakLoopEffectNode != null) {
        if (mNowPage == PageState.Break && !cell.isMaxStage)
          mBreakLoopEffectNode.SetActive(true);
        else
          mBreakLoopEffectNode.SetActive(false);
      }
    }
  }

  /// <summary>
  /// 设置当前选择的ID及其他需要刷新的值
  /// </summary>
  /// <param name="id"></param>
  public void SetCurMountID(int id) {
    // Equip slots are rebuilt for every mount; attribute and equip property views are filled only
    // for unlocked mounts and hidden for locked ones.
    mCurSelMountID = id;
    RefeshMountEquipSlot(id);

    if (mMount.GetUnlockMountInfo(id) != null) {
      this.RefreshAttributeView(id, true);
      this.RefreshMountEquipCells(id);
    } else
      this.RefreshAttributeView(id, false);
  }

  /// <summary>
  /// Rebuilds the list with the cached filter and reselects the current mount's new index, or 0 if
  /// it is no longer listed.
  /// </summary>
  public void UpdateLeftScroll() {
    if (ScrollView != null) {
      mountMan.SetCellData(true);
      RefreshCacheData(cachedDisPlayType);
      mountMan.SetCellData(typeMountData, true);
      ScrollView.Init(typeMountData.Count, OnCreateScrollCell, OnSelectCell);
      ScrollView.UpdateView(GetCurSelectIndex());
    }
  }

  /// <summary>
  /// 当前选中节点CELL刷新
  /// </summary>
  public void UpdateCurLeftScroll() {
    // Re-initialises only the selected cell, skipping it when mCurSelectCell is outside
    // typeMountData.
    DlgGridCell gridCell = ScrollView.GetCell(mCurSelectCell);
    if (gridCell != null) {
      DlgMountCell cell = gridCell as DlgMountCell;

      if (cell != null && typeMountData != null && typeMountData.Count > mCurSelectCell && mCurSelectCell >= 0
              && typeMountData[mCurSelectCell] != null) {
        cell.Init(mCurSelectCell, typeMountData[mCurSelectCell]);
      }
    }
  }

  /// <summary>
  /// Returns the first index holding mCurSelMountID, or 0 when it is not listed.
  /// </summary>
  public int GetCurSelectIndex() {
    if (typeMountData != null) {
      for (int i = 0; i < typeMountData.Count; i++) {
        if (typeMountData[i] != null && mCurSelMountID == typeMountData[i].mountID) {
          return i;
        }
      }
    }

    return 0;
  }

  /// <summary>
  /// 更新坐骑所展示的模型
  /// </summary>
  public void UpdateViewPort() {
    // Passes the scale and y offset from the matching entry in mMountXmlData; without a match the
    // viewport keeps its current model.
    if (MountViewPort != null) {
      for (int i = 0; i < mountMan.mMountXmlData.Count; i++) {
        if (mountMan.mMountXmlData[i].tid == mCurSelMountID) {
          MountViewPort.SetMountID(mCurSelMountID, mountMan.mMountXmlData[i].scale, mountMan.mMountXmlData[i].yOffset);
          break;
        }
      }
    }
  }

  /// <summary>
  /// Counters take milliseconds, so a 0.016 s frame adds 16. At that rate the red-point check runs
  /// about every 31 frames (500 ms) and the bless refresh about every 63 frames (1000 ms).
  /// </summary>
  protected override void Tick() {
    base.Tick();
    if (mCounterForRedPoint != null
            && mCounterForRedPoint.IncCounter((uint)(Time.deltaTime * 1000))) {
      CheckRedPoint();
      mCounterForRedPoint.Reset(false);
    }

    if (mCounterForBless != null
            && mCounterForBless.IncCounter((uint)(Time.deltaTime * 1000))) {
      RefreshBlessConter();
      mCounterForBless.Reset(false);
    }

    // Flight timeline, measured from mFlyBegin. Up to 0.25 s, only the Bezier move from EffectFly
    // runs. From 0.25 s to 0.45 s, the bar grows and the carrier heads for the second target.
    // After 0.45 s, the carrier is hidden and returned to EffectNode and the bar is set to
    // mLastBless; while FireEffect stays true, this last branch repeats each frame.
    if (FireEffect) {
      if (Time.realtimeSinceStartup - mFlyBegin > 0.25f && Time.realtimeSinceStartup - mFlyBegin <= 0.45f) {
        mProgressInrc = true;
        mFireSecond = true;
      } else if (Time.realtimeSinceStartup - mFlyBegin > 0.45f) {
        mProgressInrc = false;
        mFireSecond = false;
        if (mBreakEffectNodeBegin != null) {
          mBreakEffectNodeBegin.SetActive(false);
          mBreakEffectNodeBegin.transform.position = EffectNode.transform.position;
          ProgressBar.value = mLastBless;
        }
      } else
        mProgressInrc = false;

      if (mProgressInrc) {
        // Frame-rate independent fill. With mBlessDelta 1.0 per second, the 0.2 s window adds
        // about 0.2 to the bar.
        ProgressBar.value += mBlessDelta * Time.deltaTime;
        if (mFireSecond) {
          // iTween.MoveTo is issued each frame of the window toward EndSecond with a 0.2 s
          // duration.
          iTween.MoveTo(mBreakEffectNodeBegin, mBreakEffectNodeEndSecond.transform.position, 0.2f);
          if (EffectNodeProgressBar != null) {
            EffectNodeProgressBar.SetActive(true);
          }
        }

      }
    }

    // Two seconds after a successful break, the page is rebuilt only when stars are no longer full
    // (the next stage's upgrade page); the model and list cell are always refreshed.
    if (mFireBreak && Time.realtimeSinceStartup - mFireBreakTime > 2.0f) {
      UEHostMount.MountInfo.UnLockMount data = mMount.GetUnlockMountInfo(mCurSelMountID);
      if (data != null && !mMount.IsMountStarFull(data))
        UpdatePage(data);
      UpdateViewPort();
      UpdateCurLeftScroll();
      mFireBreak = false;
      mFireBreakTime = 0;
    }
    // The button is enabled exactly when the bless cooldown exists and has reached 0; SetEnable is
    // called only when that state changes.
    if (UpgradeBtn.IsShow()) {
      UEHostCoolTime coolTimeMan = UEGlobal.GetCoolTimeMan();
      if (coolTimeMan != null) {
        bool canUseUpgrade = false;
        UEHostCoolTime.CoolTime upgradeCoolTime = coolTimeMan.GetCoolTime((int)enumCOOLDOWN_INDEX.COOLDOWN_INDEX_MOUNT_BLESS);
        if (upgradeCoolTime != null && upgradeCoolTime.CurTime == 0) {
          canUseUpgrade = true;
        }

        if (UpgradeBtn.IsEnable() != canUseUpgrade) {
          UpgradeBtn.SetEnable(canUseUpgrade);
        }
      }
    }

    if (BreakBtn.IsShow()) {
      UEHostCoolTime coolTimeMan = UEGlobal.GetCoolTimeMan();
      if (coolTimeMan != null) {
        bool canUseBreak = false;
        UEHostCoolTime.CoolTime breakCoolTime = coolTimeMan.GetCoolTime((int)enumCOOLDOWN_INDEX.COOLDOWN_INDEX_MOUNT_BREAK);
        if (breakCoolTime != null && breakCoolTime.CurTime == 0) {
          canUseBreak = true;
        }

        if (BreakBtn.IsEnable() != canUseBreak) {
          BreakBtn.SetEnable(canUseBreak);
        }
      }
    }

    // Remaining whole seconds are (period - counter) / 1000; for example, period 90000 with
    // counter 30500 shows 59. Once full, the timed-activation button and container are hidden and
    // the counter is dropped.
    if (this.mCounter != null && !this.mCounter.IsFull()) {
      this.mCounter.IncCounter(UEGlobal.GetTickTime());
      int displayTime = (int)((this.mCounter.period - this.mCounter.counter) / 1000);
      LimitActiveContentLabel.text = string.Format(UEGlobal.GetString("MOUNT_TIMELIMITCONTENT"), UIUtility.TimeToString(displayTime));
    } else if (this.mCounter != null && this.mCounter.IsFull()) {
      LimitTimeActiveBtn.gameObject.SetActive(false);
      LimitTimeObj.SetActive(false);
      this.mCounter = null;
    }

    // Repeats auto-upgrade at most once per MOUNTAUTOUPGRADETIME of RealTime while the box stays
    // checked.
    if (AutoUpgradeCheckBox != null && AutoUpgradeCheckBox.IsChecked() &&
            BelraVex.BelraVexRoot.RealTime.RealTime - mLastAutoUpgrade > MOUNTAUTOUPGRADETIME) {
      OnAutoUpgradeChecked(true);
    }
  }

  /// <summary>
  /// Seconds between automatic upgrade requests; public, so it can be tuned on the prefab.
  /// </summary>
  public float MOUNTAUTOUPGRADETIME = 0.2f;

  #endregion

  /// <summary>
  /// 操作坐骑错误提示tip
  /// </summary>
  /// <param name="type"></param>
  public void ShowMsgTip(int type) {
    // Codes 1 to 5 select a message and a tip type; any other code shows nothing.
    if (type == 1) {
      UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_BREAK_FAIL"), DlgTipMan.MessageType.SUCCES);
    } else if (type == 2) {
      UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_UPGRADE_FAIL"), DlgTipMan.MessageType.ERROR);
    } else if (type == 3) {
      UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_BREAK_SUCCEED"), DlgTipMan.MessageType.SPECIAL);
    } else if (type == 4) {
      UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_UPGRADE_SUCCEED"), DlgTipMan.MessageType.SUCCES);
    } else if (type == 5) {
      UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_UNLOCK_SUCCEED"), DlgTipMan.MessageType.SPECIAL);
    }
  }
  public void UpdateSwitchBtn(int id) {
    // Acts only when the id is the selected mount: the button is shown as active and the list is
    // rebuilt.
    if (id == mCurSelMountID) {
      SwitchShapeBtn.SetEnable(false);
      SwitchLabel.text = UEGlobal.GetString("MOUNT_SWITCH_ACTIVE");
      UpdateLeftScroll();
    }
  }

  public void UpdateTimeLimitBtn(uint id) {
    // Acts only for the selected mount. A future timestamp disables the button, shows the
    // countdown text, restarts the counter and rebuilds the list. A timestamp of 0 hides the
    // button and container instead.
    if (mountMan == null || mMount == null)
      return;
    uint timeStamp = mMount.GetActiveTimeStamp(id);
    if (id == mCurSelMountID && timeStamp > 0) {
      this.LimitTimeActiveBtn.SetEnable(false);
      LimitActiveTitleLabel.gameObject.SetActive(false);
      LimitActiveContentLabel.gameObject.SetActive(true);
      this.UpdateTimeStamp(id);
      mountMan.SetCellData(false);
      mountMan.SetCellData(typeMountData);
      this.UpdateLeftScroll();
    } else if (id == mCurSelMountID && timeStamp == 0) {
      LimitTimeActiveBtn.gameObject.SetActive(false);
      LimitTimeObj.SetActive(false);
      this.UpdateTimeStamp(id);
      this.UpdateLeftScroll();
    }
  }
  /// <summary>
  /// Plays tween 2, then restarts the star effect on each star cell whose data index equals index.
  /// </summary>
  public void FireUpgradeEffect(int index) {
    UEUITools.PlayTween(this, 2, true);

    List<DlgGridCell> cells = StarGridView.GetCellList();
    for (int i = 0; i < cells.Count; i++) {
      DlgMountStarCell starCell = cells[i].GetComponent<DlgMountStarCell>();
      if (starCell != null && starCell.Data.index == index) {
        starCell.FreeEffect();
        starCell.FireStarEffect();
      }
    }
  }
  /// <summary>
  /// Old break effects under BreakEffectNode are cleared before a fresh one is added, so repeated
  /// breaks do not stack effects.
  /// </summary>
  public void FireBreakEffect() {
    UIManager mUIMan = UEGlobal.GetUIMan();
    if (mUIMan == null)
      return;
    if (BreakEffectNode != null) {
      UEMonoTools.DestroyAllChildren(BreakEffectNode, false);
      if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.MOUNT))
        mUIMan.AddEffect(BREAKEFFECT, BreakEffectNode.transform);
    }
  }
  /// <summary>
  /// 停止英雄池特效
  /// </summary>
  public void StopLoopEffect() {
    // Does nothing without EffectNode; mBreakLoopEffectNode is used without a check. After the
    // tweens and success message, it arms the two-second delayed refresh in Tick.
    if (EffectNode != null) {
      mBreakLoopEffectNode.SetActive(false);
      UIManager mUIMan = UEGlobal.GetUIMan();
      if (mUIMan == null)
        return;
      PlayTweenBack();
      ShowMsgTip(3);
      mFireBreakTime = Time.realtimeSinceStartup;
      mFireBreak = true;
    }
  }
  /// <summary>
  /// 升阶字体动画播放
  /// </summary>
  public void PlayTweenBack() {
    // Reverses the full-star tween and plays the break-success tween forward.
    UEUITools.PlayTween(this, fullStarTweenID, false);
    UEUITools.PlayTween(this, BreakOkTweenID, true);
  }

  /// <summary>
  /// Works from mCurSelMountID. It picks a marker layout with GetMountShineResult, shows only that
  /// ProgressRoot entry, and sets the markers: stage 1, unlock_stage, activate_effect_stage
  /// (four-marker layout only) and the maximum stage. On the locked page, every marker is shown
  /// unreached. On other pages, stage 1 is reached and each later marker is reached once MountLevel
  /// gets there.
  /// </summary>
  public void SetProgressLabel(int mountID) {
    MOUNTPROGRESS isShine = GetMountShineResult();
    MOUNT_CONFIG xmlConfig = UEDataUtil.GetMountConfig((uint)mCurSelMountID);
    if (xmlConfig == null)
      return;
    // Four-marker layout, used when an activation stage exists below the maximum.
    if (isShine == MOUNTPROGRESS.MOUNTPROGRESS_FOUR) {
      ProgressRoot[0].SetActive(false);
      ProgressRoot[1].SetActive(false);
      ProgressRoot[2].SetActive(true);
      if (mNowPage == PageState.Locked) {
        ProgressRootSprite3[0].gameObject.SetActive(true);
        ProgressRootSprite3[2].gameObject.SetActive(true);
        ProgressRootSprite3[4].gameObject.SetActive(true);
        ProgressRootSprite3[6].gameObject.SetActive(true);
        ProgressRootSprite3[1].gameObject.SetActive(false);
        ProgressRootSprite3[3].gameObject.SetActive(false);
        ProgressRootSprite3[5].gameObject.SetActive(false);
        ProgressRootSprite3[7].gameObject.SetActive(false);

        ProgressRootLabel3[0].gameObject.SetActive(true);
        ProgressRootLabel3[2].gameObject.SetActive(true);
        ProgressRootLabel3[4].gameObject.SetActive(true);
        ProgressRootLabel3[6].gameObject.SetActive(true);
        ProgressRootLabel3[1].gameObject.SetActive(false);
        ProgressRootLabel3[3].gameObject.SetActive(false);
        ProgressRootLabel3[5].gameObject.SetActive(false);
        ProgressRootLabel3[7].gameObject.SetActive(false);

        ProgressRootSprite3[0].text = "1";
        ProgressRootSprite3[2].text = xmlConfig.unlock_stage.ToString();
        ProgressRootSprite3[4].text = xmlConfig.activate_effect_stage.ToString();
        ProgressRootSprite3[6].text = mMount.GetMountMaxStage(mCurSelMountID).ToString();
      } else {
        ProgressRootSprite3[0].gameObject.SetActive(false);
        ProgressRootSprite3[1].gameObject.SetActive(true);
        ProgressRootLabel3[0].gameObject.SetActive(false);
        ProgressRootLabel3[1].gameObject.SetActive(true);
        UEHostMount.MountInfo.UnLockMount data = mMount.GetUnlockMountInfo(mCurSelMountID);
        if (data == null)
          return;
        // At the maximum stage, all four markers use their reached form.
        if (data.MountLevel == mMount.GetMountMaxStage(mCurSelMountID)) {
          ProgressRootSprite3[2].gameObject.SetActive(false);
          ProgressRootSprite3[4].gameObject.SetActive(false);
          ProgressRootSprite3[6].gameObject.SetActive(false);
          ProgressRootLabel3[2].gameObject.SetActive(false);
          ProgressRootLabel3[4].gameObject.SetActive(false);
          ProgressRootLabel3[6].gameObject.SetActive(false);
          ProgressRootSprite3[3].gameObject.SetActive(true);
          ProgressRootSprite3[5].gameObject.SetActive(true);
          ProgressRootSprite3[7].gameObject.SetActive(true);
          ProgressRootLabel3[3].gameObject.SetActive(true);
          ProgressRootLabel3[5].gameObject.SetActive(true);
          ProgressRootLabel3[7].gameObject.SetActive(true);

          ProgressRootSprite3[1].text = "1";
          ProgressRootSprite3[3].text = xmlConfig.unlock_stage.ToString();
          ProgressRootSprite3[5].text = xmlConfig.activate_effect_stage.ToString();
          ProgressRootSprite3[7].text = mMount.GetMountMaxStage(mCurSelMountID).ToString();
        } else if (data.MountLevel >= xmlConfig.activate_effect_stage) {
          ProgressRootSprite3[2].gameObject.SetActive(false);
          ProgressRootSprite3[4].gameObject.SetActive(false);
          ProgressRootSprite3[6].gameObject.SetActive(true);
          ProgressRootLabel3[2].gameObject.SetActive(false);
          ProgressRootLabel3[4].gameObject.SetActive(false);
          ProgressRootLabel3[6].gameObject.SetActive(true);
          ProgressRootSprite3[3].gameObject.SetActive(true);
          ProgressRootSprite3[5].gameObject.SetActive(true);
          ProgressRootSprite3[7].gameObject.SetActive(false);
          ProgressRootLabel3[3].gameObject.SetActive(true);
          ProgressRootLabel3[5].gameObject.SetActive(true);
          ProgressRootLabel3[7].gameObject.SetActive(false);

          ProgressRootSprite3[1].text = "1";
          ProgressRootSprite3[3].text = xmlConfig.unlock_stage.ToString();
          ProgressRootSprite3[5].text = xmlConfig.activate_effect_stage.ToString();
          ProgressRootSprite3[6].text = mMount.GetMountMaxStage(mCurSelMountID).ToString();
        } else if (data.MountLevel >= xmlConfig.unlock_stage) {
          ProgressRootSprite3[2].gameObject.SetActive(false);
          ProgressRootSprite3[4].gameObject.SetActive(true);
          ProgressRootSprite3[6].gameObject.SetActive(true);
          ProgressRootLabel3[2].gameObject.SetActive(false);
          ProgressRootLabel3[4].gameObject.SetActive(true);
          ProgressRootLabel3[6].gameObject.SetActive(true);
          ProgressRootSprite3[3].gameObject.SetActive(true);
          ProgressRootSprite3[5].gameObject.SetActive(false);
          ProgressRootSprite3[7].gameObject.SetActive(false);
          ProgressRootLabel3[3].gameObject.SetActive(true);
          ProgressRootLabel3[5].gameObject.SetActive(false);
          ProgressRootLabel3[7].gameObject.SetActive(false);

          ProgressRootSprite3[1].text = "1";
          ProgressRootSprite3[3].text = xmlConfig.unlock_stage.ToString();
          ProgressRootSprite3[4].text = xmlConfig.activate_effect_stage.ToString();
          ProgressRootSprite3[6].text = mMount.GetMountMaxStage(mCurSelMountID).ToString();
        } else {
          ProgressRootSprite3[2].gameObject.SetActive(true);
          ProgressRootSprite3[4].gameObject.SetActive(true);
          ProgressRootSprite3[6].gameObject.SetActive(true);
          ProgressRootLabel3[2].gameObject.SetActive(true);
          ProgressRootLabel3[4].gameObject.SetActive(true);
          ProgressRootLabel3[6].gameObject.SetActive(true);
          ProgressRootSprite3[3].gameObject.SetActive(false);
          ProgressRootSprite3[5].gameObject.SetActive(false);
          ProgressRootSprite3[7].gameObject.SetActive(false);
          ProgressRootLabel3[3].gameObject.SetActive(false);
          ProgressRootLabel3[5].gameObject.SetActive(false);
          ProgressRootLabel3[7].gameObject.SetActive(false);

          ProgressRootSprite3[1].text = "1";
          ProgressRootSprite3[2].text = xmlConfig.unlock_stage.ToString();
          ProgressRootSprite3[4].text = xmlConfig.activate_effect_stage.ToString();
          ProgressRootSprite3[6].text = mMount.GetMountMaxStage(mCurSelMountID).ToString();
        }
      }
    } else if (isShine == MOUNTPROGRESS.MOUNTPROGRESS_NOSHINE) {
      ProgressRoot[0].SetActive(true);
      ProgressRoot[1].SetActive(false);
      ProgressRoot[2].SetActive(false);
      if (mNowPage == PageState.Locked) {
        ProgressRootSprite1[0].gameObject.SetActive(true);
        ProgressRootSprite1[2].gameObject.SetActive(true);
        ProgressRootSprite1[4].gameObject.SetActive(true);
        ProgressRootSprite1[1].gameObject.SetActive(false);
        ProgressRootSprite1[3].gameObject.SetActive(false);
        ProgressRootSprite1[5].gameObject.SetActive(false);

        ProgressRootLabel1[0].gameObject.SetActive(true);
        ProgressRootLabel1[2].gameObject.SetActive(true);
        ProgressRootLabel1[4].gameObject.SetActive(true);
        ProgressRootLabel1[1].gameObject.SetActive(false);
        ProgressRootLabel1[3].gameObject.SetActive(false);
        ProgressRootLabel1[5].gameObject.SetActive(false);

        ProgressRootSprite1[0].text = "1";
        ProgressRootSprite1[2].text = xmlConfig.unlock_stage.ToString();
        ProgressRootSprite1[4].text = mMount.GetMountMaxStage(mCurSelMountID).ToString();
      } else {
        ProgressRootSprite1[0].gameObject.SetActive(false);
        ProgressRootSprite1[1].gameObject.SetActive(true);
        ProgressRootLabel1[0].gameObject.SetActive(false);
        ProgressRootLabel1[1].gameObject.SetActive(true);
        UEHostMount.MountInfo.UnLockMount data = mMount.GetUnlockMountInfo(mCurSelMountID);
        if (data == null)
          return;
        // Same reached and unreached rules as the four-marker layout, without the activation
        // marker.
        if (data.MountLevel == mMount.GetMountMaxStage(mCurSelMountID)) {
          ProgressRootSprite1[2].gameObject.SetActive(false);
          ProgressRootSprite1[4].gameObject.SetActive(false);
          ProgressRootLabel1[2].gameObject.SetActive(false);
          ProgressRootLabel1[4].gameObject.SetActive(false);

          ProgressRootSprite1[3].gameObject.SetActive(true);
          ProgressRootSprite1[5].gameObject.SetActive(true);
          ProgressRootLabel1[3].gameObject.SetActive(true);
          ProgressRootLabel1[5].gameObject.SetActive(true);

          ProgressRootSprite1[1].text = "1";
          ProgressRootSprite1[3].text = xmlConfig.unlock_stage.ToString();
          ProgressRootSprite1[5].text = mMount.GetMountMaxStage(mCurSelMountID).ToString();
        } else if (data.MountLevel >= xmlConfig.unlock_stage) {
          ProgressRootSprite1[2].gameObject.SetActive(false);
          ProgressRootSprite1[4].gameObject.SetActive(true);
          ProgressRootLabel1[2].gameObject.SetActive(false);
          ProgressRootLabel1[4].gameObject.SetActive(true);

          ProgressRootSprite1[3].gameObject.SetActive(true);
          ProgressRootSprite1[5].gameObject.SetActive(false);
          ProgressRootLabel1[3].gameObject.SetActive(true);
          ProgressRootLabel1[5].gameObject.SetActive(false);

          ProgressRootSprite1[1].text = "1";
          ProgressRootSprite1[3].text = xmlConfig.unlock_stage.ToString();
          ProgressRootSprite1[4].text = mMount.GetMountMaxStage(mCurSelMountID).ToString();
        } else {
          ProgressRootSprite1[2].gameObject.SetActive(true);
          ProgressRootSprite1[4].gameObject.SetActive(true);
          ProgressRootLabel1[2].gameObject.SetActive(true);
          ProgressRootLabel1[4].gameObject.SetActive(true);

          ProgressRootSprite1[3].gameObject.SetActive(false);
          ProgressRootSprite1[5].gameObject.SetActive(false);
          ProgressRootLabel1[3].gameObject.SetActive(false);
          ProgressRootLabel1[5].gameObject.SetActive(false);

          ProgressRootSprite1[1].text = "1";
          ProgressRootSprite1[2].text = xmlConfig.unlock_stage.ToString();
          ProgressRootSprite1[4].text = mMount.GetMountMaxStage(mCurSelMountID).ToString();
        }
      }
    } else if (isShine == MOUNTPROGRESS.MOUNTPROGRESS_SHINE) {
      ProgressRoot[0].SetActive(false);
      ProgressRoot[1].SetActive(true);
      ProgressRoot[2].SetActive(false);
      if (mNowPage == PageState.Locked) {
        ProgressRootSprite2[0].gameObject.SetActive(true);
        ProgressRootSprite2[2].gameObject.SetActive(true);
        ProgressRootSprite2[4].gameObject.SetActive(true);
        ProgressRootSprite2[1].gameObject.SetActive(false);
        ProgressRootSprite2[3].gameObject.SetActive(false);
        ProgressRootSprite2[5].gameObject.SetActive(false);

        ProgressRootLabel2[0].gameObject.SetActive(true);
        ProgressRootLabel2[2].gameObject.SetActive(true);
        ProgressRootLabel2[4].gameObject.SetActive(true);
        ProgressRootLabel2[1].gameObject.SetActive(false);
        ProgressRootLabel2[3].gameObject.SetActive(false);
        ProgressRootLabel2[5].gameObject.SetActive(false);

        ProgressRootSprite2[0].text = "1";
        ProgressRootSprite2[2].text = xmlConfig.unlock_stage.ToString();
        ProgressRootSprite2[4].text = mMount.GetMountMaxStage(mCurSelMountID).ToString();
      } else {
        ProgressRootSprite2[0].gameObject.SetActive(false);
        ProgressRootSprite2[1].gameObject.SetActive(true);
        ProgressRootLabel2[0].gameObject.SetActive(false);
        ProgressRootLabel2[1].gameObject.SetActive(true);
        UEHostMount.MountInfo.UnLockMount data = mMount.GetUnlockMountInfo(mCurSelMountID);
        if (data == null)
          return;
        // Same stage rules as the other three-marker layout, applied to the second set of markers.
        if (data.MountLevel == mMount.GetMountMaxStage(mCurSelMountID)) {
          ProgressRootSprite2[2].gameObject.SetActive(false);
          ProgressRootSprite2[4].gameObject.SetActive(false);
          ProgressRootLabel2[2].gameObject.SetActive(false);
          ProgressRootLabel2[4].gameObject.SetActive(false);

          ProgressRootSprite2[3].gameObject.SetActive(true);
          ProgressRootSprite2[5].gameObject.SetActive(true);
          ProgressRootLabel2[3].gameObject.SetActive(true);
          ProgressRootLabel2[5].gameObject.SetActive(true);

          ProgressRootSprite2[1].text = "1";
          ProgressRootSprite2[3].text = xmlConfig.unlock_stage.ToString();
          ProgressRootSprite2[5].text = mMount.GetMountMaxStage(mCurSelMountID).ToString();
        } else if (data.MountLevel >= xmlConfig.unlock_stage) {
          ProgressRootSprite2[2].gameObject.SetActive(false);
          ProgressRootSprite2[4].gameObject.SetActive(true);
          ProgressRootLabel2[2].gameObject.SetActive(false);
          ProgressRootLabel2[4].gameObject.SetActive(true);

          ProgressRootSprite2[3].gameObject.SetActive(true);
          ProgressRootSprite2[5].gameObject.SetActive(false);
          ProgressRootLabel2[3].gameObject.SetActive(true);
          ProgressRootLabel2[5].gameObject.SetActive(false);

          ProgressRootSprite2[1].text = "1";
          ProgressRootSprite2[3].text = xmlConfig.unlock_stage.ToString();
          ProgressRootSprite2[4].text = mMount.GetMountMaxStage(mCurSelMountID).ToString();
        } else {
          ProgressRootSprite2[2].gameObject.SetActive(true);
          ProgressRootSprite2[4].gameObject.SetActive(true);
          ProgressRootLabel2[2].gameObject.SetActive(true);
          ProgressRootLabel2[4].gameObject.SetActive(true);

          ProgressRootSprite2[3].gameObject.SetActive(false);
          ProgressRootSprite2[5].gameObject.SetActive(false);
          ProgressRootLabel2[3].gameObject.SetActive(false);
          ProgressRootLabel2[5].gameObject.SetActive(false);

          ProgressRootSprite2[1].text = "1";
          ProgressRootSprite2[2].text = xmlConfig.unlock_stage.ToString();
          ProgressRootSprite2[4].text = mMount.GetMountMaxStage(mCurSelMountID).ToString();
        }
      }
    }
  }

  public void FastBuyCallBack() {
    // The buy dialog opens before the config check, and data is used without a null check. The
    // item offered depends on the page: the star item on the upgrade page, the break item on the
    // break page, and nothing on other pages.
    DlgGeneralItemBuy dlgGeneralItemBuy = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);
    if (dlgGeneralItemBuy != null) {
      UEHostMount.MountInfo.UnLockMount data = mMount.GetUnlockMountInfo(mCurSelMountID);
      MOUNT_STAGE_CONFIG config = mMount.GetMountStageConfigByLevel(mCurSelMountID, data.MountLevel);
      if (config == null)
        return;
      if (mNowPage == PageState.Reinforce)
        dlgGeneralItemBuy.InitData((UInt32)config.up_star_need_item_id);
      else if (mNowPage == PageState.Break)
        dlgGeneralItemBuy.InitData(config.break_next_need_item_id, -1);
    }
  }

  public void LimitTimeActive() {
    if (mountMan == null || mMount == null)
      return;
    // The button is disabled at once so repeated taps send nothing more until an update re-enables
    // it. A mount with timed activation gets the timed request; otherwise the tap acts as a normal
    // switch.
    this.LimitTimeActiveBtn.SetEnable(false);

    bool timeLimit = mMount.BeAcitveTimeLimit(mCurSelMountID);
    if (timeLimit) {
      UEC2SCmd.CmdMountTimeLimitActive((UInt32)mCurSelMountID);
    } else {
      this.OnSwitchShapeClick();
    }
  }

  //坐骑突破、升级，如果在进阶界面，使用道具后，物品数量有改变，刷新进阶界面的显示数量
  public void RefreshItemNum() {
    // Checks the upgrade label first; only one of the two counts is rewritten, whichever label is
    // active, and it uses the same "have/need" format as the page setup.
    if (MountUpgradeStone.gameObject.activeSelf == true) {
      UEHostMount.MountInfo.UnLockMount data = mMount.GetUnlockMountInfo(mCurSelMountID);
      if (data == null) {
        return;
      }
      MOUNT_STAGE_CONFIG config = mMount.GetMountStageConfigByLevel(mCurSelMountID, data.MountLevel);
      if (config == null) {
        return;
      }
      int haveSum = UEGlobal.GetHostPackSet() == null ? 0 : UEGlobal.GetHostPackSet().GetItemNum((uint)config.up_star_need_item_id, true);
      int needSum = config.up_star_need_item_num;
      MountUpgradeStone.text = string.Format("{0}/{1}", haveSum, needSum);
    } else if (MountBreakStone.gameObject.activeSelf == true) {
      UEHostMount.MountInfo.UnLockMount data = mMount.GetUnlockMountInfo(mCurSelMountID);
      MOUNT_STAGE_CONFIG config = mMount.GetMountStageConfigByLevel(mCurSelMountID, data.MountLevel);
      if (config == null) {
        return;
      }
      int haveSum = UEGlobal.GetHostPackSet() == null ? 0 : UEGlobal.GetHostPackSet().GetItemNum(config.break_next_need_item_id, true);
      int needSum = config.break_next_need_item_num;
      MountBreakStone.text = string.Format("{0}/{1}", haveSum, needSum);
    }
  }

  /// <summary>
  /// activate_effect_stage greater than 0 and equal to the max stage gives SHINE (for example 10 of
  /// 10). Any other positive value gives FOUR. A value of 0 gives NOSHINE, and a missing config
  /// gives DEFAULT.
  /// </summary>
  public MOUNTPROGRESS GetMountShineResult() {
    MOUNTPROGRESS isShine = MOUNTPROGRESS.MOUNTPROGRESS_DEFAULT;
    MOUNT_CONFIG cfg = UEDataUtil.GetMountConfig((UInt32)mCurSelMountID);
    if (cfg == null)
      return isShine;
    if (cfg.activate_effect_stage > 0 && cfg.activate_effect_stage == mMount.GetMountMaxStage(mCurSelMountID)) {
      isShine = MOUNTPROGRESS.MOUNTPROGRESS_SHINE;
    } else if (cfg.activate_effect_stage > 0) {
      isShine = MOUNTPROGRESS.MOUNTPROGRESS_FOUR;
    } else {
      isShine = MOUNTPROGRESS.MOUNTPROGRESS_NOSHINE;
    }

    return isShine;
  }

  /// <summary>
  /// bless is the new value in percent. The carrier flies for 0.25 s on a Bezier path to End at the
  /// old fill, placed at (mLastBless - 0.5) * bar width from the bar's x, so 0.3 on a 400-wide bar
  /// gives -80. EndSecond marks the new fill. mBlessDelta is set so Tick closes the gap in 0.2 s:
  /// old 0.3 and new 50 give (0.5 - 0.3) / 0.2 = 1.0 per second. The carrier nodes from
  /// InitUIConfig must exist.
  /// </summary>
  public void EffectFly(int bless) {
    UEUITools.PlayTween(this, 3, true);
    UIManager mUIMan = UEGlobal.GetUIMan();
    if (mUIMan == null)
      return;
    if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.MOUNT))
      mUIMan.AddEffect(BLESSEFFECT, EffectNodeProgressBar.transform);

    EffectNodeProgressBar.SetActive(false);

    FireEffect = true;
    mBreakEffectNodeBegin.SetActive(true);
    mBreakEffectNodeEnd.transform.localPosition = new Vector3((mLastBless - 0.5f) * ProgressBar.foregroundWidget.width + ProgressBar.transform.localPosition.x,
            ProgressBar.transform.localPosition.y,
            0.0f);
    Vector3 posBegin = mBreakEffectNodeBegin.transform.position;
    Vector3 posEnd = mBreakEffectNodeEnd.transform.position;

    Vector3 posDelta = posEnd - posBegin;

    Vector3 posMiddle = new Vector3(0.5f * posDelta.x + posBegin.x, posBegin.y, 0.0f);

    Vector3 posMiddleRandom = new Vector3(posEnd.x, posBegin.y + 0.5f * posDelta.y, 0.0f);

    UEUITools.MoveOnRandomBezier(mBreakEffectNodeBegin, posBegin, posEnd, posMiddle, posMiddleRandom, 0.25f, 0.0f);
    mFlyBegin = Time.realtimeSinceStartup;
    mBreakEffectNodeEndSecond.transform.localPosition = new Vector3((bless / 100.0f - 0.5f) * ProgressBar.foregroundWidget.width + ProgressBar.transform.localPosition.x,
            ProgressBar.transform.localPosition.y,
            0.0f);

    mBlessDelta = (bless / 100.0f - mLastBless) / 0.2f;
  }

  /// <summary>
  /// Plays the full-star tween forward and shows the loop effect when the mount enters the
  /// break-ready state (stars full, stage below max) from any other state, and reverses both when
  /// it leaves it. Example: previous mount missing stars and new mount full at stage 4 of 10 plays
  /// forward. Two break-ready mounts in a row change nothing.
  /// </summary>
  public void UITweenPlay(int nowID, int preID = 0) {
    UEHostMount.MountInfo.UnLockMount nowData = mMount.GetUnlockMountInfo(nowID);
    UEHostMount.MountInfo.UnLockMount preData = mMount.GetUnlockMountInfo(preID);

    if (nowData != null && mMount.IsMountStarFull(nowData) && mMount.GetMountMaxStage(nowData.MountID) != nowData.MountLevel && (preData == null
            || (preData != null && !mMount.IsMountStarFull(preData)) || (preData != null && mMount.IsMountStarFull(preData) && mMount.GetMountMaxStage(preData.MountID) == preData.MountLevel))) {
      UEUITools.PlayTween(this, fullStarTweenID, true);
      if (mBreakLoopEffectNode != null) {
        mBreakLoopEffectNode.SetActive(true);
      }
    } else if (preData != null && mMount.IsMountStarFull(preData) && mMount.GetMountMaxStage(preData.MountID) != preData.MountLevel && (nowData == null
            || (nowData != null && !mMount.IsMountStarFull(nowData)) || (nowData != null && mMount.IsMountStarFull(nowData) && mMount.GetMountMaxStage(nowData.MountID) == nowData.MountLevel))) {
      UEUITools.PlayTween(this, fullStarTweenID, false);
      if (mBreakLoopEffectNode != null) {
        mBreakLoopEffectNode.SetActive(false);
      }
    }
  }

  // 按钮限时激活
  public void SetLimitActiveShow(int mountID) {
    // Hides everything while UnlockBtn is visible, otherwise starts hidden. The task rule is met
    // when time_limit_active_task_tid is set and its completion count reaches
    // time_limit_active_task_cnt. A mount that can already be called keeps the button hidden, as
    // does the full page.
    if (mountMan == null || mMount == null)
      return;
    if (this.UnlockBtn.gameObject.activeSelf) {
      this.LimitTimeActiveBtn.gameObject.SetActive(false);
      LimitTimeObj.SetActive(false);
      return;
    }

    mountMan.SetCellData(false);
    mountMan.SetCellData(typeMountData);
    this.LimitTimeActiveBtn.gameObject.SetActive(false);
    LimitTimeObj.SetActive(false);
    LimitActiveContentLabel.gameObject.SetActive(false);

    MOUNT_CONFIG xmlConfig = UEDataUtil.GetMountConfig((uint)mountID);
    if (xmlConfig == null)
      return;
    uint mPetTaskID = xmlConfig.time_limit_active_task_tid;
    uint taskIDNum = xmlConfig.time_limit_active_task_cnt;
    uint limitTime = xmlConfig.time_limit;
    bool canActive = false;

    if (mPetTaskID > 0) {
      var _and_task_struct = UEGlobal.GetTaskMan().GetTaskTempByID(mPetTaskID);

      if (_and_task_struct == null) {
        return;
      }

      UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();
      if (hostTaskMan == null)
        return;
      if (hostTaskMan.GetTaskCompleteCount(mPetTaskID) >= taskIDNum) {
        canActive = true;
      }
    }

    uint timeSpan = mMount.GetActiveTimeStamp((uint)mountID);

    // Finds the first active mount in the list; if none is active, i ends at Count, and the check
    // below then leaves the button enabled.
    int i = -1;
    if (typeMountData != null) {
      for (i = 0; i < typeMountData.Count; i++) {
        if (typeMountData[i] != null && typeMountData[i].isActive)
          break;
      }
    }

    if (mMount.CanCurMountBeCalled(mountID)) {
      // 有激活坐骑，隐藏限时坐骑激活按钮
    }
    // 任务完成
    else if (canActive) {
      if (mNowPage == PageState.Locked || mNowPage == PageState.Reinforce || mNowPage == PageState.Break) {
        if (mountID == mCurSelMountID && !mMount.CanCurMountBeCalled(mountID)) {
          // Not yet timed-activated and no timestamp: the button is offered with the time_limit
          // title. Already in the timed list with time left: the countdown is shown, and the
          // button is disabled only when this mount is the active one.
          if (!mMount.BeInTimeLimitActiveList(mountID) && timeSpan <= 0) {
            LimitTimeActiveBtn.gameObject.SetActive(true);
            LimitTimeActiveBtn.SetEnable(true);
            LimitTimeObj.gameObject.SetActive(true);
            LimitActiveTitleLabel.gameObject.SetActive(true);
            LimitActiveTitleLabel.text = String.Format(UEGlobal.GetString("MOUNT_TIMELIMITTITLE"), limitTime);
          } else if (mMount.BeInTimeLimitActiveList(mountID) && timeSpan > 0) {
            LimitTimeActiveBtn.gameObject.SetActive(true);
            if (i >= 0 && typeMountData != null && typeMountData.Count > i && typeMountData[i].mountID == mountID) {
              LimitTimeActiveBtn.SetEnable(false);
            } else {
              LimitTimeActiveBtn.SetEnable(true);
            }
            LimitTimeObj.gameObject.SetActive(true);
            LimitActiveTitleLabel.gameObject.SetActive(false);
            LimitActiveContentLabel.gameObject.SetActive(true);
            this.UpdateTimeStamp((uint)mountID);
          }
        }
      }
    }
  }

  /// <summary>
  /// Remaining seconds are the mount's timestamp minus server time; 90 seconds left gives a 90000
  /// ms counter. A zero or negative difference leaves the current mCounter in place.
  /// </summary>
  public void UpdateTimeStamp(uint id) {
    uint timeStamp = mMount.GetActiveTimeStamp(id);
    int totalTimeDelta = (int)timeStamp - UEGlobal.GetGame().GetCurServStampTime();
    if (totalTimeDelta > 0) {
      mCounter = new UECounter();
      mCounter.period = (uint)(totalTimeDelta * 1000);
      mCounter.Reset(false);
    }
  }
  /// <summary>
  /// Id 0 is ignored. Every list entry with this id is selected and scrolled to, followed by a
  /// reselect.
  /// </summary>
  public void Select(uint id) {
    if (id > 0 && typeMountData != null) {
      for (int i = 0; i < typeMountData.Count; i++) {
        if (typeMountData[i] != null && typeMountData[i].mountID == id) {
          ScrollView.SelectAndScrollToCell(i);
          this.UpdateView();
        }
      }
    }
  }
  /// <summary>
  /// Shows the hover for the current stage's star item; the stage config is assumed to exist for an
  /// unlocked mount.
  /// </summary>
  public void UpgradeHover() {
    UEHostMount.MountInfo.UnLockMount data = mMount.GetUnlockMountInfo(mCurSelMountID);
    if (data != null) {
      int itemID = mMount.GetMountStageConfigByLevel(data.MountID, data.MountLevel).up_star_need_item_id;
      UIUtility.ShowIvtrItemHover((uint)itemID, DlgEquipHover.From.Other);
    }
  }
  /// <summary>
  /// Shows the hover for the current stage's break item; same assumption about the stage config.
  /// </summary>
  public void BreakHover() {
    UEHostMount.MountInfo.UnLockMount data = mMount.GetUnlockMountInfo(mCurSelMountID);
    if (data != null) {
      uint itemID = mMount.GetMountStageConfigByLevel(data.MountID, data.MountLevel).break_next_need_item_id;
      UIUtility.ShowIvtrItemHover(itemID, DlgEquipHover.From.Other);
    }
  }

  /// <summary>
  /// Re-applies the page and effects for the remembered mount when the dialog is shown again, using
  /// the default preID of 0 for the tween transition.
  /// </summary>
  public override void OnShow() {
    base.OnShow();
    if (typeMountData != null) {
      for (int i = 0; i < typeMountData.Count; i++) {
        if (typeMountData[i] != null && typeMountData[i].mountID == mCurSelMountID) {
          RefreshData(typeMountData[i]);
          break;
        }
      }
    }
  }

  /// <summary>
  /// Opens the help dialog without passing any state.
  /// </summary>
  void HelpBtnHandler() {
    UEGlobal.GetUIMan().OpenDialog<DlgMountHelp>(false);
  }

  /// <summary>
  /// Shows a yellow point on the lottery button only when the player level reaches the unlock level
  /// and a free mount draw is available.
  /// </summary>
  private void CheckRedPoint() {
    if (ButtonLottery != null && UEGlobal.GetLottery() != null) {
      SPECIAL_ID_CONFIG specialIDCfg = UEDataUtil.GetSpecialIDConfig();
      if (specialIDCfg != null) {
        this.ButtonLottery.ShowRedPoint(specialIDCfg.mount_equip_unlock_level <= UEGlobal.GetHostPlayerLevel()
                && (UEGlobal.GetLottery().CanFreeLotteryMount()), DlgButton.RedPointType.Yellow);
      }
    }
  }

  private void RefreshBlessConter() {
  }

  /// <summary>
  /// Drops the effect list after the base cleanup.
  /// </summary>
  protected override void OnDestroy() {
    base.OnDestroy();
    mEffectList = null;
  }
}
