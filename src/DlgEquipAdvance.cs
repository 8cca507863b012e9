/*
 * Runs the equipment advance panel for the item the base panel has selected. OnSelectEquipItem
 * puts the item into an EquipState and caches its star cells, train configs and blessing values.
 * RefreshPage then picks the star page or the break page and redraws every widget from those
 * cached fields, so the two calls must run in that order. The buttons and the auto-upgrade
 * checkbox send train or advance requests. OnCmdTrainStar and OnCmdAdvance take the server
 * replies, update the cache and start star or blessing effects. Tick runs the timing of the
 * blessing fly animation and repeats auto-upgrade requests.
 */
using ProtoTable;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The selection fields mSelectItem, mSelectIvtrType and mSelectSlot are read here but not declared
/// in this class, so they come from DlgEquipmentPanel; every refresh reads mSelectItem through
/// OnSelectEquipItem.
/// </summary>
public class DlgEquipAdvance : DlgEquipmentPanel
{
    public GameObject Common_Node;
    /// <summary>
    /// UpgradeStar_Node and BreakStep_Node are the roots of the two pages, and SwitchPageState
    /// keeps exactly one of them active when both are assigned.
    /// </summary>
    public GameObject UpgradeStar_Node;
    public GameObject BreakStep_Node;
    public DlgInventoryItem UpgradeStar_EquipItem;
    public GameObject UpgradeStarItem_Node;
    public DlgButton UpgradeStarItemBuy_Btn;
    public UISprite UpgradeStarItem_Icon;
    public UILabel UpgradeStarItemNum_Label;
    public DlgButton UpgradeStarItem_Btn;
    public DlgButton UpgradeStar_Btn;
    public UILabel UpgradeStarGoldNum_Label;
    public DlgCheckBox AutoUpgradeCheckBox;
    public GameObject UpgradeFull_Node;
    public UILabel UpgradeStar_CurStep_Label;
    public DlgGridView UpgradeStar_CurStepInfo_Grid;
    public UILabel AdvanceInfo_Label;
    public DlgGridView StarGridView;
    public UILabel AdvanceLevel_Label;
    public DlgGridView AdvanceStrengthenInfo_GridView;
    public GameObject BreakItem_Node;
    public DlgButton BreakItemBuy_Btn;
    public UISprite BreakItem_Icon;
    public UILabel BreakItemNum_Label;
    public DlgButton BreakItem_Btn;
    public DlgButton Break_Btn;
    public UILabel BreakGoldNum_Label;
    public DlgGridView Break_CurStepInfo_Grid;
    public DlgGridView Break_NewStepInfo_Grid;
    public UILabel Break_BlessValue_Label;
    public UIProgressBar Break_ProgressBar;
    public DlgInventoryItem Break_EquipItem;
    public UILabel OldAdvanceLevelInfo_Label;
    public UILabel NewAdvanceLevelInfo_Label;
    public DlgGridView OldAdvanceStrengthenInfo_GridView;
    public DlgGridView NewAdvanceStrengthenInfo_GridView;
    /// <summary>
    /// EffectNode is the parent of the flying blessing anchor, and RefreshUIBaseOnSelectChange
    /// destroys all of its children on every selection change before it rebuilds the anchor.
    /// </summary>
    public GameObject EffectNode;
    /// <summary>
    /// EffectNodeProgressBar holds the BLESSEFFECT instance; EffectFly hides it at launch and Tick
    /// shows it again during the second phase of the flight.
    /// </summary>
    public GameObject EffectNodeProgressBar;

    /// <summary>
    /// While FireEffect is true, Tick animates the progress bar and
    /// RefreshBlessingAndAdvanceCompareInfo does not write the bar's value, so a refresh during the
    /// flight cannot jump the bar ahead of the animation.
    /// </summary>
    public bool FireEffect { get; set; }
    /// <summary>
    /// These two resource paths are passed as they stand to UIManager.AddEffect: BLESSEFFECT goes
    /// under EffectNodeProgressBar and JINGYANEFFECT goes under the flying anchor.
    /// </summary>
    private string BLESSEFFECT = "Effect&UI&Prefabs&UI_JingDuTiao";
    private string JINGYANEFFECT = "Effect&UI&Prefabs&UI_JingYanHuoDe";
    /// <summary>
    /// These are three anchors for the blessing flight. Begin is the moving object under
    /// EffectNode. End marks the old fill level on the bar and EndSecond marks the new fill level,
    /// and both are children of Break_ProgressBar.
    /// </summary>
    private GameObject mBreakEffectNodeBegin;
    private GameObject mBreakEffectNodeEnd;
    private GameObject mBreakEffectNodeEndSecond;
    public GameObject AttrAddListRoot;

    private IVTR_TYPE preBagType = IVTR_TYPE.IVTR_INVALID;
    private int preItemInBagIndex = -1;
    /// <summary>
    /// This selection cache is rebuilt only by OnSelectEquipItem and the two Refresh helpers it
    /// calls; the page, button and command handlers only read it, apart from the per-cell star
    /// updates in OnCmdTrainStar.
    /// </summary>
    private UEIvtrEquip curEquipInfo = null;
    private UEIvtrEquipAdvance curEquipAdvanceInfo = null;
    /// <summary>
    /// preEquipState keeps the state from before the last selection so UITweenPlay can tell whether
    /// the page entered or left the break state.
    /// </summary>
    private EquipState curEquipState = EquipState.NotValid;
    private EquipState preEquipState = EquipState.NotValid;
    /// <summary>
    /// curEquipPropLimit is how many star cells the grid shows; curEquipPropOpenNum is how many of
    /// those cells are unlocked and carry stars. Both are zero unless the item can advance.
    /// </summary>
    private int curEquipPropLimit = 0;
    private int curEquipPropOpenNum = 0;
    private EQUIP_TRAIN_CONFIG curEquipTrainConfig = null;
    private EQUIP_TRAIN_CONFIG curEquipNextTrainConfig = null;
    private int curEquipStarLimit = 0;
    /// <summary>
    /// These are the raw blessing value and its limit from the advance info; both are reset to zero
    /// when the item cannot advance.
    /// </summary>
    private int curEquipblessingValue = 0;
    private int curEquipMaxBlessingValue = 0;

    /// <summary>
    /// mLastBless is the blessing as a ratio from 0 to 1. EffectFly uses it as the start point of
    /// the flight, and Tick writes it to the bar when the flight ends.
    /// </summary>
    private float mLastBless = 0.0f;
    /// <summary>
    /// Time of the last automatic star request, in BelraVexRoot real time. It is zero when auto
    /// upgrade is stopped.
    /// </summary>
    private float mLastAutoUpgrade = 0.0f;
    /// <summary>
    /// The panel keeps a fixed pool of five cell records. OnCreateStarGridCell ignores any grid
    /// index at five or above, so a curEquipPropLimit above five leaves the extra cells
    /// uninitialised.
    /// </summary>
    private EquipStarCellInfo[] curEquipStarInfo = new EquipStarCellInfo[5];


    /// <summary>
    /// curPageState records the last page requested through SwitchPageState, including
    /// InitEmptyState, which still shows the star page.
    /// </summary>
    private PageState curPageState = PageState.InitEmptyState;
    public const int fullStarTweenID = 9;
    public const int BreakOkTweenID = 10;
    private Vector3 mDeltaEffectPos = Vector3.zero;
    /// <summary>
    /// mProgressInrc and mFireSecond are recomputed every Tick from the time since mFlyBegin; both
    /// are true only in the 0.25 to 0.45 second window of a flight.
    /// </summary>
    private bool mProgressInrc = false;
    private float mFlyBegin = 0.0f;
    private bool mFireSecond = false;
    /// <summary>
    /// mBlessDelta is the rate of change of the bar per second during the second phase. EffectFly
    /// sets it so that 0.2 seconds at this rate covers the gap from the old ratio to the new one.
    /// </summary>
    private float mBlessDelta = 0.0f;
    /// <summary>
    /// mFireBreak marks a recent successful break; Tick clears it and mFireBreakTime two seconds
    /// after ShowBreakSuccessEffect sets them.
    /// </summary>
    private bool mFireBreak = false;
    private float mFireBreakTime = 0.0f;


    /// <summary>
    /// MOUNTAUTOUPGRADETIME is the minimum gap in seconds between automatic train requests,
    /// measured on BelraVex.BelraVexRoot.RealTime.RealTime rather than on Unity's Time.
    /// </summary>
    public float MOUNTAUTOUPGRADETIME = 0.2f;
    const int RefreshPeriod = 4000;
    private UECounter refreshCounter = new UECounter();
    #region Override Interface

    /// <summary>
    /// The base initialisation runs first. After it, buttons and effect anchors are wired by
    /// InitUIConfig, and InitUIEmpty hides both pages until OnShow or SelectItem picks a state.
    /// </summary>
    public override void OnInit()
    { 
        base.OnInit();
        // The counter gets RefreshPeriod as its period before it is reset.
        refreshCounter.period = RefreshPeriod;
        refreshCounter.Reset();
        InitUIConfig();
        InitUIEmpty();
    }

    /// <summary>
    /// This method wires every button and checkbox callback, prepares the five cached star cells
    /// and builds the initial effect anchors. Each widget is skipped when its reference is null.
    /// </summary>
    void InitUIConfig()
    {
        if (UpgradeStarItemBuy_Btn != null)
        {
            UpgradeStarItemBuy_Btn.SetOnClickCallback(OnUpgradeStarItemBuyBtnClick);
            UpgradeStarItemBuy_Btn.Show(false);
        }

        if (UpgradeStar_Btn != null)
        {
            UpgradeStar_Btn.SetOnClickCallback(OnUpgradeStarBtnClick);
        }

        if (BreakItemBuy_Btn != null)
        {
            BreakItemBuy_Btn.SetOnClickCallback(OnBreakItemBuyBtnClick);
            BreakItemBuy_Btn.Show(false);
        }

        if (Break_Btn != null)
        {
            Break_Btn.SetOnClickCallback(OnBreakBtnClick);
        }

        if (AutoUpgradeCheckBox != null)
        {
            AutoUpgradeCheckBox.SetOnCheckCallback(OnAutoUpgradeChecked);
        }

        // The loop reuses existing cell records by resetting them and creates records only for
        // empty slots, so cells that grid views already hold keep their identity.
        if (curEquipStarInfo == null)
        {
            curEquipStarInfo = new EquipStarCellInfo[5];
        }

        for (int i = 0; i < curEquipStarInfo.Length; i++)
        {
            if (curEquipStarInfo[i] != null)
            {
                curEquipStarInfo[i].DefaultValue();
            }
            else
            {
                curEquipStarInfo[i] = new EquipStarCellInfo();
            }
        }

        if (UpgradeStarItem_Btn != null)
        {
            UpgradeStarItem_Btn.SetOnClickCallback(OnUpgradeStarItemBtnClick);
        }

        if (BreakItem_Btn != null)
        {
            BreakItem_Btn.SetOnClickCallback(OnBreakItemBtnClick);
        }

        UIManager uiManager = UEGlobal.GetUIMan();
        if (uiManager != null && EffectNode != null && JINGYANEFFECT != null)
        {
            // The begin anchor sits at EffectNode's origin and the two end anchors start at the
            // progress bar's origin; EffectFly later moves the end anchors along the bar to the
            // old and new fill points.
            mBreakEffectNodeBegin = UEMonoTools.NewGameObject();
            mBreakEffectNodeBegin.transform.parent = EffectNode.transform;
            mBreakEffectNodeBegin.transform.localPosition = Vector3.zero;
            mBreakEffectNodeBegin.transform.localScale = new Vector3(1, 1, 1);
            mBreakEffectNodeBegin.layer = 16;

            mBreakEffectNodeEnd = UEMonoTools.NewGameObject();
            mBreakEffectNodeEnd.transform.parent = Break_ProgressBar.transform;
            mBreakEffectNodeEnd.transform.localPosition = Vector3.zero;
            mBreakEffectNodeEnd.transform.localScale = new Vector3(1, 1, 1);
            mBreakEffectNodeEnd.layer = 16;
            mBreakEffectNodeEndSecond = UEMonoTools.NewGameObject();
            mBreakEffectNodeEndSecond.transform.parent = Break_ProgressBar.transform;
            mBreakEffectNodeEndSecond.transform.localPosition = Vector3.zero;
            mBreakEffectNodeEndSecond.transform.localScale = new Vector3(1, 1, 1);
            mBreakEffectNodeEndSecond.layer = 16;

            if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.EQUIPADVANCE))
            {
                uiManager.AddEffect(JINGYANEFFECT, mBreakEffectNodeBegin.transform);
            }
            
            // The effect is loaded but hidden, and it stays hidden until EffectFly activates the
            // anchor for a flight.
            mBreakEffectNodeBegin.SetActive(false);
        }
        mLastBless = 0.0f;
    }

    /// <summary>
    /// This hides both pages so nothing shows until RefreshPage chooses a page.
    /// </summary>
    void InitUIEmpty()
    {
        if (BreakStep_Node != null)
        {
            BreakStep_Node.SetActive(false);
        }

        if (UpgradeStar_Node != null)
        {
            UpgradeStar_Node.SetActive(false);
        }
    }

    #endregion

    #region Frame

    /// <summary>
    /// Each frame, this method advances the blessing flight and expires the break-success flag. It
    /// also repeats the auto-upgrade request while the checkbox is checked.
    /// </summary>
    protected override void Tick()
    {
        base.Tick();
        if (FireEffect == true)
        {
            // This is the flight timeline measured from mFlyBegin. From 0 to 0.25 seconds the
            // anchor follows its Bezier path from EffectFly. From 0.25 to 0.45 seconds the bar
            // fills and the anchor heads to the new fill point. After 0.45 seconds the flight
            // ends. For example, at 0.3 seconds the first branch runs.
            if (Time.realtimeSinceStartup-mFlyBegin > 0.25f && Time.realtimeSinceStartup-mFlyBegin <= 0.45f)
            {                
                mProgressInrc = true;
                mFireSecond = true;
            
            }
            else if (Time.realtimeSinceStartup - mFlyBegin > 0.45f)
            {
                mProgressInrc = false;
                mFireSecond = false;
                FireEffect = false;
                if (mBreakEffectNodeBegin != null)
                {
                    mBreakEffectNodeBegin.SetActive(false);
                    mBreakEffectNodeBegin.transform.position = EffectNode.transform.position;
                    Break_ProgressBar.value = mLastBless;
                }

            }
            else
            {
                mProgressInrc = false;
            }

			if(mProgressInrc)
			{
				// The bar grows by mBlessDelta times the frame time. For example, with a delta of
				// 1.0 per second and a 0.02 second frame, it gains 0.02 per frame and about 0.2
				// over the whole window.
				Break_ProgressBar.value=Break_ProgressBar.value+mBlessDelta*Time.deltaTime;				
				if(mFireSecond == true)
				{
                    iTween.MoveTo(mBreakEffectNodeBegin, mBreakEffectNodeEndSecond.transform.position, 0.2f);
	                if (EffectNodeProgressBar != null)
	                {
	                    EffectNodeProgressBar.SetActive(true);
	                }
				}				
			}		
            	
        }
        
        // The break-success flag lasts two seconds of real time after ShowBreakSuccessEffect.
        if (mFireBreak == true && (Time.realtimeSinceStartup - mFireBreakTime) > 2.0f)
        {
            mFireBreak = false;
            mFireBreakTime = 0;
        }
        // While the box stays checked, a new train request goes out once MOUNTAUTOUPGRADETIME has
        // passed since the last one. Because a stopped run leaves mLastAutoUpgrade at zero, the
        // first check fires at once.
        if(AutoUpgradeCheckBox != null && AutoUpgradeCheckBox.IsChecked() && BelraVex.BelraVexRoot.RealTime.RealTime - mLastAutoUpgrade > MOUNTAUTOUPGRADETIME)
        {
            OnAutoUpgradeChecked(true);
        }
    }

    #endregion

    #region Show

    /// <summary>
    /// The selection is read before RefreshPage because every page widget is drawn from the state
    /// and fields that OnSelectEquipItem caches.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        OnSelectEquipItem();
        RefreshPage();
    }

    public override void SelectItem()
    {
        base.SelectItem();
        OnSelectEquipItem();
        RefreshPage();
    }

    /// <summary>
    /// This method rebuilds the whole selection cache from mSelectItem. It then refreshes the star
    /// cells and blessing, resets effects and the auto-upgrade checkbox, and plays the page tween.
    /// Every selection change and every full-star or successful break reply goes through here.
    /// </summary>
    void OnSelectEquipItem()
    {
        curEquipInfo = mSelectItem;
        if (curEquipInfo != null && curEquipInfo.CanEquipAdvance())
        {
            curEquipAdvanceInfo = curEquipInfo.GetEquipAdvanceInfo();
        }
        else
        {
            curEquipAdvanceInfo = null;
        }
        // The old state must be saved before it is reset so that UITweenPlay, reached through
        // RefreshUIBaseOnSelectChange, can compare it with the new one.
        preEquipState = curEquipState;
        curEquipState = EquipState.NotValid;
        curEquipPropLimit = 0;
        curEquipPropOpenNum = 0;
        curEquipTrainConfig = null;
        curEquipNextTrainConfig = null;
        if (curEquipInfo == null)
        {
            curEquipState = EquipState.NoEquipSelected;
        }
        else if(!curEquipInfo.CanEquipAdvance() || curEquipAdvanceInfo == null)
        {
            curEquipState = EquipState.CanNotAdvance;
        }
        else
        {
            curEquipPropLimit = curEquipAdvanceInfo.GetCurrentEquipPropLimit();
            curEquipPropOpenNum = curEquipAdvanceInfo.GetCurrentEquipPropOpenNum();
            curEquipTrainConfig = curEquipAdvanceInfo.GetCurEquipAdvanceLevelStarConfig();
            curEquipNextTrainConfig = curEquipAdvanceInfo.GetCurEquipNextAdvanceLevelStarConfig();
            // Two flags give four states. For example, stars not full and level not at max gives
            // NotStarNotStep, while full stars below max level gives FullStarNotStepNotBlessing,
            // the only state that leads to the break page.
            bool bFullStar = curEquipAdvanceInfo.IsEquipAdvanceCurFullStar();
            bool bReachMax = curEquipAdvanceInfo.IsEquipReachAdvanceMaxLevel();
            if (!bFullStar && !bReachMax)
            {
                curEquipState = EquipState.NotStarNotStep;
            }
            else if (!bFullStar && bReachMax)
            {
                curEquipState = EquipState.NotStarFullStep;
            }
            else if (bFullStar && !bReachMax)
            {
                curEquipState = EquipState.FullStarNotStepNotBlessing;
            }
            else if (bFullStar && bReachMax)
            {
                curEquipState = EquipState.FullStarFullStep;
            }
        }
        // Star info and blessing must be filled before RefreshUIBaseOnSelectChange because that
        // call only resets effects and the tween and reads the new state.
        RefreshSelectEquipStarInfo();
        RefreshSelectEquipBlessingInfo();
        RefreshUIBaseOnSelectChange();
    }

    /// <summary>
    /// This method fills the five cached cells from the advance info. Cells below
    /// curEquipPropOpenNum are active and carry stars. Cells up to curEquipPropLimit are shown but
    /// locked, with zero stars. Any cell beyond that is reset and hidden.
    /// </summary>
    void RefreshSelectEquipStarInfo()
    {
        EquipAdvanceProp[] starsInfo = null;
        if (curEquipState != EquipState.NoEquipSelected
            && curEquipState != EquipState.CanNotAdvance
            && curEquipState != EquipState.NotValid
            && curEquipInfo != null
            && curEquipAdvanceInfo != null)
        {
            starsInfo = curEquipAdvanceInfo.GetCurrentEquipAdvanceStarsInfo();
            curEquipStarLimit = curEquipAdvanceInfo.GetCurEquipStarLimit();
        }
        else
        {
            if (curEquipStarInfo != null)
            {
                for (int j = 0; j < curEquipStarInfo.Length; j++)
                {
                    if (curEquipStarInfo[j] != null)
                    {
                        curEquipStarInfo[j].DefaultValue();
                    }
                    else
                    {
                        curEquipStarInfo[j] = new EquipStarCellInfo();
                    }
                }
            }
            curEquipStarLimit = 0;
        }

        if (curEquipStarInfo == null)
        {
            curEquipStarInfo = new EquipStarCellInfo[5];
            for (int i = 0; i < curEquipStarInfo.Length; i++)
            {
                if (curEquipStarInfo[i] != null)
                {
                    curEquipStarInfo[i].DefaultValue();
                }
                else
                {
                    curEquipStarInfo[i] = new EquipStarCellInfo();
                }
            }
        }
        if (curEquipState != EquipState.NoEquipSelected
            && curEquipState != EquipState.NotValid
            && curEquipState != EquipState.CanNotAdvance
            && starsInfo != null
            && curEquipStarInfo != null
            && curEquipAdvanceInfo != null)
        {
            for (int i = 0; i < curEquipStarInfo.Length; i++)
            {
                if (curEquipStarInfo[i] == null)
                {
                    curEquipStarInfo[i] = new EquipStarCellInfo();
                }
                // For example, with an open count of 2 and a limit of 4, cells 0 and 1 are active,
                // cells 2 and 3 are displayed as locked with their opening level, and cell 4 is
                // reset.
                if (i < curEquipPropOpenNum)
                {
                    if (starsInfo[i] != null)
                    {
                        curEquipStarInfo[i].refineId = starsInfo[i].RefineId;
                        curEquipStarInfo[i].star = starsInfo[i].stars;
                        curEquipStarInfo[i].baseRatio = starsInfo[i].ratio_pervious;
                        curEquipStarInfo[i].addRatio = starsInfo[i].ratio_present;
                        curEquipStarInfo[i].isActive = true;
                        // GetPropOpenLevel takes a one-based position, so cell index i asks about
                        // position i + 1.
                        curEquipStarInfo[i].openLevel = curEquipAdvanceInfo.GetPropOpenLevel(i + 1);
                        curEquipStarInfo[i].starLimit = curEquipStarLimit;
                        curEquipStarInfo[i].isDisPlay = true;
                    }
                    else
                    {
                        curEquipStarInfo[i].DefaultValue();
                    }
                }
                else if (i >= curEquipPropOpenNum && i < curEquipPropLimit)
                {
                    if (starsInfo[i] != null)
                    {
                        curEquipStarInfo[i].refineId = starsInfo[i].RefineId;
                        curEquipStarInfo[i].star = 0;
                        curEquipStarInfo[i].baseRatio = 0.0f;
                        curEquipStarInfo[i].addRatio = 0.0f;
                        curEquipStarInfo[i].isActive = false;
                        curEquipStarInfo[i].openLevel = curEquipAdvanceInfo.GetPropOpenLevel(i + 1);
                        curEquipStarInfo[i].starLimit = curEquipStarLimit;
                        curEquipStarInfo[i].isDisPlay = true;
                    }
                    else
                    {
                        curEquipStarInfo[i].DefaultValue();
                    }
                }
                else
                {
                    curEquipStarInfo[i].DefaultValue();
                }
            }
        }
    }

    /// <summary>
    /// This method computes mLastBless as the blessing value divided by its limit, clamped to 0 to
    /// 1. It is zero when the item cannot advance or when either value is zero or below.
    /// </summary>
    void RefreshSelectEquipBlessingInfo()
    {
        curEquipblessingValue = 0;
        curEquipMaxBlessingValue = 0;
        mLastBless = 0.0f;

        if (curEquipState != EquipState.CanNotAdvance
            && curEquipState != EquipState.NotValid
            && curEquipState != EquipState.NoEquipSelected
            && curEquipAdvanceInfo != null
            && curEquipInfo != null)
        {
            curEquipblessingValue = curEquipAdvanceInfo.GetCurrentEquipBlessingValue();
            curEquipMaxBlessingValue = curEquipAdvanceInfo.GetCurrentEquipBlessingValueLimit();
            if (curEquipblessingValue <= 0 || curEquipMaxBlessingValue <= 0)
            {
                mLastBless = 0.0f;
            }
            else
            {
                // For example, 30 out of 120 gives 0.25, and 150 out of 120 is clamped to 1.0.
                mLastBless = ((float)curEquipblessingValue) / ((float)curEquipMaxBlessingValue);
                if (mLastBless > 1.0f)
                {
                    mLastBless = 1.0f;
                }
            }
        }

    }

    /// <summary>
    /// This method applies the effects of a selection change: it plays or reverses the full-star
    /// tween, rebuilds the flying anchor, stops auto-upgrade and cancels any running flight.
    /// </summary>
    void RefreshUIBaseOnSelectChange()
    {
        UITweenPlay(curEquipState, preEquipState);
        // All children of EffectNode are removed, including the previous begin anchor, so the
        // field is pointed at a fresh object just below.
        UEMonoTools.DestroyAllChildren(EffectNode, false);
        UIManager uiManager = UEGlobal.GetUIMan();
        if (uiManager != null && EffectNode != null && JINGYANEFFECT != null)
        {
            mBreakEffectNodeBegin = UEMonoTools.NewGameObject();
            mBreakEffectNodeBegin.transform.parent = EffectNode.transform;
            mBreakEffectNodeBegin.transform.localPosition = Vector3.zero;
            mBreakEffectNodeBegin.transform.localScale = new Vector3(1, 1, 1);
            mBreakEffectNodeBegin.layer = 16;
            if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.EQUIPADVANCE))
            {
              uiManager.AddEffect(JINGYANEFFECT, mBreakEffectNodeBegin.transform);
            }
            mBreakEffectNodeBegin.SetActive(false);
        }
        // Auto-upgrade is switched off on every selection change, so automatic requests never
        // carry over to a different item.
        if (AutoUpgradeCheckBox != null && AutoUpgradeCheckBox.IsChecked())
        {
            AutoUpgradeCheckBox.SetChecked(false, false);
        }
        FireEffect = false;
    }

    /// <summary>
    /// This method maps the equipment state to a page and then redraws all widgets. Only
    /// FullStarNotStepNotBlessing shows the break page; the other advanceable states and
    /// CanNotAdvance show the star page.
    /// </summary>
    public void RefreshPage()
    {
        switch (curEquipState)
        {
            case EquipState.CanNotAdvance:
                {
                    SwitchPageState(PageState.UpgradeStarState);
                }
                break;
            case EquipState.NotStarNotStep:
                {
                    SwitchPageState(PageState.UpgradeStarState);
                }
                break;
            case EquipState.FullStarNotStepNotBlessing:
                {
                    SwitchPageState(PageState.BreakStepState);
                }
                break;
            case EquipState.NotStarFullStep:
                {
                    SwitchPageState(PageState.UpgradeStarState);
                }
                break;
            case EquipState.FullStarFullStep:
                {
                    SwitchPageState(PageState.UpgradeStarState);
                }
                break;
            case EquipState.NotValid:
            case EquipState.NoEquipSelected:
            default:
                {
                    SwitchPageState(PageState.InitEmptyState);
                }
                break;
        }

        UpdatePage();
    }

    private void SwitchPageState(PageState targetState)
    {
        switch(targetState)
        {
            case PageState.UpgradeStarState:
                {
                    SetPageToUpgradeStarState();
                }
                break;
            case PageState.BreakStepState:
                {
                    SetPageToBreakStepState();
                }
                break;
            // The empty state also activates the star page, where RefreshStarInfo shows the
            // no-item or cannot-advance message.
            case PageState.InitEmptyState:
            default:
                {
                    SetPageToUpgradeStarState();
                }
                break;
        }
        curPageState = targetState;
    }

    private void SetPageToUpgradeStarState()
    {
        if (UpgradeStar_Node != null)
        {
            UpgradeStar_Node.gameObject.SetActive(true);
        }
        if (BreakStep_Node != null)
        {
            BreakStep_Node.gameObject.SetActive(false);
        }
    }

    private void SetPageToBreakStepState()
    {
        if (UpgradeStar_Node != null)
        {
            UpgradeStar_Node.gameObject.SetActive(false);
        }
        if (BreakStep_Node != null)
        {
            BreakStep_Node.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// This method redraws the whole panel from the cached selection fields; it does not query the
    /// selection again, so OnSelectEquipItem must have run first.
    /// </summary>
    public void UpdatePage()
    {
        RefreshGeneralInfo();
        RefreshStarInfo();
        RefreshAdvanceLevelInfo();
        RefreshBlessingAndAdvanceCompareInfo();
        RefreshItemInfo();
    }

    void RefreshGeneralInfo()
    {
        if (UpgradeStar_EquipItem != null)
        {
            UpgradeStar_EquipItem.SetItem(mSelectItem);
        }

        if (Break_EquipItem != null)
        {
            Break_EquipItem.SetItem(mSelectItem);
        }
    }

    /// <summary>
    /// This method rebuilds the star grid with curEquipPropLimit cells filled by
    /// OnCreateStarGridCell; in the three invalid states it empties the grid and shows the matching
    /// message, or nothing for NotValid.
    /// </summary>
    void RefreshStarInfo()
    {
        if (StarGridView == null
            || AdvanceInfo_Label == null)
        {
            return;
        }
        if (curEquipState == EquipState.NotValid)
        {
            StarGridView.Clear();
            StarGridView.Init(0, null);
            StarGridView.UpdateView();
            AdvanceInfo_Label.text = string.Empty;
        }
        else if(curEquipState == EquipState.CanNotAdvance)
        {
            StarGridView.Clear();
            StarGridView.Init(0, null);
            StarGridView.UpdateView();
            AdvanceInfo_Label.text = UEGlobal.GetString("EQUIPADVANCE_CANNOT_ADVANCE");
        }
        else if (curEquipState == EquipState.NoEquipSelected)
        {
            StarGridView.Clear();
            StarGridView.Init(0, null);
            StarGridView.UpdateView();
            AdvanceInfo_Label.text = UEGlobal.GetString("EQUIPADVANCE_NO_ITEM_SELECT");
        }
        else
        {
            StarGridView.Clear();
            StarGridView.Init(curEquipPropLimit, OnCreateStarGridCell);
            StarGridView.UpdateView();
            AdvanceInfo_Label.text = string.Empty;
        }
    }

    /// <summary>
    /// In an advanceable state, this method shows three effect rows and the current advance level;
    /// in the invalid states it empties them.
    /// </summary>
    void RefreshAdvanceLevelInfo()
    {
        if (AdvanceStrengthenInfo_GridView == null
            || AdvanceLevel_Label == null)
        {
            return;
        }
        if (curEquipState == EquipState.NotValid)
        {
            AdvanceStrengthenInfo_GridView.Clear();
            AdvanceStrengthenInfo_GridView.Init(0, null);
            AdvanceStrengthenInfo_GridView.UpdateView();
            AdvanceLevel_Label.text = string.Empty;
        }
        else if(curEquipState == EquipState.CanNotAdvance)
        {
            AdvanceStrengthenInfo_GridView.Clear();
            AdvanceStrengthenInfo_GridView.Init(0, null);
            AdvanceStrengthenInfo_GridView.UpdateView();
            AdvanceLevel_Label.text = string.Empty;
        }
        else if (curEquipState == EquipState.NoEquipSelected)
        {
            AdvanceStrengthenInfo_GridView.Clear();
            AdvanceStrengthenInfo_GridView.Init(0, null);
            AdvanceStrengthenInfo_GridView.UpdateView();
            AdvanceLevel_Label.text = string.Empty;
        }
        else if(curEquipAdvanceInfo != null && curEquipInfo != null)
        {
            AdvanceStrengthenInfo_GridView.Clear();
            AdvanceStrengthenInfo_GridView.Init(3, OnCreateEquipCurEquipAdvanceLevelInfoCell);
            AdvanceStrengthenInfo_GridView.UpdateView();
            AdvanceLevel_Label.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_EQUIP_CUR_ADVANCELEVEL"), curEquipAdvanceInfo.GetCurrentEquipAdvanceLevel().ToString());
        }
    }

    /// <summary>
    /// On the break page, this method sets the blessing bar and label, then fills the
    /// old-versus-next level comparison. In every other state it blanks the bar, the label and both
    /// comparison grids.
    /// </summary>
    void RefreshBlessingAndAdvanceCompareInfo()
    {
        if (curEquipState == EquipState.FullStarNotStepNotBlessing)
        {
            if (Break_ProgressBar != null)
            {
                float blessing = 0.0f;
                // For example, a blessing of 50 out of 200 gives 0.25, 200 out of 150 gives 1.0,
                // and any value of zero or below gives 0.
                if (curEquipblessingValue <= 0)
                {
                    blessing = 0.0f;
                }
                else if (curEquipMaxBlessingValue <= 0)
                {
                    blessing = 0.0f;
                }
                else if (curEquipMaxBlessingValue <= curEquipblessingValue)
                {
                    blessing = 1.0f;
                }
                else
                {
                    blessing = ((float)curEquipblessingValue) / ((float)curEquipMaxBlessingValue);
                }
                if (Break_ProgressBar!=null && FireEffect == false)
                {
                    Break_ProgressBar.value = blessing;
                }
            }
            if (Break_BlessValue_Label != null)
            {
                Break_BlessValue_Label.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_BLESS"), curEquipblessingValue, curEquipMaxBlessingValue);
            }
        }
        else
        {
            if (Break_ProgressBar != null)
            {
                Break_ProgressBar.value = 0;
            }
            if (Break_BlessValue_Label != null)
            {
                Break_BlessValue_Label.text = string.Empty;
            }
        }
        // The comparison grids are skipped entirely unless all four widgets are assigned, but the
        // bar and label above are still updated.
        if (OldAdvanceStrengthenInfo_GridView == null
            || NewAdvanceStrengthenInfo_GridView == null
            || OldAdvanceLevelInfo_Label == null
            || NewAdvanceLevelInfo_Label == null)
        {
            return;
        }
        if (curEquipState == EquipState.NotValid)
        {
            OldAdvanceStrengthenInfo_GridView.Clear();
            OldAdvanceStrengthenInfo_GridView.Init(0, null);
            OldAdvanceStrengthenInfo_GridView.UpdateView();
            NewAdvanceStrengthenInfo_GridView.Clear();
            NewAdvanceStrengthenInfo_GridView.Init(0, null);
            NewAdvanceStrengthenInfo_GridView.UpdateView();
            OldAdvanceLevelInfo_Label.text = string.Empty;
            NewAdvanceLevelInfo_Label.text = string.Empty;
        }
        else if(curEquipState == EquipState.CanNotAdvance)
        {
            OldAdvanceStrengthenInfo_GridView.Clear();
            OldAdvanceStrengthenInfo_GridView.Init(0, null);
            OldAdvanceStrengthenInfo_GridView.UpdateView();
            NewAdvanceStrengthenInfo_GridView.Clear();
            NewAdvanceStrengthenInfo_GridView.Init(0, null);
            NewAdvanceStrengthenInfo_GridView.UpdateView();
            OldAdvanceLevelInfo_Label.text = string.Empty;
            NewAdvanceLevelInfo_Label.text = string.Empty;
        }
        else if (curEquipState == EquipState.NoEquipSelected)
        {
            OldAdvanceStrengthenInfo_GridView.Clear();
            OldAdvanceStrengthenInfo_GridView.Init(0, null);
            OldAdvanceStrengthenInfo_GridView.UpdateView();
            NewAdvanceStrengthenInfo_GridView.Clear();
            NewAdvanceStrengthenInfo_GridView.Init(0, null);
            NewAdvanceStrengthenInfo_GridView.UpdateView();
            OldAdvanceLevelInfo_Label.text = string.Empty;
            NewAdvanceLevelInfo_Label.text = string.Empty;
        }
        else if (curEquipAdvanceInfo != null && curEquipInfo != null && curEquipState == EquipState.FullStarNotStepNotBlessing)
        {
            OldAdvanceStrengthenInfo_GridView.Clear();
            OldAdvanceStrengthenInfo_GridView.Init(3, OnCreateEquipCurEquipAdvanceLevelInfoCell);
            OldAdvanceStrengthenInfo_GridView.UpdateView();
            NewAdvanceStrengthenInfo_GridView.Clear();
            NewAdvanceStrengthenInfo_GridView.Init(3, OnCreateEquipCurEquipNextAdvanceLevelInfoCell);
            NewAdvanceStrengthenInfo_GridView.UpdateView();
            OldAdvanceLevelInfo_Label.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_ADVANCE_CURLEVEL"), curEquipAdvanceInfo.GetCurrentEquipAdvanceLevel());
            NewAdvanceLevelInfo_Label.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_ADVANCE_NEXTLEVEL"), curEquipAdvanceInfo.GetCurrentEquipAdvanceLevel() + 1);
        }
        else
        {
            OldAdvanceStrengthenInfo_GridView.Clear();
            OldAdvanceStrengthenInfo_GridView.Init(0, null);
            OldAdvanceStrengthenInfo_GridView.UpdateView();
            NewAdvanceStrengthenInfo_GridView.Clear();
            NewAdvanceStrengthenInfo_GridView.Init(0, null);
            NewAdvanceStrengthenInfo_GridView.UpdateView();
            OldAdvanceLevelInfo_Label.text = string.Empty;
            NewAdvanceLevelInfo_Label.text = string.Empty;
        }
    }

    /// <summary>
    /// This method sets the visibility of the material rows and then fills in the needed versus
    /// owned counts and the costs. Both item rows are filled whenever the item can still progress,
    /// though only one page is visible at a time.
    /// </summary>
    void RefreshItemInfo()
    {
        if (curEquipState == EquipState.CanNotAdvance
            || curEquipState == EquipState.NotValid
            || curEquipState == EquipState.NoEquipSelected)
        {
            if (UpgradeStarItem_Node != null && UpgradeStarItem_Node.activeSelf)
            {
                UpgradeStarItem_Node.gameObject.SetActive(false);
            }
            if (BreakItem_Node != null && BreakItem_Node.activeSelf)
            {
                BreakItem_Node.gameObject.SetActive(false);
            }
            if (UpgradeFull_Node != null && UpgradeFull_Node.gameObject.activeSelf)
            {
                UpgradeFull_Node.gameObject.SetActive(false);
            }
            if (AutoUpgradeCheckBox != null)
            {
                AutoUpgradeCheckBox.gameObject.SetActive(false);
            }
        }
        else if(curEquipState == EquipState.FullStarFullStep)
        {
            if (UpgradeStarItem_Node != null && UpgradeStarItem_Node.activeSelf)
            {
                UpgradeStarItem_Node.gameObject.SetActive(false);
            }
            if (BreakItem_Node != null && BreakItem_Node.activeSelf)
            {
                BreakItem_Node.gameObject.SetActive(false);
            }
            if (AutoUpgradeCheckBox != null)
            {
                AutoUpgradeCheckBox.gameObject.SetActive(false);
            }
            if (UpgradeStarItemBuy_Btn != null)
            {
                UpgradeStarItemBuy_Btn.Show(false);
            }
            if (BreakItemBuy_Btn != null)
            {
                BreakItemBuy_Btn.Show(false);
            }
            if (UpgradeFull_Node != null && !UpgradeFull_Node.gameObject.activeSelf)
            {
                UpgradeFull_Node.gameObject.SetActive(true);
            }
        }
        else
        {
            if (UpgradeFull_Node != null && UpgradeFull_Node.gameObject.activeSelf)
            {
                UpgradeFull_Node.gameObject.SetActive(false);
            }
            if (UpgradeStarItem_Node != null && !UpgradeStarItem_Node.activeSelf)
            {
                UpgradeStarItem_Node.gameObject.SetActive(true);
            }
            if (BreakItem_Node != null && !BreakItem_Node.activeSelf)
            {
                BreakItem_Node.gameObject.SetActive(true);
            }

            if (UpgradeStarItemBuy_Btn!=null)
            {
                UpgradeStarItemBuy_Btn.Show(false);
            }
            if(BreakItemBuy_Btn!=null)
            {
                BreakItemBuy_Btn.Show(false);
            }
           
            if (AutoUpgradeCheckBox != null)
            {
                AutoUpgradeCheckBox.gameObject.SetActive(true);
            }

            if (curEquipAdvanceInfo != null)
            {
                // This local variable hides the field with the same name and reads the config
                // again from the advance info.
                EQUIP_TRAIN_CONFIG curEquipTrainConfig = curEquipAdvanceInfo.GetCurEquipAdvanceLevelStarConfig();
                int reqItemId;
                int reqItemNum;
                int reqItemMoney;
                int reqItemHaveNum;
                UEIvtrItem reqItem;
                if (curEquipTrainConfig != null)
                {
                    reqItemId = curEquipTrainConfig.train_req_item_id;
                    reqItemNum = curEquipTrainConfig.train_req_item_num;
                    reqItemMoney = curEquipTrainConfig.train_req_money;
                    reqItemHaveNum = UEGlobal.GetHostPackSet().GetItemNum((uint)reqItemId);
                    reqItem = UEIvtrItem.CreateItem((uint)reqItemId, 0, 0);

                    if (UpgradeStarItem_Icon != null)
                    {
                        UEUITools.SetSpriteName(UpgradeStarItem_Icon, reqItem.GetIconName());
                    }
                    if (UpgradeStarItemNum_Label != null)
                    {
                       
                        UpgradeStarItemNum_Label.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_ITEM_NUM"), reqItemHaveNum.ToString(), reqItemNum.ToString());
                        // For example, a need of 3 with 5 owned shows "5" and "3" through the
                        // format string in white; with 1 owned the count turns red.
                        if (reqItemNum <= reqItemHaveNum)
                        {
                            UpgradeStarItemNum_Label.color = Color.white;
                        }
                        else
                        {
                            UpgradeStarItemNum_Label.color = Color.red;
                        }
                    }
                    if (UpgradeStarGoldNum_Label != null)
                    {

                        UpgradeStarGoldNum_Label.text = reqItemMoney.ToString();
                    }

                    if (UpgradeStarItemBuy_Btn != null)
                    {
                        UpgradeStarItemBuy_Btn.Show(false);
                    }
                    reqItemId = curEquipTrainConfig.advance_req_item_id;
                    reqItemNum = curEquipTrainConfig.advance_req_item_num;
                    reqItemMoney = curEquipTrainConfig.advance_req_money;
                    reqItemHaveNum = UEGlobal.GetHostPackSet().GetItemNum((uint)reqItemId);
                    reqItem = UEIvtrItem.CreateItem((uint)reqItemId, 0, 0);

                    if (BreakItem_Icon != null)
                    {
                        UEUITools.SetSpriteName(BreakItem_Icon, reqItem.GetIconName());
                    }
                    if (BreakItemNum_Label != null)
                    {
                        if (reqItemNum <= reqItemHaveNum)
                        {
                            BreakItemNum_Label.color = Color.white;
                        }
                        else
                        {
                            BreakItemNum_Label.color = Color.red;
                        }
                        BreakItemNum_Label.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_ITEM_NUM"), reqItemHaveNum.ToString(), reqItemNum.ToString());
                    }
                    if (BreakGoldNum_Label != null)
                    {
                        BreakGoldNum_Label.text = reqItemMoney.ToString();
                    }
                    // The break buy button appears only when the player is short of the advance
                    // item and the item is actually needed; the star buy button stays hidden in
                    // every branch.
                    if (reqItemHaveNum < reqItemNum && reqItemNum > 0)
                    {
                        if (BreakItemBuy_Btn != null)
                        {
                            BreakItemBuy_Btn.Show(true);
                        }
                    }
                    else
                    {
                        if (BreakItemBuy_Btn != null)
                        {
                            BreakItemBuy_Btn.Show(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// This method fills a star grid cell from the cached record at the same index; any cell that
    /// is not a DlgEquipAdvanceStarCell, or whose index is out of range, is left untouched.
    /// </summary>
    public void OnCreateStarGridCell(DlgGridCell item, int index)
    {
        DlgEquipAdvanceStarCell starCell = item as DlgEquipAdvanceStarCell;
        if (starCell != null && curEquipStarInfo != null && curEquipStarInfo.Length > 0 && index >= 0 && index < curEquipStarInfo.Length)
        {
            starCell.Init(index, curEquipStarInfo[index]);
        }
    }

    /// <summary>
    /// Row 0 shows reinforce_prop_add, row 1 shows gem_prop_add and row 2 shows refine_prop_add.
    /// Each is multiplied by 100 before FloatToInt, so 0.15 becomes 15. Other indices are ignored,
    /// and rows are blanked when there is no config.
    /// </summary>
    public void OnCreateEquipCurEquipAdvanceLevelInfoCell(DlgGridCell item, int index)
    {
        if (item != null)
        {
            UILabel reinLabel = item.GetCellComponent<UILabel>(0);
            if (reinLabel != null && curEquipTrainConfig != null)
            {
                if (index == 0)
                {
                    reinLabel.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_STRENGTHEN_EFFECT1"), BelraVex.UEMathUtil.FloatToInt(curEquipTrainConfig.reinforce_prop_add * 100.0f).ToString());
                }
                else if (index == 1)
                {
                    reinLabel.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_STRENGTHEN_EFFECT2"), BelraVex.UEMathUtil.FloatToInt(curEquipTrainConfig.gem_prop_add * 100.0f).ToString());
                }
                else if (index == 2)
                {
                    reinLabel.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_STRENGTHEN_EFFECT3"), BelraVex.UEMathUtil.FloatToInt(curEquipTrainConfig.refine_prop_add * 100.0f).ToString());
                }
            }
            else if (reinLabel != null)
            {
                reinLabel.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// This works like the current-level cell builder but reads curEquipNextTrainConfig, so the
    /// break page can show the next level's values beside the current ones.
    /// </summary>
    public void OnCreateEquipCurEquipNextAdvanceLevelInfoCell(DlgGridCell item, int index)
    {
        if (item != null)
        {
            UILabel reinLabel = item.GetCellComponent<UILabel>(0);
            if (reinLabel != null && curEquipNextTrainConfig != null)
            {
                if (index == 0)
                {
                    reinLabel.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_STRENGTHEN_EFFECT1"), BelraVex.UEMathUtil.FloatToInt(curEquipNextTrainConfig.reinforce_prop_add * 100.0f).ToString());
                }
                else if (index == 1)
                {
                    reinLabel.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_STRENGTHEN_EFFECT2"), BelraVex.UEMathUtil.FloatToInt(curEquipNextTrainConfig.gem_prop_add * 100.0f).ToString());
                }
                else if (index == 2)
                {
                    reinLabel.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_STRENGTHEN_EFFECT3"), BelraVex.UEMathUtil.FloatToInt(curEquipNextTrainConfig.refine_prop_add * 100.0f).ToString());
                }
            }
            else if (reinLabel != null)
            {
                reinLabel.text = string.Empty;
            }
        }
    }


    #endregion

    #region command
    /// <summary>
    /// This method handles the server reply to an advance (break) request. Success rebuilds
    /// everything and shows the break notice. Failure updates only the blessing display, and only
    /// when the reply matches the selected item.
    /// </summary>
    public void OnCmdAdvance(UEGSS2CEquipAdvanceRe cmd)
    {
        if (cmd == null)
        {
            return;
        }
        // A retcode of zero means the level rose, so the state may change to star or max and the
        // whole selection is rebuilt.
        if (cmd.retcode == 0)
        {
            OnSelectEquipItem();
            RefreshPage();
            ShowBreakSuccessEffect();
        }
        else
        {
            // The reply must match the selected item's tid, location and slot; otherwise the
            // player has moved on and the panel is left alone.
            if (mSelectItem == null
                || mSelectItem.Tid != cmd.tid
                || mSelectIvtrType != (IVTR_TYPE)cmd.location
                || mSelectSlot != cmd.index)
            {
                return;
            }
            // EffectFly must run before RefreshSelectEquipBlessingInfo because it reads the old
            // mLastBless as the flight's start. The refresh then stores the new ratio, which Tick
            // writes to the bar when the flight ends.
            FireBreakEffect();
            EffectFly(curEquipAdvanceInfo.GetCurrentEquipBlessingValue());
            RefreshSelectEquipBlessingInfo();
            RefreshBlessingAndAdvanceCompareInfo();
            RefreshItemInfo();
            ShowMsgTip(PageMessageType.BreakFail);
        }
    }

    /// <summary>
    /// This method handles the server reply to a star train request. On success for the selected
    /// item, it finds the first open cell whose star count rose, updates that cell, refreshes the
    /// page and animates that star.
    /// </summary>
    public void OnCmdTrainStar(UEGSS2CEquipTrainRe cmd)
    {
        if (cmd == null)
        {
            return;
        }
        if (cmd.retcode == 0)
        {
            if (mSelectItem == null
                || mSelectItem.Tid != cmd.tid
                || mSelectIvtrType != (IVTR_TYPE)cmd.location
                || mSelectSlot != cmd.index)
            {
                return;
            }
          // The stars come from the advance info while the cached cells still hold the old counts;
          // comparing them here, before any reselect rebuilds the cache, is what reveals which
          // cell gained a star.
          EquipAdvanceProp[] starsInfo = null;
          if (curEquipState != EquipState.NoEquipSelected
              && curEquipState != EquipState.CanNotAdvance
              && curEquipState != EquipState.NotValid
              && curEquipInfo != null
              && curEquipAdvanceInfo != null)
          {
            starsInfo = curEquipAdvanceInfo.GetCurrentEquipAdvanceStarsInfo();
          }

          int fireIndex = -1;

          if (curEquipPropOpenNum > 0 && curEquipStarInfo != null && curEquipStarInfo.Length >= curEquipPropOpenNum
                  && starsInfo!=null && starsInfo.Length>= curEquipPropOpenNum)
            {
              
              for(int i=0;i< curEquipPropOpenNum;i++)
              {
                  // The first cell whose cached stars are below the new count wins, and the loop
                  // stops. For example, cached counts of [3, 2] against new counts of [3, 3] set
                  // fireIndex to 1, so one cell animates per reply.
                  if (curEquipStarInfo[i] != null && starsInfo[i] != null && curEquipStarInfo[i].star < starsInfo[i].stars)
                  {
                      curEquipStarInfo[i].refineId = starsInfo[i].RefineId;
                      curEquipStarInfo[i].star = starsInfo[i].stars;
                      curEquipStarInfo[i].baseRatio = starsInfo[i].ratio_pervious;
                      curEquipStarInfo[i].addRatio = starsInfo[i].ratio_present;
                      curEquipStarInfo[i].isActive = true;
                      curEquipStarInfo[i].openLevel = curEquipAdvanceInfo.GetPropOpenLevel(i+1);
                      curEquipStarInfo[i].starLimit = curEquipStarLimit;
                      curEquipStarInfo[i].isDisPlay = true;
                      fireIndex = i;
                      break;
                  }
              }
              
            }
          // When stars become full, the whole selection is rebuilt, and that moves the page to
          // break or max; otherwise only material counts change, and the grid keeps its cells for
          // FireUpgradeEffect.
          if (curEquipAdvanceInfo.IsEquipAdvanceCurFullStar())
          {
              FireEffect=false;
              OnSelectEquipItem();
              RefreshPage();
          }
          else
          {
              RefreshItemInfo();
          }
            ShowMsgTip(PageMessageType.TrainSuccess);
            if (fireIndex >= 0)
            {
                FireUpgradeEffect(fireIndex);
            }
        }
        else
        {
            // A failed train for the selected item only refreshes material counts, since items or
            // money may have been spent, and then shows the failure notice.
            if (mSelectItem == null
                || mSelectItem.Tid != cmd.tid
                || mSelectIvtrType != (IVTR_TYPE)cmd.location
                || mSelectSlot != cmd.index)
            {
                return;
            }
            RefreshItemInfo();
            ShowMsgTip(PageMessageType.TrainFail);
        }
    }

    /// <summary>
    /// This method searches the star grid for the cell whose Index matches, re-initialises it from
    /// the updated cache record and restarts its star effect.
    /// </summary>
    public void FireUpgradeEffect(int index)
    {
        if (StarGridView == null)
        {
            return;
        }
        List<DlgGridCell> starCellList = StarGridView.GetCellList();
        for (int i = 0; i < starCellList.Count; i++)
        {
            DlgEquipAdvanceStarCell cell = starCellList[i].GetComponent<DlgEquipAdvanceStarCell>();
            if (cell != null && cell.Index == index && curEquipStarInfo != null && curEquipStarInfo.Length > 0 && index >= 0 && index < curEquipStarInfo.Length)
            {
                cell.Init(index, curEquipStarInfo[index]);
                cell.FreeEffect();
                cell.FireStarEffect();
            }
        }
    }

    /// <summary>
    /// This method shows the break-success notice and starts the two-second mFireBreak window that
    /// Tick clears, but only when EffectNode and the UI manager exist.
    /// </summary>
    public void ShowBreakSuccessEffect()
    {
        if (EffectNode != null)
        {
            UIManager uiManager = UEGlobal.GetUIMan();
            if( uiManager == null )
            {
                return;
            }

            PlayTweenBack();
            ShowMsgTip(PageMessageType.BreakSuccess);
            mFireBreakTime = Time.realtimeSinceStartup;
            mFireBreak = true;
        }
    }

    void PlayTweenBack()
    {
    }

    /// <summary>
    /// This method launches the blessing flight from EffectNode to the bar. It runs a 0.25 second
    /// Bezier move to the old fill point and prepares the second target and fill rate that Tick
    /// uses in the next 0.2 seconds. It does nothing outside the break state.
    /// </summary>
    public void EffectFly(int bless)
    {
        if (curEquipState != EquipState.FullStarNotStepNotBlessing
            || curEquipInfo == null
            || curEquipAdvanceInfo == null)
        {
            return;
        }
        UIManager uiManager = UEGlobal.GetUIMan();
        if (uiManager == null)
        {
            return;
        }

        if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.EQUIPADVANCE))
        {
            uiManager.AddEffect(BLESSEFFECT, EffectNodeProgressBar.transform);
        }
        // The new ratio is bless divided by the cached limit; a ratio above 1 is taken as 0, and a
        // limit of zero or below leaves it at 0.
        float blessing = 0.0f;
        if (curEquipMaxBlessingValue > 0)
        {
            blessing = ((float)bless) / ((float)curEquipMaxBlessingValue);
        }
        if (blessing > 1.0f)
        {
            blessing = 0.0f;
        }
        EffectNodeProgressBar.SetActive(false);
        FireEffect = true;
        mBreakEffectNodeBegin.SetActive(true);
        // The fill point is (ratio minus 0.5) times the foreground width plus the bar's local x.
        // For example, a ratio of 0.75 with a width of 400 and x of 10 gives 110.
        mBreakEffectNodeEnd.transform.localPosition = new Vector3((mLastBless - 0.5f) * Break_ProgressBar.foregroundWidget.width + Break_ProgressBar.transform.localPosition.x, Break_ProgressBar.transform.localPosition.y, 0.0f);
        
        Vector3 origin = mBreakEffectNodeBegin.transform.position;
        Vector3 end = mBreakEffectNodeEnd.transform.position;
        Vector3 max = end - origin;
        // The first control point is halfway along x at the start height, and the second is at the
        // end's x, halfway up in y, which gives a curved path toward the bar.
        Vector3 controlpoint0 = new Vector3(0.5f * max.x + origin.x, origin.y, 0.0f);
        Vector3 controlpoint1 = new Vector3(end.x, origin.y + 0.5f * max.y, 0.0f);
        UEUITools.MoveOnRandomBezier(mBreakEffectNodeBegin, origin, end, controlpoint0, controlpoint1, 0.25f, 0.0f, iTween.EaseType.linear);
        mFlyBegin = Time.realtimeSinceStartup;
        mBreakEffectNodeEndSecond.transform.localPosition = new Vector3((blessing - 0.5f) * Break_ProgressBar.foregroundWidget.width + Break_ProgressBar.transform.localPosition.x, Break_ProgressBar.transform.localPosition.y, 0.0f);
        // For example, going from 0.3 to 0.5 gives (0.5 − 0.3) / 0.2 = 1.0 per second, which Tick
        // applies over its 0.2 second fill window.
        mBlessDelta = (blessing - mLastBless) / 0.2f;
    }

    public void FireBreakEffect()
    {
        
    }
    #endregion

    /// <summary>
    /// This method plays tween fullStarTweenID forward on entering the break state and backward on
    /// leaving it; staying in the same state plays nothing.
    /// </summary>
    public void UITweenPlay(EquipState nowState, EquipState preState)
    {
        if(nowState == EquipState.FullStarNotStepNotBlessing
            && preState != EquipState.FullStarNotStepNotBlessing
            )
        {
            UEUITools.PlayTween(this, fullStarTweenID, true);
        }
        else if(nowState != EquipState.FullStarNotStepNotBlessing
                && preState == EquipState.FullStarNotStepNotBlessing)
        {
            UEUITools.PlayTween(this, fullStarTweenID, false);
        }
    }

    /// <summary>
    /// These are the page choices passed to SwitchPageState; InitEmptyState shows the same node as
    /// UpgradeStarState.
    /// </summary>
    enum PageState
    {
        InitEmptyState,
        UpgradeStarState,
        BreakStepState,
    }

    /// <summary>
    /// This is the selection classification from OnSelectEquipItem. The first three values block
    /// every action, NotStarNotStep and NotStarFullStep allow star training,
    /// FullStarNotStepNotBlessing allows breaking, and FullStarFullStep allows nothing.
    /// </summary>
    public enum EquipState
    {
        NotValid = 0,
        NoEquipSelected,
        CanNotAdvance,
        NotStarNotStep,
        FullStarNotStepNotBlessing,
        NotStarFullStep,
        FullStarFullStep,
    }

    /// <summary>
    /// This holds the display data for one star cell, passed to DlgEquipAdvanceStarCell.Init; the
    /// constructor and DefaultValue give the same all-zero, hidden state.
    /// </summary>
    public class EquipStarCellInfo
    {
        public int refineId;
        public int star;
        public float baseRatio;
        public float addRatio;
        public bool isActive;
        public int openLevel;
        public bool isDisPlay;//是否显示
        public int starLimit;
		
		public EquipStarCellInfo()
        {
            DefaultValue();
        }

        public void DefaultValue()
        {
            refineId = 0;
            star = 0;
            baseRatio = 0.0f;
            addRatio = 0.0f;
            isActive = false;
            openLevel = 0;
            isDisPlay = false;
            starLimit = 0;
        }
    }

    private enum PageMessageType
    {
        TrainSuccess,
        TrainFail,
        BreakSuccess,
        BreakFail,
    }
	

    /// <summary>
    /// This method maps each page message to its string key and notification type, then shows it
    /// through UEGlobal.ShowNotify.
    /// </summary>
    private void ShowMsgTip(PageMessageType type)
    {
        if (type == PageMessageType.BreakFail)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("EQUIPADVANCE_BREAK_FAIL"),DlgTipMan.MessageType.SUCCES);
            return;
        }
        else if (type == PageMessageType.BreakSuccess)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("EQUIPADVANCE_BREAK_SUCCEED"), DlgTipMan.MessageType.SPECIAL);
            return;
        }
        else if (type == PageMessageType.TrainFail)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("EQUIPADVANCE_UPGRADE_FAIL"),DlgTipMan.MessageType.ERROR);
            return;
        }
        else if (type == PageMessageType.TrainSuccess)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("EQUIPADVANCE_UPGRADE_SUCCEED"),DlgTipMan.MessageType.SUCCES);
            return;
        }
    }

    #region UI Control

    /// <summary>
    /// This method sends one star train request if the item, money and state allow it, and records
    /// the time so Tick can repeat after MOUNTAUTOUPGRADETIME. Any shortage or unsuitable state
    /// unchecks the box and stops the run.
    /// </summary>
    public void OnAutoUpgradeChecked(bool isChecked)
    {
        UEHostTreasure hostMoney = UEGlobal.GetHostTreasure();
        if (hostMoney == null)
        {
            return;
        }

        UEHostPackSet hostPackage = UEGlobal.GetHostPackSet();
        if (hostPackage == null)
        {
            return;
        }

        if (AutoUpgradeCheckBox == null)
        {
            return;
        }

        // An uncheck does nothing here; the run stops on its own because Tick only calls in while
        // the box is checked.
        if (isChecked == false)
        {
            return;
        }

        if (curEquipState == EquipState.NotStarFullStep
            || curEquipState == EquipState.NotStarNotStep)
        {
            if (curEquipTrainConfig != null
                && curEquipInfo != null
                && curEquipAdvanceInfo != null)
            {
                int reqItemId = curEquipTrainConfig.train_req_item_id;
                int reqItemNum = curEquipTrainConfig.train_req_item_num;
                long reqItemMoney = curEquipTrainConfig.train_req_money;
                int reqItemHaveNum = UEGlobal.GetHostPackSet().GetItemNum((uint)reqItemId);
                long heroMoney = UEGlobal.GetHostTreasure().Money;
                UEIvtrItem hostItem = UEIvtrItem.CreateItem((uint)curEquipTrainConfig.train_req_item_id, 0, 1);
                // For example, needing 5 items with 3 owned stops the run with a notice that names
                // the item; needing 0 never blocks, whatever is owned.
                if (reqItemNum > reqItemHaveNum && reqItemNum > 0 && hostItem != null)
                {
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EQUIPADVANCE_TRAIN_ITEM_NOTENOUGH"), hostItem.Name), DlgTipMan.MessageType.ERROR);
                    AutoUpgradeCheckBox.SetChecked(false, false);
                    mLastAutoUpgrade = 0.0f;
                    return;
                }
                if (reqItemMoney > heroMoney)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("EQUIPADVANCE_TRAIN_MONEY_NOTENOUGH"), DlgTipMan.MessageType.ERROR);
                    AutoUpgradeCheckBox.SetChecked(false, false);
                    mLastAutoUpgrade = 0.0f;
                    return;
                }
                // The request always targets the equipment inventory at mSelectSlot, cast to
                // ushort, with the item's Tid for the server to match in OnCmdTrainStar.
                UEC2SCmd.EquipTrain(IVTR_TYPE.IVTR_EQUIPMENT, (ushort)mSelectSlot, (int)curEquipInfo.Tid);
                mLastAutoUpgrade = BelraVex.BelraVexRoot.RealTime.RealTime;
            }
        }
        else
        {
            AutoUpgradeCheckBox.SetChecked(false, false);
            mLastAutoUpgrade = 0.0f;
        }
    }

    /// <summary>
    /// This method opens the shop dialog for the star training item, but only in the two
    /// star-training states.
    /// </summary>
    void OnUpgradeStarItemBuyBtnClick()
    {
        if (curEquipState == EquipState.NotStarNotStep || curEquipState == EquipState.NotStarFullStep)
        {
            if (curEquipInfo != null && curEquipAdvanceInfo != null && curEquipTrainConfig != null)
            {
                DlgGeneralItemBuy dialog = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);
                if (dialog != null)
                {
                    dialog.InitData((uint)curEquipTrainConfig.train_req_item_id, -1);
                }
            }
        }
    }

    /// <summary>
    /// This method opens the shop dialog for the break item, taken from advance_req_item_id, but
    /// only in the break state.
    /// </summary>
    void OnBreakItemBuyBtnClick()
    {
        if (curEquipState == EquipState.FullStarNotStepNotBlessing)
        {
            if (curEquipInfo != null && curEquipAdvanceInfo != null && curEquipTrainConfig != null)
            {
                DlgGeneralItemBuy dialog = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);
                if (dialog != null)
                {
                    dialog.InitData((uint)curEquipTrainConfig.advance_req_item_id, -1);
                }
            }
        }
    }

    /// <summary>
    /// This method makes the same item and money checks as auto-upgrade before sending a single
    /// EquipTrain, but it never touches the checkbox or its timer.
    /// </summary>
    void OnUpgradeStarBtnClick()
    {
        if (curEquipState == EquipState.NotStarFullStep || curEquipState == EquipState.NotStarNotStep)
        {
            if (curEquipTrainConfig != null
                && curEquipInfo != null
                && curEquipAdvanceInfo != null)
            {
                int reqItemId = curEquipTrainConfig.train_req_item_id;
                int reqItemNum = curEquipTrainConfig.train_req_item_num;
                long reqItemMoney = curEquipTrainConfig.train_req_money;
                int reqItemHaveNum = UEGlobal.GetHostPackSet().GetItemNum((uint)reqItemId);
                long heroMoney = UEGlobal.GetHostTreasure().Money;
                UEIvtrItem hostItem = UEIvtrItem.CreateItem((uint)curEquipTrainConfig.train_req_item_id, 0, 1);
                if (reqItemNum > reqItemHaveNum && reqItemNum > 0 && hostItem != null)
                {
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EQUIPADVANCE_TRAIN_ITEM_NOTENOUGH"), hostItem.Name), DlgTipMan.MessageType.ERROR);
                    return;
                }
                if (reqItemMoney > heroMoney)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("EQUIPADVANCE_TRAIN_MONEY_NOTENOUGH"), DlgTipMan.MessageType.ERROR);
                    return;
                }
                UEC2SCmd.EquipTrain(IVTR_TYPE.IVTR_EQUIPMENT, (ushort)mSelectSlot, (int)curEquipInfo.Tid);
                
            }
        }
    }

    /// <summary>
    /// In the break state, this method checks the advance item and money, then sends EquipAdvance;
    /// the reply arrives in OnCmdAdvance.
    /// </summary>
    void OnBreakBtnClick()
    {
        if (curEquipState == EquipState.FullStarNotStepNotBlessing)
        {
            if (curEquipTrainConfig != null
                && curEquipInfo != null
                && curEquipAdvanceInfo != null)
            {
                int reqItemId = curEquipTrainConfig.advance_req_item_id;
                int reqItemNum = curEquipTrainConfig.advance_req_item_num;
                long reqItemMoney = curEquipTrainConfig.advance_req_money;
                int reqItemHaveNum = UEGlobal.GetHostPackSet().GetItemNum((uint)reqItemId);
                long heroMoney = UEGlobal.GetHostTreasure().Money;
                UEIvtrItem hostItem = UEIvtrItem.CreateItem((uint)curEquipTrainConfig.advance_req_item_id, 0, 1);
                if (reqItemNum > reqItemHaveNum && reqItemNum > 0 && hostItem != null)
                {
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EQUIPADVANCE_ADVANCE_ITEM_NOTENOUGH"), hostItem.Name), DlgTipMan.MessageType.ERROR);
                    return;
                }
                if (reqItemMoney > heroMoney)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("EQUIPADVANCE_TRAIN_MONEY_NOTENOUGH"), DlgTipMan.MessageType.ERROR);
                    return;
                }
                UEC2SCmd.EquipAdvance(IVTR_TYPE.IVTR_EQUIPMENT, (ushort)mSelectSlot, (int)curEquipInfo.Tid);
            }
        }
    }

    /// <summary>
    /// This method shows the hover card for the training item only in star-training states and only
    /// when the configured item id is positive.
    /// </summary>
    void OnUpgradeStarItemBtnClick()
    {
        if (curEquipState == EquipState.NotStarFullStep || curEquipState == EquipState.NotStarNotStep)
        {
            if (curEquipInfo != null && curEquipAdvanceInfo != null && curEquipTrainConfig != null && curEquipTrainConfig.train_req_item_id > 0)
            {
                UIUtility.ShowIvtrItemHover((uint)curEquipTrainConfig.train_req_item_id, DlgEquipHover.From.Other);
            }
        }
    }

    /// <summary>
    /// This method shows the hover card for the break item only in the break state and only when
    /// advance_req_item_id is positive.
    /// </summary>
    void OnBreakItemBtnClick()
    {
        if (curEquipState == EquipState.FullStarNotStepNotBlessing)
        {
            if (curEquipInfo != null && curEquipAdvanceInfo != null && curEquipTrainConfig != null && curEquipTrainConfig.advance_req_item_id > 0)
            {
                UIUtility.ShowIvtrItemHover((uint)curEquipTrainConfig.advance_req_item_id, DlgEquipHover.From.Other);
            }
        }
    }

    #endregion
}
