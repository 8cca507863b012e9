/*
 * Drives the main in-game HUD panel: it wires the HUD buttons to their handlers once in OnInit,
 * then keeps the panel's buttons, labels and child dialogs in step with global game state. Tick
 * runs NormalTick every frame for the mount cooldown cover and the exp speed-up tip. It calls
 * SlowTick each time mSlowTickCounter fills, and most visibility checks run there: center buttons,
 * bag, instance timer, team match, records, mount, marriage nodes and tower bonus. OnShow does a
 * full refresh, including an immediate SlowTick, and switches the layout between the newbie
 * instance and normal play. Most click handlers first refuse with a notice in central-server mode
 * or the chaos maze map. The counters, the bag tween flag and the cached duel and tower values
 * carry state between calls, so several updates happen only on change.
 */
using UnityEngine;

public class DlgMain : DlgPanel
{
    public DlgButton _openMainButtons = null;

    public DlgButton _tabButton = null;

    public DlgButton _changeViewBtn = null;

    public DlgButton _robotBtn = null;
    public DlgButton _mapBtn = null;

    public UILabel _curViewLabel = null;

    public UILabel _line = null;
    public UILabel _map = null;

    public UISprite _robotSprite = null;

    public DlgButton ReleaseHug = null;

    public DlgButton MountBtn = null;
    public UISprite MountBtnCover = null;

    public DlgButton TeamMatchBtn = null;

    public DlgButton SkipStoryBtn = null;

    public DlgButton FriendBtn = null;

    public DlgButton MailBtn = null;

    public GameObject NewMsgFlag = null;

    public GameObject NewMailFlag = null;

    public DlgButton BagBtn = null;

    public DlgLocalInfo LocalInfo = null;

    public DlgButton ExpCompensationBtn = null;

    public DlgButton BuyBackBtn = null;

    public DlgButton OpenServerBtn = null;

    public UILabel LabPKLeftTime = null;

    public DlgButton ScreenShotBtn = null;

    public DlgAutoMoving _IsAutoMovingObj = null;

    public GameObject _TopRight = null;

    public GameObject _TopLeft = null;

    public GameObject _DownRight = null;

    public GameObject _DynamaicTopLeft = null;

    public GameObject _NewbieTopLeft = null;

    public GameObject _BagFullAlarm = null;

    /// <summary>
    /// Objects deactivated by ShowObjsInFirst(false) while the host is in the newbie instance and
    /// reactivated in normal play; null entries are skipped.
    /// </summary>
    public GameObject[] HideInFirstObjs = null;

    public GameObject EngagedNode = null;

    public GameObject CancelEngagedNode = null;

    public GameObject DivorceNode = null;

    public DlgButton ExpSpeedUpBtn = null;

    public GameObject ExpSpeedUpTip = null;
    public UILabel TowerExpAdd_Label = null;

    /// <summary>
    /// Tween group id that CheckBagBtn plays and resets on the bag button.
    /// </summary>
    private const int bagGroupTweenId = 51;

    /// <summary>
    /// Records whether the bag tween is idle, so it plays once on entering a full or nearly-full
    /// state and resets once on return to free space, not on every slow tick.
    /// </summary>
    private bool isFirstPlaybagTween = true;

    /// <summary>
    /// Cooldown counter for the mount button cover; null means no cooldown is running.
    /// MountBtnOnClick creates it and NormalTick drops it when it fills.
    /// </summary>
    private UECounter mMountCounter = null;

    /// <summary>
    /// Counts Tick calls so that SlowTick runs once per cycle of SLOW_TICK_FRAME_INTERNAL
    /// increments instead of every frame.
    /// </summary>
    private UECounter mSlowTickCounter = null;

    private const int SLOW_TICK_FRAME_INTERNAL = 5;

    /// <summary>
    /// Seconds left at or below which SetDuelLeftSec shows the duel countdown label; the tween
    /// mPKLeftSecTweenID plays exactly when this value is reached.
    /// </summary>
    private const int mPKLeftSecTweenTime = 30;

    private const int mPKLeftSecTweenID = 80;

    /// <summary>
    /// Period of mExpSpeedUpCounter, which sets how long the speed-up tip stays visible after a
    /// click. It is measured in the units that UEGlobal.GetTickTime adds each frame.
    /// </summary>
    private const uint EXP_SPEED_UP_INTERVAL = 3000;

    /// <summary>
    /// Period of the mount button cooldown, in the same tick-time units.
    /// </summary>
    private const uint COUNT_DOWN_INTERVAL = 1000;

    /// <summary>
    /// Welfare activity id passed both to GetActivityByID and to DlgWelfare.SelectActivity when the
    /// buy-back button is clicked.
    /// </summary>
    private const int BUY_BACK_ACTIVITY_ID = -2;

    /// <summary>
    /// MainButtonsOnClick refuses the main menu when the dungeon template id equals BLOOD_MAP_ID or
    /// the world instance id equals BLOOD_INSTANCE_ID.
    /// </summary>
    private const uint BLOOD_MAP_ID = 9681;

    private const int BLOOD_INSTANCE_ID = 177;

    /// <summary>
    /// Area id handed to the battle manager's GetInstanceId; the battle record stays hidden in the
    /// instance it returns.
    /// </summary>
    private const uint BLOOD_MONSTER_AREA_ID = 9105;

    /// <summary>
    /// Message id and parameter that TabButtonOnClick posts to the game run.
    /// </summary>
    private const int WM_COMBAT = 204;

    private const int COMBAT_DECOMBAT = 0;

    private UECounter mExpSpeedUpCounter = null;

    /// <summary>
    /// Last duel seconds value handled by SetDuelLeftSec, so repeated calls with the same value do
    /// nothing; -1 until the first non-negative value arrives.
    /// </summary>
    private int mPKLeftSecRec = -1;
    /// <summary>
    /// Last tower exp bonus written to TowerExpAdd_Label; -1 means the label is cleared, so the
    /// next positive bonus is always written.
    /// </summary>
    private int mTowerExpAdd = -1;

    public override void OnInit()
    {
        base.OnInit();
        // The counters are created here, before any Tick; Tick and NormalTick skip them while they
        // are still null.
        mExpSpeedUpCounter = new UECounter();
        mExpSpeedUpCounter.period = EXP_SPEED_UP_INTERVAL;
        // Starts paused, so NormalTick keeps the speed-up tip hidden until ExpSpeedUpClick
        // unpauses it.
        mExpSpeedUpCounter.pause = true;
        mSlowTickCounter = new UECounter();
        mSlowTickCounter.period = SLOW_TICK_FRAME_INTERNAL;

        UEGlobal.GetUIMan().CloseDialog<DlgProgressBar>();

        if(_IsAutoMovingObj != null)
        {
            _IsAutoMovingObj.Hide();
        }
        if (_openMainButtons != null)
        {
            _openMainButtons.SetOnClickCallback(MainButtonsOnClick);
        }
        if (_tabButton != null)
        {
            _tabButton.SetOnClickCallback(TabButtonOnClick);
        }

        if (_changeViewBtn != null)
        {
            _changeViewBtn.SetOnClickCallback(ChangeViewOnClick);
        }
        if (_robotBtn != null)
        {
            _robotBtn.SetOnClickCallback(ChangeRobotState);
        }

        if (_mapBtn != null)
        {
            _mapBtn.SetOnClickCallback(MapButtonOnClick);
        }

        if (ReleaseHug != null)
        {
            ReleaseHug.SetOnClickCallback(ReleaseHugButtonOnClick);
        }

        if (MountBtn != null)
        {
            MountBtn.SetOnClickCallback(MountBtnOnClick);
        }

        if (TeamMatchBtn != null)
        {
            TeamMatchBtn.SetOnClickCallback(TeamMatchOnClick);
        }

        if (MountBtnCover != null)
        {
            // The cooldown cover is shown only from MountBtnOnClick until NormalTick finishes the
            // countdown.
            MountBtnCover.gameObject.SetActive(false);
        }

        if (SkipStoryBtn != null)
        {
            SkipStoryBtn.SetOnClickCallback(SkipStoryBtnOnClick);
        }

        if (FriendBtn != null)
        {
            FriendBtn.SetOnClickCallback(FriendBtnOnClick);
        }

        if (MailBtn != null)
        {
            MailBtn.SetOnClickCallback(MailBtnOnClick);
        }

        if(BagBtn != null)
        {
            BagBtn.SetOnClickCallback(BagBtnOnClick);
        }

        if (ExpCompensationBtn != null)
        {
            ExpCompensationBtn.SetOnClickCallback(ExpCompensationBtnClick);
        }

        if (BuyBackBtn != null)
        {
            BuyBackBtn.SetOnClickCallback(BuyBackBtnClick);
        }

        if (OpenServerBtn != null)
        {
            OpenServerBtn.SetOnClickCallback(OpenServerBtnClick);
        }

        if (ExpSpeedUpBtn != null)
        {
            ExpSpeedUpBtn.SetOnClickCallback(ExpSpeedUpClick);
        }

        if (LabPKLeftTime != null)
        {
            // Stays hidden until SetDuelLeftSec receives a value at or below mPKLeftSecTweenTime.
            LabPKLeftTime.gameObject.SetActive(false);
        }
        if (ScreenShotBtn != null)
        {
            // The screenshot button's visibility is set only here, from the SDK's share
            // capability; nothing else in the panel changes it.
            ScreenShotBtn.Show(SDKMan.GetInstance().CanShare());
            ScreenShotBtn.SetOnClickCallback(ScreenShotClick);
        }

        // Sets the view label and the center buttons right away instead of waiting for the first
        // SlowTick.
        UpdateViewLabel();
        CheckCenterBtns();
        // The task dialog is shown once here; OnShow later only resets its position.
        DlgMainTask task = GetDialog<DlgMainTask>();
        if (task != null)
        {
            task.Show();
        }
    }

    private void ExpCompensationBtnClick()
    {
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEExpCompensationMan expCompensation = UEGlobal.GetExpCompensation();
        // Repeats the visibility test of CheckCenterBtns. The button state is refreshed only on
        // slow ticks, so it may lag a change in these conditions.
        if (expCompensation != null && expCompensation.CanShowSmalExpBtn && !UEGlobal.IsServerCentral() && !UEPlayerUtil.IsHostInChaosMazeMap())
        {
            DlgExpCompensation dlg = UEGlobal.GetUIMan().OpenDialog<DlgExpCompensation>();
            if (dlg != null)
            {
                dlg.UpdateView();
            }
        }
    }

    private void OpenServerBtnClick()
    {
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEGlobal.GetConfig()!=null)
        {
            // Recording the click and saving it makes CheckCenterBtns hide the open-server button
            // from then on, because its condition requires hasClickOpenServerBtn to be false.
            UEGlobal.GetConfig().GameSet.hasClickOpenServerBtn = true;
            UEGlobal.GetConfig().SaveGameConfigs(true);
        }
        DlgChargeMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>();
        if (dlg != null)
        {
            dlg.ClickTab(DlgChargeMain.ChargeTab.WELFARE, UEGlobal.GetWelfareMan().GetOpenServerActivity());
            DlgWelfare welfareTab = UEGlobal.GetUIMan().GetDialog<DlgWelfare>();
            if (welfareTab != null)
            {
                if (UEGlobal.GetWelfareMan() != null && UEGlobal.GetWelfareMan().GetOpenServerActivity() != null)
                {
                    welfareTab.SelectActivity(UEGlobal.GetWelfareMan().GetOpenServerActivity().GetID());
                }
            }
        }
    }

    private void BuyBackBtnClick()
    {
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        DlgChargeMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>();
        if (dlg != null)
        {
            UEWelfareMan welfareMan = UEGlobal.GetWelfareMan();
            UEWelfareBase buyBack = null;
            if (welfareMan != null)
            {
                // buyBack stays null when there is no welfare manager; the welfare tab is still
                // opened and BUY_BACK_ACTIVITY_ID is still selected.
                buyBack = welfareMan.GetActivityByID(BUY_BACK_ACTIVITY_ID);
            }
            dlg.ClickTab(DlgChargeMain.ChargeTab.WELFARE, buyBack);
            DlgWelfare welfareTab = UEGlobal.GetUIMan().GetDialog<DlgWelfare>();
            if (welfareTab != null)
            {
                welfareTab.SelectActivity(BUY_BACK_ACTIVITY_ID);
            }
        }
    }

    private void ExpSpeedUpClick()
    {
        if (mExpSpeedUpCounter != null)
        {
            // Each click restarts the countdown and unpauses it, so NormalTick shows the tip for a
            // full EXP_SPEED_UP_INTERVAL after the latest click.
            mExpSpeedUpCounter.Reset(false);
            mExpSpeedUpCounter.pause = false;
        }
    }

    private void BagBtnOnClick()
    {
        // Central-server mode is checked before the chaos maze, so when both hold, the arena
        // notice is the one shown.
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEGlobal.GetHostPackSet()!=null)
        {
            DlgInventory inv = UEGlobal.GetUIMan().OpenDialog<DlgInventory>();
            if (inv != null)
            {
                // The first three checks look for a kind with no room for a single item, and the
                // next three for a kind with no room for five, so a completely full kind wins over
                // a nearly full one. The argument position picks the tab: the second argument
                // gives tab 0, the third tab 1 and the first tab 2. Example: if only
                // CheckPackRoom(5, 0, 0) fails, tab 2 opens.
                if (!UEGlobal.GetHostPackSet().CheckPackRoom(0, 1, 0))
                {
                    inv._tabView.SelectCell(0);
                }
                else if (!UEGlobal.GetHostPackSet().CheckPackRoom(0, 0, 1))
                {
                    inv._tabView.SelectCell(1);
                }
                else if (!UEGlobal.GetHostPackSet().CheckPackRoom(1, 0, 0))
                {
                    inv._tabView.SelectCell(2);
                }
                else if (!UEGlobal.GetHostPackSet().CheckPackRoom(0, 5, 0))
                {
                    inv._tabView.SelectCell(0);
                }
                else if (!UEGlobal.GetHostPackSet().CheckPackRoom(0, 0, 5))
                {
                    inv._tabView.SelectCell(1);
                }
                else if (!UEGlobal.GetHostPackSet().CheckPackRoom(5, 0, 0))
                {
                    inv._tabView.SelectCell(2);
                }
                else
                {
                    // With room in every kind, the tab index saved in the config is reopened, or
                    // tab 0 when there is no config.
                    int index = 0;
                    if(UEGlobal.GetConfig()!=null)
                    {
                        index = UEGlobal.GetConfig().GetDlgIndexSetting(UEConfig.DlgSelectIndexEnum.CURINDEX_DLGINVENTORY);
                    }
                    inv._tabView.SelectCell(index);
                }
            }
           
        }
    }

    private void CheckCenterBtns()
    {
        // The three center buttons form a priority chain: buy-back can show only while exp
        // compensation is hidden, and open-server only while both are hidden. As a result, at most
        // one of them is visible after this runs.
        UEExpCompensationMan expCompensationMan = UEGlobal.GetExpCompensation();
        if (expCompensationMan != null && ExpCompensationBtn != null)
        {
            // Exp compensation is hidden in central-server mode and in the chaos maze map,
            // whatever the manager reports.
            if (UEGlobal.IsServerCentral() || UEPlayerUtil.IsHostInChaosMazeMap())
            {
                ExpCompensationBtn.Show(false);
            }
            else
            {
                ExpCompensationBtn.Show(expCompensationMan.CanShowSmalExpBtn);
            }
        }
        if (BuyBackBtn != null)
        {
            BuyBackBtn.Show(!ExpCompensationBtn.IsShow()
                && UEGlobal.GetWelfareMan() != null
                && UEGlobal.GetWelfareMan().GetBuyBackActivity() != null
                && UEGlobal.GetWelfareMan().GetBuyBackActivity().HasCanShowAward()
                && !UEGlobal.IsServerCentral()
                && !UEPlayerUtil.IsHostInChaosMazeMap());
        }
        if (OpenServerBtn != null)
        {
            OpenServerBtn.Show(!ExpCompensationBtn.IsShow()
                && !BuyBackBtn.IsShow()
                && !UEGlobal.GetConfig().GameSet.hasClickOpenServerBtn
                && UEGlobal.GetWelfareMan() != null
                && UEGlobal.GetWelfareMan().GetOpenServerActivity() != null
                && UEGlobal.GetWelfareMan().GetOpenServerActivity().HasCanShowAward()
                && !UEGlobal.IsServerCentral()
                && !UEPlayerUtil.IsHostInChaosMazeMap());
        }
    }

    /// <summary>
    /// Three levels: no room for one item of each kind turns on the alarm; less than five of some
    /// kind plays the tween only; otherwise the tween is reset. isFirstPlaybagTween false means the
    /// tween was last played and not yet reset.
    /// </summary>
    private void CheckBagBtn()
    {
        // Nothing changes unless the pack set, the bag button and the alarm object all exist.
        if(UEGlobal.GetHostPackSet()!=null && BagBtn!=null && _BagFullAlarm!=null)
        {
            //package obj is all full
            if (!UEGlobal.GetHostPackSet().CheckPackRoom(1, 1, 1, false))
            {
                if(isFirstPlaybagTween)
                {
                    UEUITools.PlayTween(BagBtn.gameObject, bagGroupTweenId, true, false);
                    isFirstPlaybagTween = false;
                }
                //show sign
                _BagFullAlarm.SetActive(true);
            }
                //has least one full
            else if (!UEGlobal.GetHostPackSet().CheckPackRoom(5, 5, 5, false))
            {
                // Coming from free space, the tween plays once; coming down from full, it is
                // already playing and is left running.
                if(isFirstPlaybagTween)
                {
                    UEUITools.PlayTween(BagBtn.gameObject, bagGroupTweenId, true, false);
                    isFirstPlaybagTween = false;
                }
                _BagFullAlarm.SetActive(false);
            }
                //has at least 5 capacity
            else
            {
                // Reset only when the flag shows the tween last ran, so staying in free space does
                // not reset again.
                if(!isFirstPlaybagTween)
                {
                    isFirstPlaybagTween = true;
                    UEUITools.ResetTween(BagBtn.gameObject, bagGroupTweenId, true, true);
                }
                _BagFullAlarm.SetActive(false);
            }
        }
    }

    private void FriendBtnOnClick()
    {
        // A false CanOperateFriend result returns here without any of the notices below.
        if(UEGlobal.GetChatMan() == null || !UEGlobal.GetChatMan().CanOperateFriend(true))
        {
            return;
        }
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        DlgChatMain chatMain = UEGlobal.GetUIMan().OpenDialog<DlgChatMain>();
        if (chatMain != null)
        {
            chatMain.SelectFriendTab(true);
        }
    }

    private void MailBtnOnClick()
    {
        if (UEGlobal.GetChatMan() == null)
        {
            return;
        }
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        DlgChatMain chatMain = UEGlobal.GetUIMan().OpenDialog<DlgChatMain>();
        if (chatMain != null)
        {
            chatMain.ShowMailList();
        }
    }

    public void MainButtonsOnClick()
    {
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        // The blood check needs both the dungeon and the world; a match on either id is enough to
        // refuse.
        UEDungeon dungeon = UEGlobal.GetDungeon();
        UEWorld world = UEGlobal.GetCurWorld();
        if (dungeon != null && world != null)
        {
            if (dungeon.CurTemplID == BLOOD_MAP_ID || world.InstanceID == BLOOD_INSTANCE_ID)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("BLOOD_FORBID"), DlgTipMan.MessageType.ERROR);
                return;
            }
        }

        UEGlobal.GetUIMan().OpenDialog<DlgMainMenu>();
    }

    public void TabButtonOnClick()
    {
        SyraTixRun gr = UEGlobal.GetGameRun();
        if (gr != null)
        {
            // Posts WM_COMBAT with COMBAT_DECOMBAT and zeroed remaining arguments to the game run;
            // without a game run, the click does nothing.
            gr.PostMessage(WM_COMBAT, COMBAT_DECOMBAT, 0, 0, 0, 0);
        }
    }

    protected override void Tick()
    {
        base.Tick();
        // NormalTick runs every frame. SlowTick runs only when mSlowTickCounter fills, and the
        // counter is then reset for the next cycle.
        NormalTick();

        if (mSlowTickCounter != null)
        {
            mSlowTickCounter.IncCounter(1);
            if (mSlowTickCounter.IsFull())
            {
                mSlowTickCounter.Reset(false);
                SlowTick();
            }
        }
    }

    private void SlowTick()
    {
        // local player info
        if (null != LocalInfo)
        {
            LocalInfo.UpdateInfo();
        }

        UEWorld world = UEGlobal.GetCurWorld();
        if (world != null)
        {
            UEInstance instance = UEGlobal.GetInsanceConf();
            InstanceInfo data = instance != null ? instance.GetInstanceInfo(world.InstanceID) : null;

            if (_map != null && data != null)
            {
                // In a home instance the map label names the house: a fixed string for the owner,
                // or the owner's name formatted into another string for visitors.
                if (UEGlobal.GetHomelandMan() != null && UEGlobal.GetHomelandMan().IsInHomeInstance())
                {
                    if (UEGlobal.GetHostPlayerID() == UEGlobal.GetHomelandMan().CurrentHouseOwnerId)
                        _map.text = UEGlobal.GetString("HOME_MAP_OWNER");
                    else
                        _map.text = string.Format(UEGlobal.GetString("HOME_MAP_OTHER"), UEGlobal.GetHomelandMan().CurrentHouseOwnerName);
                }
                else
                {
                    // Outside a home instance, the label is reassigned only when it differs from
                    // the instance name.
                    if (!_map.text.Equals(data.Name))
                    {
                        _map.text = data.Name;
                    }
                }
                // The id suffix does not pile up across slow ticks. On the next run the label no
                // longer equals data.Name, so it is reset to the name before the suffix is added
                // again; in a home instance it is rebuilt every time.
                if (UEGlobal.GetConfig().DebugSet.showID)
                {
                    _map.text += "mapId:" + data.InstID.ToString();
                }
            }
        }

        // These checks run on every slow tick, so visibility follows game state with a delay of at
        // most one slow-tick cycle.
        CheckCenterBtns();

        CheckBagBtn();

        CheckInstanceTime();

        CheckTeamMatch();

        CheckBattleRecord();

        CheckPlayerTransformRecord();

        // show the release button while bound to another player
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (ReleaseHug != null)
        {
            bool show = false;
            if (host != null && host.BindMode != UECommonDef.MOUSE_BIND_TYPE.NONE)
            {
                show = true;
            }
            // Show is called only when visibility actually changes, which avoids a redundant call
            // on every slow tick.
            if (ReleaseHug.IsShow() != show)
            {
                ReleaseHug.Show(show);
            }
        }

        // is autoMoving
        if (_IsAutoMovingObj != null)
        {
            if (host != null && host.IsAutoMoving())
            {
                _IsAutoMovingObj.Show();
            }
            else
            {
                _IsAutoMovingObj.Hide();
            }
        }

        CheckMonunt();

        CheckNewMsgFlag();
        // Each marriage node mirrors one MarriageState value of the host; with no host, the nodes
        // keep their last state.
        if (host != null && EngagedNode != null)
        {
            EngagedNode.SetActive(host.MarriageState == UEPlayerDef.MARRIAGE_STATE.ENGAGEMENT);
        }
        if (host != null && CancelEngagedNode != null)
        {
            CancelEngagedNode.SetActive(host.MarriageState == UEPlayerDef.MARRIAGE_STATE.REMOVE_ENGAGED);
        }
        if (host != null && DivorceNode != null)
        {
            DivorceNode.SetActive(host.MarriageState == UEPlayerDef.MARRIAGE_STATE.INDIVORCE);
        }
        // Not forced, so the tower label is rewritten only when the bonus changes.
        UpdateTowerExpAddDisPlay(false);
    }

    private void CheckFriendAndMail()
    {
        // Shows the mail button in place of the friend button while there is new mail, and the
        // friend button otherwise, through ShowMailBtn.
        if (UEGlobal.GetMailMan() != null
            && UEGlobal.GetMailMan().GetNewMailNum() > 0)
        {
            ShowMailBtn(true);
        }
        else
        {
            ShowMailBtn(false);
        }
    }

    private void ShowMailBtn(bool isShow)
    {
        // The two buttons always get opposite visibility.
        if (MailBtn != null)
        {
            MailBtn.Show(isShow);
        }
        if (FriendBtn != null)
        {
            FriendBtn.Show(!isShow);
        }
    }

    public override void OnShow()
    {
        base.OnShow();

        // Without a dungeon object the whole refresh is skipped, including the layout switch
        // below.
        if (UEGlobal.GetDungeon() == null)
        {
            return;
        }

        DlgWelfareBtn btn = GetDialog<DlgWelfareBtn>();
        if (btn != null)
        {
            // The welfare button is hidden in the chaos maze map. Elsewhere it is shown if hidden
            // and then asked to check for pushed welfare.
            if (UEPlayerUtil.IsHostInChaosMazeMap())
            {
                btn.Hide();
            }
            else
            {
                if (!btn.IsShow())
                {
                    btn.ActiveShow();
                }
                btn.CheckPushWelfare();
            }
        }

        // Runs the slow checks at once so the panel is current when shown, instead of waiting for
        // the next slow tick. The calls after it repeat some of those checks and add the robot
        // sprite and exp speed-up state.
        SlowTick();

        UpdateRobotSprite();

        CheckInstanceTime();

        CheckTeamMatch();

        CheckMonunt();

        CheckBattleRecord();

        CheckPlayerTransformRecord();

        CheckExpSpeedUp();

        DlgSkillSequence skillSequence = UEGlobal.GetUIMan().GetDialog<DlgSkillSequence>();
        if (skillSequence != null)
        {
            skillSequence.Hide();
        }

        DlgMainSkill mainSkill = GetDialog<DlgMainSkill>();
        if (mainSkill != null)
        {
            mainSkill.UpdateSkillBtnState(true);
        }

        // reset the position
        DlgMainTask taskDlg = GetDialog<DlgMainTask>();
        if (taskDlg != null)
        {
            taskDlg.ResetPos();
        }

        SyraTixRun gr = UEGlobal.GetGameRun();
        if (gr != null && gr.GameWorld != null)
        {
            UEInstance instance = UEGlobal.GetInsanceConf();
            InstanceInfo data = instance != null ? instance.GetInstanceInfo(gr.GameWorld.InstanceID) : null;

            if (_map != null && data != null)
            {
                _map.text = data.Name;
            }
            if (_line != null && data != null)
            {
                // In a normal or team dungeon the line label shows the dungeon difficulty. In a
                // home instance it is blanked, and elsewhere it shows the current server line id.
                if (UEPlayerUtil.IsDungeonInstanceId(gr.GameWorld.InstanceID) && UEGlobal.GetDungeon() != null
                    && (UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.NORMAL
                    || UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.TEAM))
                {
                    DYNAMIC_INSTANCE_CONFIG dungeonConfig = UEDataUtil.GetDungeonConfig(UEGlobal.GetDungeon().CurTemplID);
                    if(dungeonConfig != null)
                    {
                        // Difficulty 1 to 4 selects NORMAL, HARD, HELL or INFERNO, and 0 clears
                        // the label. Any other value, or a missing dungeon config, leaves the
                        // previous text.
                        if (dungeonConfig.difficulty == 1)
                        {
                            _line.text = UEGlobal.GetString("NORMAL");
                        }
                        else if (dungeonConfig.difficulty == 2)
                        {
                            _line.text = UEGlobal.GetString("HARD");
                        }
                        else if (dungeonConfig.difficulty == 3)
                        {
                            _line.text = UEGlobal.GetString("HELL");
                        }
                        else if (dungeonConfig.difficulty == 4)
                        {
                            _line.text = UEGlobal.GetString("INFERNO");
                        }
						else if (dungeonConfig.difficulty == 0)
						{
							_line.text = string.Empty;
						}
                    }
                    
                }
                else if (UEGlobal.GetHomelandMan() != null && UEGlobal.GetHomelandMan().IsInHomeInstance())
                {
                    _line.text = string.Empty;
                }
                else 
                {
                    if (UEGlobal.GetServerListMan() != null)
                    {
                        _line.text = UEGlobal.GetServerListMan().CurLineID.ToString();
                    }
                }
            }
        }

        // In the newbie instance, the top groups, buffs, chat, voice, friend, bag, mail, local
        // info and HideInFirstObjs are hidden. The newbie top-left group is shown and the exp
        // progress dialog is closed. The else branch restores all of these.
        if (UEPlayerUtil.IsHostInNewbieInstance())
        {
            if (_TopRight != null)
            {
                _TopRight.SetActive(false);
            }
            if (_TopLeft != null)
            {
                _TopLeft.SetActive(false);
            }
            if (_DynamaicTopLeft != null)
            {
                _DynamaicTopLeft.SetActive(false);
            }
            if (_NewbieTopLeft != null)
            {
                _NewbieTopLeft.SetActive(true);
            }

            DlgExpProgress expProg = UEGlobal.GetUIMan().GetDialog<DlgExpProgress>();
            if (expProg != null)
            {
                expProg.Close();
            }
            // Skill buttons are hidden here only while NeverMove is set, which SkipStoryBtnOnClick
            // clears; otherwise this branch leaves them as they are.
            if (UEGlobal.GetGameRun().InputHandler.NeverMove)
            {
                ShowSkillBtns(false);
            }
            DlgHostPlayerBuff hostPlayerBuff = UEGlobal.GetUIMan().GetDialog<DlgHostPlayerBuff>();
            if (hostPlayerBuff != null)
            {
                hostPlayerBuff.Hide();
            }
            DlgElsePlayerBuff elsePlayerBuff = UEGlobal.GetUIMan().GetDialog<DlgElsePlayerBuff>();
            if (elsePlayerBuff != null)
            {
                elsePlayerBuff.Hide();
            }
            DlgChatOutputMini chatoutputMini = UEGlobal.GetUIMan().GetDialog<DlgChatOutputMini>();
            if (chatoutputMini != null)
            {
                chatoutputMini.Hide();
            }
            DlgMainSendVoice mainsendVoice = UEGlobal.GetUIMan().GetDialog<DlgMainSendVoice>();
            if (mainsendVoice != null)
            {
                mainsendVoice.Hide();
            }
            if (FriendBtn != null)
            {
                FriendBtn.Hide();
            }
            if (BagBtn != null)
            {
                BagBtn.Hide();
            }
            if (MailBtn != null)
            {
                MailBtn.Hide();
            }
            DlgLocalInfo local = UEGlobal.GetUIMan().GetDialog<DlgLocalInfo>();
            if (local != null)
            {
                local.Hide();
            }
            ShowObjsInFirst(false);
        }
        else
        {
            if (_TopRight != null)
            {
                _TopRight.SetActive(true);
            }
            if (_TopLeft != null)
            {
                _TopLeft.SetActive(true);
            }
            if (_DynamaicTopLeft != null)
            {
                _DynamaicTopLeft.SetActive(true);
            }
            if (_NewbieTopLeft != null)
            {
                _NewbieTopLeft.SetActive(false);
            }
            ShowSkillBtns(true);
            DlgHostPlayerBuff hostPlayerBuff = UEGlobal.GetUIMan().GetDialog<DlgHostPlayerBuff>();
            if (hostPlayerBuff != null)
            {
                hostPlayerBuff.Show();
            }
            DlgElsePlayerBuff elsePlayerBuff = UEGlobal.GetUIMan().GetDialog<DlgElsePlayerBuff>();
            if (elsePlayerBuff != null)
            {
                elsePlayerBuff.Show();
            }
            DlgChatOutputMini chatoutputMini = UEGlobal.GetUIMan().GetDialog<DlgChatOutputMini>();
            if (chatoutputMini != null)
            {
                chatoutputMini.Show();
            }
            DlgMainSendVoice mainsendVoice = UEGlobal.GetUIMan().GetDialog<DlgMainSendVoice>();
            if (mainsendVoice != null)
            {
                // The voice dialog's visibility follows the district configuration instead of
                // being shown unconditionally.
                mainsendVoice.Show(UEDistrictConf.IsOpenYunvaVoice());
            }
            if (FriendBtn != null)
            {
                FriendBtn.Show();
            }
            if (MailBtn != null)
            {
                MailBtn.Show();
            }
            if (BagBtn != null)
            {
                BagBtn.Show();
            }
            DlgLocalInfo local = UEGlobal.GetUIMan().GetDialog<DlgLocalInfo>();
            if (local != null)
            {
                local.Show();
            }
            
            // Opened here, since the newbie branch closes it. Once is then cleared and the label
            // is enabled for display inside the main panel.
            DlgExpProgress expProg = UEGlobal.GetUIMan().OpenDialog<DlgExpProgress>(false);
            if (expProg != null)
            {
                expProg.Once = false;
                expProg.ShowLabelInMain(true);
            }
            ShowObjsInFirst(true);
        }

        DlgChatTip.HideTip();

        DlgMainSendVoice maindlg = GetDialog<DlgMainSendVoice>();
        if (maindlg != null)
        {
            maindlg.InitChanelUI();
        }
    }

    private void ShowObjsInFirst(bool isShow)
    {
        if (HideInFirstObjs != null)
        {
            // Null slots in the array are skipped.
            for (int i = 0; i < HideInFirstObjs.Length; i++)
            {
                if (HideInFirstObjs[i] != null)
                {
                    HideInFirstObjs[i].SetActive(isShow);
                }
            }
        }
    }

    public void ShowSkillBtns(bool isShow)
    {
        if (_DownRight != null)
        {
            _DownRight.SetActive(isShow);
        }
    }

    public void CheckInstanceTime()
    {
        DlgInstanceTime dlg = GetDialog<DlgInstanceTime>();
        if (dlg == null)
        {
            return;
        }

        bool flag = false;
        // Outside the chaos maze, newbie and task dungeons never show the timer. Timed types need
        // a positive CountDownTime, while normal, team and home-house dungeons always show it. Any
        // other type leaves it hidden.
        if (UEPlayerUtil.IsHostInInstance() && UEGlobal.GetDungeon() != null
            && UEGlobal.GetDungeon().GetDungeonType() != UEDungeon.DUNGEON_TYPE.NEWBIE
            && UEGlobal.GetDungeon().GetDungeonType() != UEDungeon.DUNGEON_TYPE.TASK)
        {
            if (UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.PVP
                || UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.ARENA3V3
                || UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.BATTLE
                || UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.CHAOS_WAR
                || UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.TOWER
                || UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.PLAYER_TRANSFORM
                || UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.APOCALYPSE_MAZE)
            {
                if (UEGlobal.GetDungeon().CountDownTime > 0)
                {
                    flag = true;
                }
            }
            else if (UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.NORMAL
                || UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.TEAM
                || UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.HOME_HOUSE)
            {
                flag = true;
            }
        }

        // The chaos maze map forces the timer on, whatever the dungeon checks decided.
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            flag = true;
        }

        // Toggled only on change, like the other Check methods.
        if (dlg.IsShow() != flag)
        {
            dlg.Show(flag);
        }
    }

    private void ChangeViewOnClick()
    {
        SyraTixCamCtrl gameCamCtrl = null;
        if (UEGlobal.GetCamCtrlMan() != null)
        {
            gameCamCtrl = UEGlobal.GetCamCtrlMan().GetGameCamCtrl();
        }
        if (gameCamCtrl != null)
        {
            // Toggles the mode by negating the stored 2D flag; the view label is refreshed
            // separately through UpdateViewLabel.
            gameCamCtrl.Set2DMode(!UEGlobal.GetGame().Config.GameSet.isGameCam2DMode);
        }
    }

    private void CheckBattleRecord()
    {
        DlgBattleRecord dlg = GetDialog<DlgBattleRecord>();
        if (dlg == null)
        {
            return;
        }
        bool flag = false;
        // Shown only in a battle dungeon whose template id differs from the instance id that the
        // battle manager returns for BLOOD_MONSTER_AREA_ID.
        if (UEPlayerUtil.IsHostInInstance() && UEGlobal.GetDungeon() != null
            && UEGlobal.GetBattleMan() != null
            && UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.BATTLE
            && UEGlobal.GetDungeon().CurTemplID != UEGlobal.GetBattleMan().GetInstanceId(BLOOD_MONSTER_AREA_ID))
        {
             flag = true;
        }

        if (dlg.IsShow() != flag)
        {
            dlg.Show(flag);
        }
    }

    private void CheckPlayerTransformRecord()
    {
        DlgPlayerTransformRecord dlg = GetDialog<DlgPlayerTransformRecord>();
        if (dlg == null)
        {
            return;
        }
        bool flag = false;
        if (UEPlayerUtil.IsHostInInstance() && UEGlobal.GetDungeon() != null
            && UEGlobal.GetPlayerTransformMan() != null
            && UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.PLAYER_TRANSFORM)
        {
            flag = true;
        }

        if (dlg.IsShow() != flag)
        {
            dlg.Show(flag);
        }
    }

    public void UpdateViewLabel()
    {
        SyraTixCamCtrl gameCamCtrl = null;
        if (UEGlobal.GetCamCtrlMan() != null)
        {
            gameCamCtrl = UEGlobal.GetCamCtrlMan().GetGameCamCtrl();
        }

        if (gameCamCtrl != null && _curViewLabel != null)
        {
            // The label follows the config flag, but only when a game camera controller exists.
            _curViewLabel.text = UEGlobal.GetGame().Config.GameSet.isGameCam2DMode ? "2.5D" : "3D";
        }
    }

    private void ChangeRobotState()
    {
        UERobot robot = UEGlobal.GetRobot();
        if (robot != null)
        {
            // Starting the robot requires CanOpenRobot and first dismounts the host if mounted;
            // stopping it needs no checks.
            bool enable = !robot.IsRunning();
            if (enable)
            {
                if (!robot.CanOpenRobot(true))
                {
                    return;
                }
                UEHostPlayer host = UEGlobal.GetHostPlayer();
                UEHostMount mount = UEGlobal.GetHostMount();
                if (host != null && mount != null && host.MountID > 0)
                {
                    mount.RequestMount((int)UEPlayerDef.MOUNT_REQUEST_TYPE.DISMOUNT, (int)host.MountID);
                }
            }

            // The source is marked as manual for both starting and stopping.
            robot.SetRun(enable, UERobot.RobotSourceType.SOURCE_MANNUAL);
        }
    }

    private void MapButtonOnClick()
    {
        UEWorld world = UEGlobal.GetCurWorld();
        UEInstance instance = UEGlobal.GetInsanceConf();
        if (world == null || instance == null)
        {
            return;
        }

        InstanceInfo data = instance != null ? instance.GetInstanceInfo(world.InstanceID) : null;

        UEHomeLandMan homeMan = UEGlobal.GetHomelandMan();

        // Home instances are refused before the map path check, so they get their own notice even
        // when map data exists.
        if (homeMan != null && homeMan.IsInHomeInstance())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("CAN_NOT_OPEN_MAP_HOME"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (data == null || string.IsNullOrEmpty(data.mapPath))
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("CAN_NOT_OPEN_MAP"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEGlobal.GetUIMan().OpenDialog<DlgMap>();
    }

    private void ReleaseHugButtonOnClick()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null || host.BindMode == UECommonDef.MOUSE_BIND_TYPE.NONE)
        {
            return;
        }
        
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("HUG_CANCEL_NOTIFY"),
            string.Empty, delegate(DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
            {
                // The bind state is checked again when OK is pressed, because the box stays open
                // and the binding may end in the meantime. Cancel does nothing.
                if (whichBtn == DlgMsgBox.MB_BUTTON.OK && host != null
                    && host.BindMode !=UECommonDef.MOUSE_BIND_TYPE.NONE)
                {
                    UEC2SCmd.CmdBindPlayerCancel();
                }
            });
    }

    public void MountBtnOnClick()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UEHostMount mount = UEGlobal.GetHostMount();
        if (mount == null || host == null)
        {
            return;
        }
        //unable to ride a mount in special instance
        UEWorld world = UEGlobal.GetCurWorld();
        InstanceInfo info = world != null ? world.InstInfo : null;
        // A missing instance info is treated the same as an instance where riding is forbidden.
        if (info == null || world.InstInfo.ForbidRide)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ERR_DO_MOUNT_NOT_AVAILABLE"), DlgTipMan.MessageType.ERROR);
            return;
        }

        // if in wedding parade state ,forbid dismount
        if (host.FSM.curState != null&&host.FSM.curState.idState == STATE_ID.STATE_WEDDINGPARADE)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_ERRO_PARADE"), DlgTipMan.MessageType.ERROR);
            return;
        }

        // Not mounted with an active mount set: request mounting it. Mounted: request a dismount.
        // Not mounted and no active mount: no request is sent, but the cooldown below still
        // starts.
        if (host.MountID == 0 && mount.ActiveMount > 0)
        {
            mount.RequestMount((int)UEPlayerDef.MOUNT_REQUEST_TYPE.MOUNT, (int)mount.ActiveMount);
        }
        else if (host.MountID > 0)
        {
            mount.RequestMount((int)UEPlayerDef.MOUNT_REQUEST_TYPE.DISMOUNT, (int)host.MountID);
        }

        // A fresh counter per click restarts the cooldown even if one is already running; the
        // cover starts fully filled and NormalTick drains it.
        mMountCounter = new UECounter();
        mMountCounter.period = COUNT_DOWN_INTERVAL;
        mMountCounter.Reset(false);
        if (MountBtnCover != null)
        {
            MountBtnCover.fillAmount = 1;
            MountBtnCover.gameObject.SetActive(true);
        }
    }

    public void SkipStoryBtnOnClick()
    {
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("SKIP_NEWBIE_DUNGEON"),
            string.Empty, delegate(DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
            {
                if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
                {
                    // NeverMove is cleared before leaving, so OnShow no longer keeps the skill
                    // buttons hidden.
                    UEGlobal.GetGameRun().InputHandler.NeverMove = false;
                    DlgInstanceResult.LeaveBtnOnClick();
                }
            });
    }

    public void UpdateRobotSprite()
    {
        if (_robotSprite == null)
        {
            return;
        }

        // The sprite name follows the global robot-running flag; OnShow calls this on every show.
        if (UEGlobal.IsRobotRunning())
        {
            _robotSprite.spriteName = "main_hangup_btn_down";
        }
        else
        {
            _robotSprite.spriteName = "main_hangup_btn_up";
        }
    }

    public override void OnHide()
    {
        base.OnHide();

        // The skill sequence and exp progress dialogs are hidden with the panel; OnShow hides the
        // sequence again and reopens exp progress outside the newbie instance.
        DlgSkillSequence skillSequence = UEGlobal.GetUIMan().GetDialog<DlgSkillSequence>();
        if (skillSequence != null)
        {
            if (skillSequence.IsShow())
            {
                skillSequence.Hide();
            }
        }
        UEGlobal.GetUIMan().HideDialog<DlgExpProgress>();
    }

    private void NormalTick()
    {
        // count down the mountCounter
        if (MountBtnCover != null && mMountCounter != null)
        {
            // The cover fill is the remaining fraction of the cooldown. With period 1000 and
            // counter 250 it is (1000 - 250) / 1000 = 0.75, and it shrinks toward 0 as tick time
            // accumulates.
            if (!mMountCounter.IsFull())
            {
                mMountCounter.IncCounter(UEGlobal.GetTickTime());
                float coverFill = (float)(mMountCounter.period - mMountCounter.counter);
                coverFill /= (float)mMountCounter.period;
                // Values of 1 or more are skipped; MountBtnOnClick has already set the cover to 1.
                if (MountBtnCover.fillAmount != coverFill
                    && coverFill < 1.0f)
                {
                    MountBtnCover.fillAmount = coverFill;
                }
            }
            else
            {
                // On completion the cover is emptied and hidden, and the counter is dropped, so
                // this block stops running until the next mount click.
                MountBtnCover.fillAmount = 0;
                mMountCounter = null;
                MountBtnCover.gameObject.SetActive(false);
            }
        }

        if(ExpSpeedUpTip != null && mExpSpeedUpCounter!=null)
        {
            // While the counter is paused, the short-circuit skips IncCounter, so the counter does
            // not advance and the tip stays hidden. Once unpaused, the tip shows until IncCounter
            // returns true.
            if(mExpSpeedUpCounter.pause ||mExpSpeedUpCounter.IncCounter(UEGlobal.GetTickTime()))
            {
                ExpSpeedUpTip.SetActive(false);
            }
            else
            {
                ExpSpeedUpTip.SetActive(true);
            }
        }
    }

    private void CheckMonunt()
    {
        if (MountBtn != null && UEGlobal.GetHostUser() != null
            && UEGlobal.GetHostUser().HostMount != null && UEGlobal.GetHostPlayer() != null)
        {
            // Usable mounts are the sum of the mountable and time-activated counts.
            int mountCanUse = UEGlobal.GetHostUser().HostMount.GetCanMountNum()
                + UEGlobal.GetHostUser().HostMount.GetTimeActiveNum();

            // Shown when a mount is usable, the host is neither fighting nor preparing to fight,
            // and riding is allowed in the current instance. When that test fails,
            // isRidingMultiMountWithOther returning true still keeps the button visible.
            if (mountCanUse > 0 && !UEGlobal.GetHostPlayer().PrepareFighting && !UEGlobal.GetHostPlayer().Fighting
                && UEGlobal.GetCurWorld() != null && UEGlobal.GetCurWorld().InstInfo != null
                && !UEGlobal.GetCurWorld().InstInfo.ForbidRide)
            {
                MountBtn.Show(true);
            }
            else if(UEGlobal.GetHostPlayer().isRidingMultiMountWithOther())
            {
                MountBtn.Show(true);
            }
            else
            {
                MountBtn.Show(false);
            }
        }
    }

    private void CheckTeamMatch()
    {
        if (TeamMatchBtn == null)
        {
            return;
        }
        // Visible while any team dungeon registration is active; Show is called only on change.
        if(UEGlobal.isAnyTeamDungeonRegistered())
        {
            if (!TeamMatchBtn.IsShow())
            {
                TeamMatchBtn.Show(true);
            }
        }
        else
        {
            if (TeamMatchBtn.IsShow())
            {
                TeamMatchBtn.Show(false);
            }
        }
    }

    private void CheckNewMsgFlag()
    {
        if (NewMsgFlag == null)
        {
            return;
        }
        UEChatMan chatMan = UEGlobal.GetChatMan();
        if (chatMan != null)
        {
            // The message flag lights for either saved-friend or temporary new messages.
            if (chatMan.GetSavedFriendNewMsgNum() > 0 || chatMan.GetTempNewMsgNum() > 0)
            {
                NewMsgFlag.SetActive(true);
            }
            else
            {
                NewMsgFlag.SetActive(false);
            }
        }
        else
        {
            NewMsgFlag.SetActive(false);
        }

        if (NewMailFlag == null)
        {
            return;
        }
        // The mail flag uses the same new-mail count as CheckFriendAndMail.
        if (UEGlobal.GetMailMan() != null && UEGlobal.GetMailMan().GetNewMailNum() > 0)
        {
            NewMailFlag.SetActive(true);
        }
        else
        {
            NewMailFlag.SetActive(false);
        }
    }

    private void TeamMatchOnClick()
    {
        // The order sets priority: a ready team dungeon match opens the team match dialog, then an
        // arena 3v3 match, then a blood arena match. With none ready, the waiting dialog opens.
        if (UEGlobal.GetTeamDungeonMan() != null && UEGlobal.GetTeamDungeonMan().MatchOkInfo != null)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgTeamMatch>();
            return;
        }
        if (UEGlobal.GetArenaMan() != null && UEGlobal.GetArenaMan().MatchOkInfo != null)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgArena3V3Match>();
            return;
        }
        if (UEGlobal.GetBloodArenaMan() != null && UEGlobal.GetBloodArenaMan().MatchOkInfo != null)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgVision3V3Match>();
            return;
        }
        UEGlobal.GetUIMan().OpenDialog<DlgTeamWaiting>();
    }

    public void ShowChangeViewBtn(bool isShow)
    {
        if (_changeViewBtn != null)
        {
            _changeViewBtn.Show(isShow);
        }
    }

    public void CheckExpSpeedUp()
    {
        if (ExpSpeedUpBtn != null)
        {
            // Hidden when there is no host player.
            bool show = UEGlobal.GetHostPlayer() == null ? false: UEGlobal.GetHostPlayer().IsInExpSpeedUp();
            ExpSpeedUpBtn.Show(show);
        }
    }

    public void SetDuelLeftSec(int leftsec)
    {
        // A negative value means no countdown, and the label is hidden if it is active.
        if (leftsec < 0)
        {
            leftsec = -1;
            if (null!=LabPKLeftTime &&LabPKLeftTime.gameObject.activeSelf)
            {
                LabPKLeftTime.gameObject.SetActive(false);
            }
        }
        else if (mPKLeftSecRec != leftsec)
        {
            mPKLeftSecRec = leftsec;
            // Values above mPKLeftSecTweenTime are recorded but not displayed. Example: 45 is only
            // recorded; 30 shows the label with TimeToString(30) and plays the tween; 29 then just
            // updates the text.
            if (leftsec <= mPKLeftSecTweenTime)
            {
                if (null != LabPKLeftTime)
                {
                    LabPKLeftTime.gameObject.SetActive(true);
                    LabPKLeftTime.text = UIUtility.TimeToString(leftsec);
                }

                if (leftsec == mPKLeftSecTweenTime)
                {
                    UEUITools.PlayTween(this, mPKLeftSecTweenID);
                }
            }
        }
    }

    private void ScreenShotClick()
    {
        // The share dialog captures the main camera as soon as it opens.
        DlgSharePictures dialog = UEGlobal.GetUIMan().OpenDialog<DlgSharePictures>();
        if (null != dialog)
        {
            dialog.CaptureMainCamera();
        }
    }

    public void UpdateTowerExpAddDisPlay(bool isForce=false)
    {
        if (null == TowerExpAdd_Label)
        {
            return;
        }
        // A positive bonus is written to the label and cached. A zero or negative bonus, or no
        // dungeon, clears and hides the label and sets the cache to -1. Example: with 10 cached,
        // another 10 does nothing unless forced, while 15 rewrites the text.
        UEDungeon dungeon = UEGlobal.GetDungeon();
        if (dungeon != null)
        {
            int addExp = dungeon.GetHundredTowerExpAdd();
            if (addExp > 0)
            {
                // isForce rewrites the text even when the bonus equals the cached value.
                if (isForce)
                {
                    TowerExpAdd_Label.text = string.Format(UEGlobal.GetString("TOWER_EXP_ADD"), addExp);
                    if (null != TowerExpAdd_Label.gameObject && !TowerExpAdd_Label.gameObject.activeSelf)
                    {
                        TowerExpAdd_Label.gameObject.SetActive(true);
                    }
                    mTowerExpAdd = addExp;
                }
                else if (mTowerExpAdd != addExp)
                {
                    TowerExpAdd_Label.text = string.Format(UEGlobal.GetString("TOWER_EXP_ADD"), addExp);
                    if (null != TowerExpAdd_Label.gameObject && !TowerExpAdd_Label.gameObject.activeSelf)
                    {
                        TowerExpAdd_Label.gameObject.SetActive(true);
                    }
                    mTowerExpAdd = addExp;
                }
            }
            else
            {
                TowerExpAdd_Label.text = null;
                if (null != TowerExpAdd_Label.gameObject && TowerExpAdd_Label.gameObject.activeSelf)
                {
                    TowerExpAdd_Label.gameObject.SetActive(false);
                }
                mTowerExpAdd = -1;
            }   
        }
        else
        {
            TowerExpAdd_Label.text = null;
            if (null != TowerExpAdd_Label.gameObject && TowerExpAdd_Label.gameObject.activeSelf)
            {
                TowerExpAdd_Label.gameObject.SetActive(false);
            }
            mTowerExpAdd = -1;
        }
    }
}
