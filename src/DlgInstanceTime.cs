/*
 * Runs the in-instance HUD panel that shows the remaining time, up to two star-rating conditions
 * and an exit button for dungeons, arenas, battlegrounds and other instance kinds. OnShow reads
 * the current dungeon from UEGlobal and picks an INSTANCE_TYPE. SetInstanceInfo then loads that
 * template's config, copies its rating entries into ConfigEvaEntry, regroups the slot tweeners and
 * lays out the panel; the chaos maze map uses SetSpecialInfo, which needs no config. On each Tick
 * the panel reads the dungeon's used time: dungeons count down both the rating time limit and the
 * overall pass time, and the other kinds show one countdown until it reaches zero. DyingTimeInc,
 * UpdateDamageRatio and ShowResult react to deaths, damage share changes and the end of a run, and
 * each finds its rating slot through FindStarIndex.
 */
using UnityEngine;
using System.Linq;
using GameClient;

/// <summary>
/// Child dialog whose state lives in plain fields that OnInit resets. mTempID and DungeonOpened
/// keep repeated OnShow calls from rebuilding the same instance, and OnHide clears both.
/// </summary>
public class DlgInstanceTime : DlgChild
{
    //类型
    public enum DUNGEON_STATE
    {
        NORMAL,
        /// <summary>
        /// Set only in Tick, when a timed type's countdown reaches zero. From then on Tick does
        /// nothing until SetInstanceInfo or SetSpecialInfo sets NORMAL again.
        /// </summary>
        DUNGEON_SUCCESS,
    }
    //类型
    public enum INSTANCE_TYPE
    {
        /// <summary>
        /// Only this type uses the rating slots, the pass-time label and the clearance slider. The
        /// other timed types share the single countdown branch in Tick.
        /// </summary>
        DUNGEON = 0,        //副本
        ARENA,              //竞技场
        INVADER,            //入侵                
        LEAGUE_WAR,         //联赛大战
        BATTLE,             //战场
        ARENA3V3,           //3V3
        CHAOSWAR,           //混沌城战
        HOME_HOUSE,         //家园小屋
        TOWER,              //魔塔
        CHAOSMAZE,          //混乱迷宫
        PLAYERTRANSFORM,    //吞噬玩家
        APOCALYPSE_MAZE,    //大灾变迷宫
    }

    //动画与颜色
    public UIPlayTween _OpenTween = null;
    /// <summary>
    /// Elements 1 and 2 are accessed without bounds checks, so the array needs at least three
    /// entries. Element 2 is the pass-time warning, played once within _warningTime of LastLimit.
    /// Element 1 is only stopped and reset during setup.
    /// </summary>
    public UIPlayTween[] _passTween;
    /// <summary>
    /// Seconds before GradeLimit or LastLimit at which Tick plays a warning tween. For example, 30
    /// with GradeLimit 300 fires the warning once UsedTime reaches 270.
    /// </summary>
    public int _warningTime;            // 限制时间警告
    /// <summary>
    /// Remaining revive count (BuffTimes) at which ShowDyingTimes plays the revive slot's warning.
    /// The comparison uses ==, so the warning fires only when BuffTimes lands exactly on this
    /// value.
    /// </summary>
    public int _dyingWaringTime;        // 死亡次数警告
    /// <summary>
    /// Tweens for rating slot 0. OnInit copies this array into _tweens[0], and the index roles are
    /// the ones described at _tweens.
    /// </summary>
    public UIPlayTween[] _tween2;
    public UIPlayTween[] _tween3;       //数组内元素的顺序必须与组内UIPlayTween的顺序和Tweeners排列的顺序对应 何为UIPlayTween的顺序？自开始到结束的顺序 如Loop的顺序是Disable-》Play-》Disable  OnceToggle的顺序是Regular-》Toggle-》Regular   非常重要
    //UI
    //评价的星星控件
    public GameObject _dungeonGrade =null;
    //血条
    public UISlider _clearanceSlider = null;
    //退出按钮
    public DlgButton _exitInstanceBtn = null;
    //剩余时间文本控件
    public UILabel _timeLabel = null;

    //3V3计时控件
    public UILabel _arenaleftTime = null;


    /// <summary>
    /// Per-slot progress bars, indexed like ConfigEvaEntry. Each shows the remaining time fraction,
    /// the remaining revive fraction or the damage share divided by 100.
    /// </summary>
    public UISlider[] _slider = null;
    /// <summary>
    /// Per-slot captions, set from localized strings according to the slot's rating type.
    /// </summary>
    public UILabel[] _starname = null;
    /// <summary>
    /// Per-slot value texts: the remaining grade time, the shown revive count or the damage
    /// percentage.
    /// </summary>
    public UILabel[] _starvalue = null;
    //boss血量
    public int DamageRatioLimit = 0;         //boss伤害比要求
    /// <summary>
    /// Per-slot markers, shown only for a HURT slot. Each sits at DamageRatioLimit / 100 along the
    /// bar, and all of them are hidden again whenever an instance is set up.
    /// </summary>
    public UIScrollBar[] _scrollbars = null;
    /// <summary>
    /// Per-slot sprites, shown together with the HURT marker and placed two depth steps above the
    /// slider's foreground widget.
    /// </summary>
    public UISprite[] _scrollForegrounds = null;
    /// <summary>
    /// Two rows, one per rating slot, filled from _tween2 and _tween3 in OnInit. In each row,
    /// element 0 is played by ShowResult when the star is kept and element 1 when the condition is
    /// lost. Element 2 is the warning, and its tweenGroup is also the group that time-limit
    /// children are moved into.
    /// </summary>
    private UIPlayTween[][] _tweens = new UIPlayTween[2][];

    /// <summary>
    /// Copy of the loaded config's rating entries, fixed at two slots. FindStarIndex searches it by
    /// eva_type, so a slot position here matches the same index in _tweens, tweeners, _slider,
    /// _starname and _starvalue.
    /// </summary>
    private DYNAMIC_INSTANCE_CONFIG.EvaEntry[] ConfigEvaEntry = new DYNAMIC_INSTANCE_CONFIG.EvaEntry[2];

    /// <summary>
    /// Each NORMAL Tick overwrites this from the dungeon, so a value set elsewhere lasts only until
    /// the next tick. ShowResult compares it with GradeLimit.
    /// </summary>
    public float UsedTime = 0.0f;       //该副本已用时间
    /// <summary>
    /// Revives left: SevereTimeLimit minus the deaths counted at setup, lowered by one on each
    /// DyingTimeInc. The number shown on screen is one less, floored at 0.
    /// </summary>
    public int BuffTimes {
        get;
        set;
    } // 剩余buff时间

    /// <summary>
    /// Allowed revive count, taken from the DYING_TIMES entry's eva_param. It is the denominator of
    /// that slot's slider.
    /// </summary>
    public int SevereTimeLimit
    {
        get;
        set;
    }

    /// <summary>
    /// Overall pass time in seconds, from config.last_seconds. It drives _timeLabel and
    /// _clearanceSlider in the DUNGEON branch of Tick.
    /// </summary>
    public float LastLimit = 0.0f;
    /// <summary>
    /// Seconds allowed by the TIME_LIMIT entry. Tick counts it down, and ShowResult awards the star
    /// while UsedTime is at most this value.
    /// </summary>
    public float GradeLimit = 0.0f;
    /// <summary>
    /// Latest damage share on a 0 to 100 scale. UpdateDamageRatio moves the old value into
    /// preDamageRatio before replacing it.
    /// </summary>
    public int RealDamageRatio = 0;

    /// <summary>
    /// Previous damage share. It lets UpdateDamageRatio play the loss tween only on the update that
    /// drops from at or above the limit to below it.
    /// </summary>
    private int preDamageRatio = 0;
    /// <summary>
    /// Set by a TIME_LIMIT entry. Tick clears it after handling the overrun on the first play.
    /// </summary>
    public bool IsGradeCounting = false; // 通关评价正在进行行
    /// <summary>
    /// Tween group that SetInstanceInfo moves a slot's child tweeners into when the slot is a
    /// revive or damage condition. This takes them out of the group the slot's warning tween uses.
    /// </summary>
    private const int newid = 62;
    /// <summary>
    /// NORMAL lets Tick run; DUNGEON_SUCCESS stops it.
    /// </summary>
    protected DUNGEON_STATE mState;
    /// <summary>
    /// Chooses the Tick branch, the panel layout in SetInstanceInfo and the exit dialog.
    /// </summary>
    protected INSTANCE_TYPE mType;
    /// <summary>
    /// Template id of the instance currently set up. SetInstanceInfo returns early when called
    /// again with the same id, and OnHide resets it to 0 so the next show reloads.
    /// </summary>
    protected int mTempID;
    /// <summary>
    /// For DUNGEON, the whole seconds left of LastLimit as last shown. For the other timed types,
    /// Tick overwrites it with CountDownTime on every tick.
    /// </summary>
    protected int second;
    /// <summary>
    /// Whole seconds left of GradeLimit, truncated toward zero.
    /// </summary>
    protected int gradeSecond;
    /// <summary>
    /// Lets DyingTimeInc count deaths. It is cleared once revives run out on the first play and set
    /// again by OnInit and by the revive setup.
    /// </summary>
    private bool needTickSevereTime;
    /// <summary>
    /// One-shot guards so each warning plays once per setup. SetInstanceInfo clears the pass and
    /// fast flags. PlayedArenaWarning is cleared there only for ARENA, ARENA3V3 and TOWER, and
    /// otherwise only by OnInit.
    /// </summary>
    private bool PlayedPassWarning;
    private bool PlayedFastWarning;
    private bool PlayedArenaWarning;
    /// <summary>
    /// OnShow reads this so a panel shown again for the same dungeon is not set up again. OnHide
    /// clears it.
    /// </summary>
    public bool DungeonOpened;
    /// <summary>
    /// For each slot, the tweenGroup that the slot's child tweeners (tweeners[i][1] and [2])
    /// currently carry, so the next setup can find and regroup them. OnInit seeds it from each
    /// warning tween's group.
    /// </summary>
    private int[] groupid = new int[2];
    /// <summary>
    /// Animation group on this panel, played once when a timed instance has 10 seconds or less left
    /// and reset on each setup.
    /// </summary>
    public int pvpCntNotifyAniGroupId=41;
    /// <summary>
    /// Animation group reset together with the notify group on each setup.
    /// </summary>
    public int pvpCntResetAniGroupId=42;
    /// <summary>
    /// Last value turned into text. UpdateGradeTime skips building the string when the second has
    /// not changed, and the starting value of -1 forces the first update.
    /// </summary>
    private int mLastToStringGradeSecond = -1;
    private int mLastToStringSecond = -1;
    /// <summary>
    /// Objects holding slot 0's child tweeners. Element 0 holds tweeners whose style is switched,
    /// and elements 1 and 2 hold the ones moved between groups.
    /// </summary>
    public GameObject[] tweener2 = new GameObject[2];
    public GameObject[] tweener3 = new GameObject[2];
    /// <summary>
    /// Rows built from tweener2 and tweener3 in OnInit, parallel to _tweens.
    /// </summary>
    private GameObject[][] tweeners = new GameObject[2][];

    public override void OnInit()
    {
        base.OnInit();
        // 退出按钮回调
        if (_exitInstanceBtn != null)
        {
            _exitInstanceBtn.SetOnClickCallback(ExitInstanceBtnOnClick);
        }

        _timeLabel.text = string.Empty;
        // Lets DyingTimeInc count deaths again after a previous instance used up its revives.
        needTickSevereTime = true;
        // 取消备生命效果播放状态
        PlayedPassWarning = false;
        PlayedFastWarning = false;
        DungeonOpened = false;
        PlayedArenaWarning = false;

        if(_tweens==null)
        {
            _tweens = new UIPlayTween[2][];
        }
        _tweens[0] = _tween2;
        _tweens[1] = _tween3;

        if(tweeners==null)
        {
            tweeners =new GameObject[2][];
        }
        tweeners[0] = tweener2;
        tweeners[1] = tweener3;

        if(ConfigEvaEntry==null)
        {
            ConfigEvaEntry = new DYNAMIC_INSTANCE_CONFIG.EvaEntry[2];
        }

        // Fresh entries replace any rating entries copied from a previous instance.
        for(int i=0;i<ConfigEvaEntry.Length;i++)
        {
            ConfigEvaEntry[i] = new DYNAMIC_INSTANCE_CONFIG.EvaEntry();
        }
        RealDamageRatio = 0;
        // Damage markers stay hidden until a HURT slot turns its pair on in SetInstanceInfo.
        if (_scrollbars != null)
        {
            for (int i = 0; i < _scrollbars.Length; i++)
            {
                if (_scrollbars[i] != null)
                {
                    _scrollbars[i].gameObject.SetActive(false);
                }
            }
        }

        if (_scrollForegrounds != null)
        {
            for (int i = 0; i < _scrollForegrounds.Length; i++)
            {
                if (_scrollForegrounds[i] != null)
                {
                    _scrollForegrounds[i].gameObject.SetActive(false);
                }
            }
        }

        if (groupid == null)
        {
            groupid = new int[2];
        }

        // Records each slot's warning group as the starting child group. A row with fewer than
        // three tweens keeps whatever groupid already held, which is 0 at first.
        if(CheckCrossArrayIsValid(_tweens,0,2))
        {
            groupid[0] = _tweens[0][2].tweenGroup;
        }

        if (CheckCrossArrayIsValid(_tweens, 1, 2))
        {
            groupid[1] = _tweens[1][2].tweenGroup;
        }

    }

    //初始界面后的提示
    public override void OnShow()
    {
        base.OnShow();
        // With no dungeon there is nothing to read, so the panel keeps its current content.
        if (UEGlobal.GetDungeon() == null)
            return;

        // Stops repeated shows for the same dungeon from resetting tweens and warnings.
        if (!DungeonOpened)
        {
            // The dungeon type selects the INSTANCE_TYPE. For every timed kind, the panel hides
            // itself instead when CountDownTime is not positive.
            switch ((UEDungeon.DUNGEON_TYPE)UEGlobal.GetDungeon().GetDungeonType())
            {
                
                case UEDungeon.DUNGEON_TYPE.SINGLE:
                case UEDungeon.DUNGEON_TYPE.TEAM:
                    {
                        // Solo and team dungeons are set up even without a countdown, because
                        // their time comes from the config's last_seconds.
                        SetInstanceInfo(
                                (int)UEGlobal.GetDungeon().CurTemplID, //副本ID
                                UEGlobal.GetDungeon().CountDownTime, //副本倒计时
                                UEGlobal.GetDungeon().DyingTimes, //当前温生次数
                                INSTANCE_TYPE.DUNGEON   //副本类型
                        );
                        DungeonOpened = true;
                        // The opening tween plays only if neither the revive loss nor the
                        // time-limit loss animation has played yet in this dungeon. Otherwise it
                        // is reset without being played.
                        if (UEGlobal.GetDungeon().is_dyingTween_First_Play && UEGlobal.GetDungeon().is_FastTween_First_Play)
                        {
                            _OpenTween.ResetTween(true, false, false);
                            _OpenTween.Play(true, false, false);
                            ShowDyingTimes();
                            // Called with the current value, so the old and new ratios are equal.
                            // Only the slider, the text and a non-playing reset are refreshed, and
                            // no loss tween can fire.
                            UpdateDamageRatio(RealDamageRatio);
                        }
                        else
                        {
                            _OpenTween.ResetTween(false, false, false);
                            ShowDyingTimes();
                            UpdateDamageRatio(RealDamageRatio);
                        }
                        break;
                    }
                case UEDungeon.DUNGEON_TYPE.PVP:
                    {
                        if (UEGlobal.GetDungeon().CountDownTime > 0)
                        {
                            SetInstanceInfo(
                                        (int)UEGlobal.GetDungeon().CurTemplID, //副本ID
                                        UEGlobal.GetDungeon().CountDownTime,   //副本倒计时
                                        UEGlobal.GetDungeon().DyingTimes,       //当前温生次数
                                        INSTANCE_TYPE.ARENA                  //副本类型
                                );
                            DungeonOpened = true;
                        }
                        else
                            Hide();                        
                        break;
                    }
                case UEDungeon.DUNGEON_TYPE.TOWER:
                    {
                        if (UEGlobal.GetDungeon().CountDownTime > 0)
                        {
                            SetInstanceInfo(
                                        (int)UEGlobal.GetDungeon().CurTemplID, //副本ID
                                        UEGlobal.GetDungeon().CountDownTime,   //副本倒计时
                                        UEGlobal.GetDungeon().DyingTimes,       //当前温生次数
                                        INSTANCE_TYPE.TOWER                  //副本类型
                                );
                            DungeonOpened = true;
                        }
                        else
                            Hide();
                        break;
                    }
                case UEDungeon.DUNGEON_TYPE.ARENA3V3:
                    {
                        if (UEGlobal.GetDungeon().CountDownTime > 0)
                        {
                            SetInstanceInfo(
                                        (int)UEGlobal.GetDungeon().CurTemplID, //副本ID
                                        UEGlobal.GetDungeon().CountDownTime,   //副本倒计时
                                        UEGlobal.GetDungeon().DyingTimes,       //当前温生次数
                                        INSTANCE_TYPE.ARENA3V3                 //副本类型
                                );
                            DungeonOpened = true;
                        }
                        else
                            Hide();
                        break;
                    }

                case UEDungeon.DUNGEON_TYPE.BATTLE:
                    {
                        if (UEGlobal.GetDungeon().CountDownTime > 0)
                        {
                            SetInstanceInfo(
                                        (int)UEGlobal.GetDungeon().CurTemplID, //副本ID
                                        UEGlobal.GetDungeon().CountDownTime,   //副本倒计时
                                        UEGlobal.GetDungeon().DyingTimes,       //当前温生次数
                                        INSTANCE_TYPE.BATTLE                //副本类型
                                );
                            DungeonOpened = true;
                        }
                        else
                            Hide();
                        break;
                    }
                case UEDungeon.DUNGEON_TYPE.CHAOS_WAR:
                    {
                        if (UEGlobal.GetDungeon().CountDownTime > 0)
                        {
                            SetInstanceInfo(
                                        (int)UEGlobal.GetDungeon().CurTemplID, //副本ID
                                        UEGlobal.GetDungeon().CountDownTime,   //副本倒计时
                                        UEGlobal.GetDungeon().DyingTimes,       //当前温生次数
                                        INSTANCE_TYPE.CHAOSWAR                //混沌城战
                                );
                            DungeonOpened = true;
                        }
                        else
                            Hide();
                        break;
                    }
                case UEDungeon.DUNGEON_TYPE.PLAYER_TRANSFORM:
                    {
                        if (UEGlobal.GetDungeon().CountDownTime > 0)
                        {
                            SetInstanceInfo(
                                        (int)UEGlobal.GetDungeon().CurTemplID, //副本ID
                                        UEGlobal.GetDungeon().CountDownTime,   //副本倒计时
                                        UEGlobal.GetDungeon().DyingTimes,       //当前温生次数
                                        INSTANCE_TYPE.PLAYERTRANSFORM                //吞噬玩家
                                );
                            DungeonOpened = true;
                        }
                        else
                            Hide();
                        break;
                    }
                case UEDungeon.DUNGEON_TYPE.HOME_HOUSE:
                    {
                        // The home house is set up whatever its CountDownTime is. Tick has no
                        // branch for this type, so no countdown is shown.
                        SetInstanceInfo(
                                    (int)UEGlobal.GetDungeon().CurTemplID, //副本ID
                                    UEGlobal.GetDungeon().CountDownTime,   //副本倒计时
                                    UEGlobal.GetDungeon().DyingTimes,       //当前温生次数
                                    INSTANCE_TYPE.HOME_HOUSE                //家园小屋
                            );
                        DungeonOpened = true;
                        break;
                    }
                case UEDungeon.DUNGEON_TYPE.APOCALYPSE_MAZE:
                    {
                        if (UEGlobal.GetDungeon().CountDownTime > 0)
                        {
                            SetInstanceInfo(
                                        (int)UEGlobal.GetDungeon().CurTemplID, //副本ID
                                        UEGlobal.GetDungeon().CountDownTime,   //副本倒计时
                                        UEGlobal.GetDungeon().DyingTimes,       //当前温生次数
                                        INSTANCE_TYPE.APOCALYPSE_MAZE           //大灾变迷宫
                                );
                            DungeonOpened = true;
                        }
                        else
                            Hide();
                        break;
                    }
                // Other dungeon types are shown only on the chaos maze map, which takes the
                // SetSpecialInfo path with no config lookup.
                default:
                    {
                        //特殊情况
                        if(UEPlayerUtil.IsHostInChaosMazeMap())
                        {
                            // SetSpecialInfo does not read the id, the period or the death count,
                            // so zeros are passed.
                            SetSpecialInfo(0, 0, 0, INSTANCE_TYPE.CHAOSMAZE);
                            DungeonOpened = true;
                        }
                        else
                        {
                            Hide();
                        }
                        break;
                    }
            }
        }


    }

    //界面隐藏时，清空现有ID
    public override void OnHide()
    {
        base.OnHide();
        // Clearing the id makes the next SetInstanceInfo reload even the same template. Clearing
        // DungeonOpened lets the next OnShow reach that call.
        mTempID = 0;
        DungeonOpened = false;        
    }

	protected override void Tick()
	{
        // Nothing is updated without a dungeon or after a timed countdown has finished.
        if (UEGlobal.GetDungeon() == null)
        {
            return;
        }

        //任务完成后，没有或不倒计时，return
        if (mState == DUNGEON_STATE.DUNGEON_SUCCESS)
        {
            return;
        }

        //副本未完成
        if (mState == DUNGEON_STATE.NORMAL)
        {
            // UsedTime mirrors the dungeon's clock, so every comparison below is in the dungeon's
            // seconds.
            UsedTime = UEGlobal.GetDungeon().UsedTime;

            switch (mType)
            {
                case INSTANCE_TYPE.DUNGEON:
                    {
                        int cnt = 0;
                        // Finds the time-limit slot. A result of -1 skips the rating countdown but
                        // still runs the pass-time countdown further down.
                        cnt = FindStarIndex(DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_TIME_LIMIT);
                        if(cnt>=0 && cnt<_tweens.Length )
                        {
                            // Overrun: the time-limit condition is lost. The first time in this
                            // dungeon, the warning stops, the loss tween plays and the slot is
                            // pinned at 00:00 and empty. In a later setup where the flag is
                            // already cleared, the loss tween is only reset and not played.
                            if (IsGradeCounting && UsedTime >= GradeLimit)
                            {

                                //需要做第一次动画
                                if (UEGlobal.GetDungeon().is_FastTween_First_Play)
                                {
                                    //使用强制停止稳妥一些
                                    if (CheckCrossArrayIsValid(_tweens, cnt,2) && CheckCrossArrayIsValid(_tweens, cnt, 1))
                                    {
                                        // The warning is stopped before the loss tween starts, so
                                        // the two don't run together.
                                        _tweens[cnt][2].StopAll(false);
                                        _tweens[cnt][1].ResetTween(true, false, false);
                                        _tweens[cnt][1].Play(true, false, false);
                                    }
                                    //most be set
                                    if (CheckArrayIsValid(_starvalue, cnt))
                                    {
                                        _starvalue[cnt].text = "00:00";
                                    }
                                    if (CheckArrayIsValid(_slider, cnt))
                                    {
                                        _slider[cnt].value = 0;
                                    }
                                    // Keeps this branch from running again in this setup; later
                                    // ticks fall through to the else branch.
                                    IsGradeCounting = false;
                                    UEGlobal.GetDungeon().is_FastTween_First_Play = false;
                                }
                                else
                                {
                                    if (CheckCrossArrayIsValid(_tweens, cnt, 1))
                                    {
                                        _tweens[cnt][1].ResetTween(false, false, false);

                                    }
                                }
                    
                            }
                            else
                            {
                                // Warning window. With GradeLimit 300 and _warningTime 30, the
                                // warning plays once UsedTime reaches 270. The inner check skips
                                // it if the limit has already passed.
                                if (UsedTime + _warningTime >= GradeLimit && !PlayedFastWarning)
                                {
                                    if (UsedTime < GradeLimit)
                                    {

                                        if (CheckCrossArrayIsValid(_tweens, cnt, 2))
                                        {
                                            _tweens[cnt][2].ResetTween(true, false, false);
                                            _tweens[cnt][2].Play(true, false, false);
                                        }
                                        PlayedFastWarning = true;
                                    }
                                }
                                else if (UsedTime >= GradeLimit)
                                {
                                    // Reached only after the limit has passed with
                                    // PlayedFastWarning already set, so the loss tween is kept
                                    // reset and not played.
                                    if (CheckCrossArrayIsValid(_tweens, cnt, 1))
                                    {
                                        _tweens[cnt][1].ResetTween(false, false, false);
                                    }
                                }

                                //每秒钟更新UI的回调
                                int newgradeSecond = (int)(GradeLimit - UsedTime);
                                // The value is truncated: GradeLimit 300 and UsedTime 250.4 give
                                // 49, so the label refreshes once per whole second.
                                if (newgradeSecond != gradeSecond)
                                {
                                    gradeSecond = newgradeSecond;
                                    UpdateGradeTime();
                                }
                            }
                        }
                        

                        // Once the pass time is used up the tick ends here, and the label and
                        // slider keep their last values. mState stays NORMAL for dungeons.
                        if (UsedTime >= LastLimit)
                        {
                            return;
                        }
                        // Pass-time warning on _passTween[2], played once per setup.
                        if (UsedTime + _warningTime >= LastLimit && !PlayedPassWarning)
                        {
                            _passTween[2].ResetTween(true, false, false);
                            _passTween[2].Play(true, false, false);
                            PlayedPassWarning = true;
                        }

                        // For example, LastLimit 600 and UsedTime 120.7 give 479.
                        int newsec = (int)(LastLimit - UsedTime);
                        if (newsec != second)
                        {
                            second = newsec;
                            UpdateSecTime();
                        }
                        break;
                    }
                //基于时间的副本
                case INSTANCE_TYPE.ARENA:
                case INSTANCE_TYPE.BATTLE:
                case INSTANCE_TYPE.ARENA3V3:
                case INSTANCE_TYPE.CHAOSWAR:
                case INSTANCE_TYPE.TOWER:
                case INSTANCE_TYPE.CHAOSMAZE:
                case INSTANCE_TYPE.PLAYERTRANSFORM:
                case INSTANCE_TYPE.APOCALYPSE_MAZE:
                    {
                        // For these types CountDownTime is read as the total length, and UsedTime
                        // is subtracted from it. For example, 180 and 175.3 give 4, which triggers
                        // the 10-second warning.
                        second = (int)UEGlobal.GetDungeon().CountDownTime;
                        int time = (int)(second - UsedTime);
                        if (!PlayedArenaWarning && time <= 10)
                        {
                            UEUITools.PlayTween(gameObject, pvpCntNotifyAniGroupId, true, false);
                            PlayedArenaWarning = true;
                        }
                        string txt = UIUtility.TimeToString(time);
                        _arenaleftTime.text = txt;
                        // At zero the countdown row is hidden, and the state change stops Tick
                        // until the next setup.
                        if (time <= 0)
                        {
                            _arenaleftTime.transform.parent.gameObject.SetActive(false);

                            mState = DUNGEON_STATE.DUNGEON_SUCCESS;
                        }
                        break;

                    }
            }
        }

	}

    //跟新通关评价时间
    private void UpdateGradeTime()
    {
        // Skips formatting when the shown second has not changed.
        if (mLastToStringGradeSecond != gradeSecond)
        {
            int cnt = 0;


            cnt = FindStarIndex(DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_TIME_LIMIT);
            // Without a time-limit slot there is no label to update, and the cache is left
            // unchanged.
            if (cnt < 0 || cnt >= _tweens.Length)
            {
                return;
            }

            mLastToStringGradeSecond = gradeSecond;
            string txt = UIUtility.TimeToString(gradeSecond);
            if (CheckArrayIsValid(_starvalue, cnt))
            {
                _starvalue[cnt].text = txt;
            }
            if (CheckArrayIsValid(_slider, cnt) && GradeLimit != 0)
            {
                // The slider shows the remaining fraction, for example (300 - 150) / 300 = 0.5.
                // The GradeLimit check keeps the division from using zero.
                _slider[cnt].value = (GradeLimit - UsedTime) / GradeLimit;

            }
        }


    }

    //跟新副本到时间
    private void UpdateSecTime()
    {
        if (mLastToStringSecond != second)
        {
            mLastToStringSecond = second;
            string txt = UIUtility.TimeToString(second);
            _timeLabel.text = txt;
            // Clamped at zero. The division runs only while LastLimit is above UsedTime.
            if (LastLimit - UsedTime <= 0)
            {
                _clearanceSlider.value = 0;
            }
            else
            {
                _clearanceSlider.value = (LastLimit - UsedTime) / LastLimit;
            }
        }
    }


    // 设置副本ID，用于获的副本的剩余时间
    public void SetInstanceInfo(int tempID, uint period, uint curDyingTime, INSTANCE_TYPE instType)
    {
        // The warning flags are cleared even when the same template returns early below, so a
        // repeated call re-arms the time warnings without rebuilding the panel.
        PlayedFastWarning = false;
        PlayedPassWarning = false;
        //同一个副本
        if (tempID == mTempID)
        {
            return;
        }

        //读取副本数据
        DYNAMIC_INSTANCE_CONFIG config = UEDataUtil.GetDungeonConfig((uint)tempID);

        // Damage markers start hidden; only a HURT slot below turns its pair back on.
        if (_scrollbars != null)
        {
            for (int i = 0; i < _scrollbars.Length; i++)
            {
                if (_scrollbars[i] != null)
                {
                    _scrollbars[i].gameObject.SetActive(false);
                }
            }
        }

        if (_scrollForegrounds != null)
        {
            for (int i = 0; i < _scrollForegrounds.Length; i++)
            {
                if (_scrollForegrounds[i] != null)
                {
                    _scrollForegrounds[i].gameObject.SetActive(false);
                }
            }

        }

        // A missing config hides the panel, in the else branch at the end.
        if (config != null)
        {
            // new add    设置星级评价功能
            for (int i = 0; i < config.eva_entry.Length; i++)
            {
                // Config entry i becomes slot i everywhere: ConfigEvaEntry, _tweens, tweeners and
                // the per-slot UI arrays. ConfigEvaEntry has room for two slots.
                ConfigEvaEntry[i].eva_type = config.eva_entry[i].eva_type;
                ConfigEvaEntry[i].eva_param = config.eva_entry[i].eva_param;

                switch((DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType)config.eva_entry[i].eva_type)
                {
                    case DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_DYING_TIMES:
                        {
                            // Moves this slot's child tweeners out of the warning group. The style
                            // holders become Once, and the children in groupid[i] move to newid.
                            // Every tweener under those objects is forced to its end state,
                            // whether or not its group matched.
                            if(CheckCrossArrayIsValid(_tweens, i, 2))
                            {
                                if(CheckCrossArrayIsValid(tweeners,i,0) )
                                {
                                    SetTargetTweenerToStyle(tweeners[i][0], _tweens[i][2].tweenGroup, UITweener.Style.Once);                                    
                                }

                                if (CheckCrossArrayIsValid(tweeners, i, 1))
                                {                                  
                                    ChangeGOTweenerGroupID(tweeners[i][1], groupid[i], newid, false);
                                }

                                if (CheckCrossArrayIsValid(tweeners, i, 2))
                                {
                                    ChangeGOTweenerGroupID(tweeners[i][2], groupid[i], newid, false);
                                }

                                // Remembers the new group so a later TIME_LIMIT setup can move the
                                // children back.
                                groupid[i] = newid;

                            }


                            SevereTimeLimit = config.eva_entry[i].eva_param;
                            // For example, a limit of 3 with 1 death so far gives BuffTimes 2,
                            // shown as 1, with a slider at 2/3.
                            BuffTimes = SevereTimeLimit - (int)curDyingTime;
                            needTickSevereTime = true;
                            if (CheckArrayIsValid(_starname, i))
                            {
                                _starname[i].text = UEGlobal.GetString("STAR_DYINGLIMIT");
                            }
                            if (CheckArrayIsValid(_starvalue, i))
                            {
                                _starvalue[i].text = string.Format(
                                    UEGlobal.GetString("SEVERE_TIME"), Mathf.Max(BuffTimes - 1, 0));
                            }
                            if(CheckArrayIsValid(_slider,i))
                            {
                                _slider[i].value = SevereTimeLimit == 0 ? 0 : ((float)BuffTimes / (float)SevereTimeLimit);
                            }
                            break;
                        }
                    case DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_HURT:
                        {
                            // Same regrouping as the revive slot.
                            if (CheckCrossArrayIsValid(_tweens, i, 2))
                            {
                                if (CheckCrossArrayIsValid(tweeners, i, 0))
                                {
                                    SetTargetTweenerToStyle(tweeners[i][0], _tweens[i][2].tweenGroup, UITweener.Style.Once);
                                }
                                if (CheckCrossArrayIsValid(tweeners, i, 1))
                                {
                                    ChangeGOTweenerGroupID(tweeners[i][1], groupid[i], newid, false);
                                }
                                if (CheckCrossArrayIsValid(tweeners, i, 2))
                                {
                                    ChangeGOTweenerGroupID(tweeners[i][2], groupid[i], newid, false);
                                }

                                groupid[i] = newid;

                            }


                            DamageRatioLimit = config.eva_entry[i].eva_param;
                            if (UEGlobal.GetDungeon() != null)
                            {
                                // Starts from the dungeon's current share, and preDamageRatio
                                // starts equal to it.
                                RealDamageRatio = UEGlobal.GetDungeon().RealDamageRatio;
                            }
                            else
                            {
                                RealDamageRatio = 0;
                            }
                            preDamageRatio = RealDamageRatio;
                            if(CheckArrayIsValid(_starname,i))
                            {
                                _starname[i].text = UEGlobal.GetString("STAR_DAMAGERATIO");
                            }
                            if (CheckArrayIsValid(_starvalue, i))
                            {
                                _starvalue[i].text = string.Format(UEGlobal.GetString("DAMAGE_RATIO"), RealDamageRatio);
                            }
                            // Default depth, used when the slider has no foreground widget. The
                            // marker sprite sits two steps above whichever depth applies, so 10
                            // gives 12.
                            int foregroundDepth = 10;
                            if(CheckArrayIsValid(_slider,i))
                            {
                                _slider[i].value = 0.0f;
                                if (_slider[i].foregroundWidget != null)
                                {
                                    foregroundDepth = _slider[i].foregroundWidget.depth;
                                }
                            }
                            if (CheckArrayIsValid(_scrollbars, i))
                            {
                                _scrollbars[i].gameObject.SetActive(true);
                                // Places the marker at the required share, so a limit of 60 puts
                                // it at 0.6.
                                _scrollbars[i].value = (DamageRatioLimit / 100.0f);
                            }
                            if(CheckArrayIsValid(_scrollForegrounds,i))
                            {
                                _scrollForegrounds[i].gameObject.SetActive(true);
                                _scrollForegrounds[i].depth = foregroundDepth + 2;
                            }
                            
                            break;
                        }
                    case DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_TIME_LIMIT:
                        {

                            //设置UITweenr tweenrGrouep
                            if (CheckCrossArrayIsValid(_tweens, i, 2))
                            {
                                // The style holders loop. The children are moved from groupid[i]
                                // into the warning tween's group and set to ping-pong, so playing
                                // the warning drives them too, and groupid[i] follows them.
                                if (CheckCrossArrayIsValid(tweeners, i, 0))
                                {
                                    SetTargetTweenerToStyle(tweeners[i][0], _tweens[i][2].tweenGroup, UITweener.Style.Loop);
                                }

                                if (CheckCrossArrayIsValid(tweeners, i, 1))
                                {
                                    //inner tween ping pong and in same group
                                    ChangeGOTweenerGroupID(tweeners[i][1], groupid[i], _tweens[i][2].tweenGroup, false);
                                    SetTargetTweenerToStyle(tweeners[i][1], _tweens[i][2].tweenGroup, UITweener.Style.PingPong);
                                }
                                if (CheckCrossArrayIsValid(tweeners, i, 2))
                                {
                                    ChangeGOTweenerGroupID(tweeners[i][2], groupid[i], _tweens[i][2].tweenGroup, false);
                                    SetTargetTweenerToStyle(tweeners[i][2], _tweens[i][2].tweenGroup, UITweener.Style.PingPong);
                                }

                                //update groupid
                                groupid[i] = _tweens[i][2].tweenGroup;
                            }

                            // The time-limit value is also the star threshold. Setting
                            // IsGradeCounting lets Tick run the overrun handling.
                            GradeLimit = config.eva_entry[i].eva_param;
                            IsGradeCounting = true;
                            if (CheckArrayIsValid(_starname, i))
                            {
                                _starname[i].text = UEGlobal.GetString("STAR_TIMELIMIT");
                            }
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            

            }

            // The pass time is stored for every type but is read only by the DUNGEON branch of
            // Tick.
            LastLimit = (float)(config.last_seconds);

            //记录副本信息
            //当前副本温生的上限
            mType = instType;
            mState = DUNGEON_STATE.NORMAL;
            // Starting seconds. The DUNGEON branch recomputes this as LastLimit minus UsedTime on
            // its next tick.
            second = (int)period;

            // Zero here means the first tick with a different remaining value refreshes the grade
            // label.
            gradeSecond = 0;


            if (mType == INSTANCE_TYPE.DUNGEON)
            {
                _dungeonGrade.SetActive(true);
                // Reads entries 0 and 1 directly. When both params are zero the rating has nothing
                // to measure, so both sliders are hidden.
                if (config.eva_entry[0].eva_param == 0 && config.eva_entry[1].eva_param == 0)
                {
                    if (CheckArrayIsValid(_slider, 0))
                    {
                        _slider[0].gameObject.SetActive(false);
                    }
                    if (CheckArrayIsValid(_slider, 1))
                    {
                        _slider[1].gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (CheckArrayIsValid(_slider, 0))
                    {
                        _slider[0].gameObject.SetActive(true);
                    }
                    if (CheckArrayIsValid(_slider, 1))
                    {
                        _slider[1].gameObject.SetActive(true);
                    }
                }

            }
            else
            {


                _dungeonGrade.SetActive(false);


            }

            // Rewinds the countdown notify and reset animation groups left over from any previous
            // instance.
            UEUITools.ResetTween(gameObject, pvpCntNotifyAniGroupId, true, false);
            UEUITools.ResetTween(gameObject, pvpCntResetAniGroupId, true, false);
            //更新副本ID
            mTempID = tempID;
            // Layout per type. Timed kinds show the countdown row, and the exit button is hidden
            // for ARENA, ARENA3V3, CHAOSWAR and APOCALYPSE_MAZE. ARENA, ARENA3V3 and TOWER also
            // play animation group 1 and re-arm the 10-second warning.
            if (mType == INSTANCE_TYPE.ARENA || mType == INSTANCE_TYPE.ARENA3V3)
            {
                _arenaleftTime.transform.parent.gameObject.SetActive(true);
                _exitInstanceBtn.Show(false);
                UEUITools.PlayTween(gameObject, 1, true, false);
                PlayedArenaWarning = false;
            }
            else if (mType == INSTANCE_TYPE.BATTLE)
            {
                _arenaleftTime.transform.parent.gameObject.SetActive(true);
                _exitInstanceBtn.Show(true);
            }
            else if (mType == INSTANCE_TYPE.CHAOSWAR)
            {
                _arenaleftTime.transform.parent.gameObject.SetActive(true);
                _exitInstanceBtn.Show(false);
            }
            else if(mType == INSTANCE_TYPE.PLAYERTRANSFORM)
            {
                _arenaleftTime.transform.parent.gameObject.SetActive(true);
                _exitInstanceBtn.Show(true);
            }
            else if (mType == INSTANCE_TYPE.TOWER)
            {
                _arenaleftTime.transform.parent.gameObject.SetActive(true);
                _exitInstanceBtn.Show(true);
                UEUITools.PlayTween(gameObject, 1, true, false);
                PlayedArenaWarning = false;
            }
            else if (mType == INSTANCE_TYPE.APOCALYPSE_MAZE)
            {
                _arenaleftTime.transform.parent.gameObject.SetActive(true);
                _exitInstanceBtn.Show(false);
            }
            else
            {
                // Every other type lands here, which from OnShow means DUNGEON and HOME_HOUSE.
                // There is no countdown row, and the exit button is shown.
                _arenaleftTime.transform.parent.gameObject.SetActive(false);
                _exitInstanceBtn.Show(true);
            }


            //播放的动画
            _passTween[1].StopAll(false);
            // The pass tweens and each slot's loss and warning tweens are stopped and reset, so
            // nothing from the previous instance keeps playing.
            _passTween[2].StopAll(false);
            _passTween[1].ResetTween(true, true, false);
            _passTween[2].ResetTween(false, true, false);

            if(_tweens!=null)
            {
                // GetLength(0) on the jagged array is its row count, two.
                for(int i=0;i<_tweens.GetLength(0);i++)
                {
                    if(CheckCrossArrayIsValid(_tweens,i,1))
                    {
                        _tweens[i][1].StopAll(false);
                        _tweens[i][1].ResetTween(true, true, false);
                    }
                    if(CheckCrossArrayIsValid(_tweens,i,2))
                    {
                        _tweens[i][2].StopAll(false);
                        _tweens[i][2].ResetTween(false, true, false);
                    }
                }
            }

        }
        else
        {
            // With no config for the template the panel hides, and mTempID keeps its old value.
            Hide();
        }

    }

    /// <summary>
    /// Sets up a panel without a config, used for the chaos maze map. It does not read tempID,
    /// period or curDyingTime, and it leaves mTempID, LastLimit, the rating slots and
    /// PlayedPassWarning as they were. Only CHAOSMAZE shows the countdown row, which Tick then
    /// counts down from the dungeon's CountDownTime.
    /// </summary>
    public void SetSpecialInfo(int tempID, uint period, uint curDyingTime, INSTANCE_TYPE instType)
    {
        PlayedFastWarning = false;
        if (_scrollbars != null)
        {
            for (int i = 0; i < _scrollbars.Length; i++)
            {
                if (_scrollbars[i] != null)
                {
                    _scrollbars[i].gameObject.SetActive(false);
                }
            }
        }

        if (_scrollForegrounds != null)
        {
            for (int i = 0; i < _scrollForegrounds.Length; i++)
            {
                if (_scrollForegrounds[i] != null)
                {
                    _scrollForegrounds[i].gameObject.SetActive(false);
                }
            }

        }

        mType = instType;
        mState = DUNGEON_STATE.NORMAL;
        // Special instances have no star rating.
        _dungeonGrade.SetActive(false);

        UEUITools.ResetTween(gameObject, pvpCntNotifyAniGroupId, true, false);
        UEUITools.ResetTween(gameObject, pvpCntResetAniGroupId, true, false);

        if (mType == INSTANCE_TYPE.CHAOSMAZE)
        {
            _arenaleftTime.transform.parent.gameObject.SetActive(true);
            _exitInstanceBtn.Show(true);
        }
        else
        {
            _arenaleftTime.transform.parent.gameObject.SetActive(false);
            _exitInstanceBtn.Show(true);
        }


        //播放的动画
        _passTween[1].StopAll(false);
        _passTween[2].StopAll(false);
        _passTween[1].ResetTween(true, true, false);
        _passTween[2].ResetTween(false, true, false);

        if (_tweens != null)
        {
            for (int i = 0; i < _tweens.GetLength(0); i++)
            {
                if (CheckCrossArrayIsValid(_tweens, i, 1))
                {
                    _tweens[i][1].StopAll(false);
                    _tweens[i][1].ResetTween(true, true, false);
                }
                if (CheckCrossArrayIsValid(_tweens, i, 2))
                {
                    _tweens[i][2].StopAll(false);
                    _tweens[i][2].ResetTween(false, true, false);
                }
            }
        }

    }

    /// <summary>
    /// Records one death by lowering BuffTimes, raising the dungeon's DyingTimes and refreshing the
    /// revive slot. It still counts when there is no revive slot, in which case ShowDyingTimes
    /// returns early. It stops counting only after the first-play loss has been handled.
    /// </summary>
    public void DyingTimeInc()
    {
        if (UEGlobal.GetDungeon() == null)
        {
            return;
        }

        if (!needTickSevereTime)
        {
            return;
        }

        //inc ->BuffTimes
        BuffTimes--;
        UEGlobal.GetDungeon().DyingTimes++;
        ShowDyingTimes();

    }

    /// <summary>
    /// Refreshes the revive slot from BuffTimes and SevereTimeLimit and plays its warning or loss
    /// tween. With a limit of 3, the screen shows 2, 1 and 0 as BuffTimes goes 3, 2 and 1, and the
    /// loss tween plays when it reaches 0.
    /// </summary>
    public void ShowDyingTimes()
    {

        //check valid
        if (UEGlobal.GetDungeon() == null)
        {
            return;
        }
        int cnt = 0;
        cnt = FindStarIndex(DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_DYING_TIMES);
        if(cnt <0 || cnt>=_tweens.Length)
        {
            return;
        }

        //untick 
        if (CheckArrayIsValid(_starvalue, cnt))
        {
            _starvalue[cnt].text = string.Format(UEGlobal.GetString("SEVERE_TIME"), Mathf.Max(BuffTimes - 1, 0));
        }
        if (CheckArrayIsValid(_slider, cnt))
        {
            // Remaining fraction: 2 of 3 gives about 0.67.
            _slider[cnt].value = ((float)BuffTimes / (float)(SevereTimeLimit));
        }

        if (BuffTimes > 0)
        {
            // Exact match, so with _dyingWaringTime set to 1 the warning plays as BuffTimes drops
            // to 1. The opening tween is reset and stopped first.
            if (BuffTimes == _dyingWaringTime)
            {
                _OpenTween.ResetTween(false, false, false);
                _OpenTween.StopAll(false);

                if(CheckCrossArrayIsValid(_tweens,cnt,2))
                {
                    _tweens[cnt][2].ResetTween(true, false, false);
                    _tweens[cnt][2].Play(true, false, false);
                }
            }
        }
        else
        {
            // Revives used up. The first time in this dungeon, the loss tween plays and death
            // counting stops. In a later setup where the flag is already cleared, the loss tween
            // is only reset and not played.
            if (UEGlobal.GetDungeon().is_dyingTween_First_Play)
            {
                if (CheckArrayIsValid(_slider, cnt))
                {
                    _slider[cnt].value = 0;
                }

                if (CheckCrossArrayIsValid(_tweens, cnt, 1))
                {
                    _tweens[cnt][1].ResetTween(true, false, false);
                    _tweens[cnt][1].Play(true, false, false);
                }
                if (CheckCrossArrayIsValid(_tweens, cnt, 2))
                {
                    _tweens[cnt][2].StopAll(false);
                }
                needTickSevereTime = false;
                UEGlobal.GetDungeon().is_dyingTween_First_Play = false;
            }
            else
            {
                if (CheckCrossArrayIsValid(_tweens, cnt, 1))
                {
                    _tweens[cnt][1].StopAll(false);
                    _tweens[cnt][1].ResetTween(false, false, false);
                }
                if (CheckCrossArrayIsValid(_tweens, cnt, 2))
                {
                    _tweens[cnt][2].StopAll(false);
                }
            }


        }

    }

    //翻倍时间的计算
    public void FastTimeout()
    {

    }

    //退出副本按钮
    public void ExitInstanceBtnOnClick()
    {
        // Each branch asks for confirmation with its own text. Confirming reaches the leave
        // command through the callback.
        if (mType == INSTANCE_TYPE.BATTLE)
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO
                , UEGlobal.GetString("BATTLE_EXIT_TIP"), UEGlobal.GetString("EXIT_DUNGEON_TITLE"),
                new DlgMsgBox.DelegateMsgBox(RealExitInstanceOnClick));
        }
        else if (mType == INSTANCE_TYPE.PLAYERTRANSFORM)
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO
                , UEGlobal.GetString("PLAYER_TRANSFORM_EXIT_TIP"), string.Empty,
                new DlgMsgBox.DelegateMsgBox(RealExitInstanceOnClick));
        }
        else if (mType == INSTANCE_TYPE.HOME_HOUSE)
        {
            // Leaving the home house is refused while the host is in either hug bind mode. If
            // there is no host player, nothing happens.
            UEHostPlayer host = UEGlobal.GetHostPlayer();
            if (host != null)
            {
                if (host.BindMode == UEPlayerDef.BIND_MODE.BIND_HUG || host.BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("HOME_CANNOT_LEAVE_BIND"), DlgTipMan.MessageType.ERROR, false);
                }
                else
                {
                    UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO
                 , UEGlobal.GetString("HOME_EXIT_DES"), string.Empty,
                 new DlgMsgBox.DelegateMsgBox(RealExitInstanceOnClick));
                }
            }
        }
        else if (mType == INSTANCE_TYPE.CHAOSMAZE || UEPlayerUtil.IsHostInChaosMazeMap())
        {
            // Also taken when mType differs but the host is on the chaos maze map. This branch
            // leaves through the chaos maze command instead.
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO
                , UEGlobal.GetString("CHAOSMAZE_EXIT_DES"), string.Empty,
                new DlgMsgBox.DelegateMsgBox(RealExitChaosMazeOnClick));
        }
        else
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO
                , UEGlobal.GetString("EXIT_DUNGEON_DES"), UEGlobal.GetString("EXIT_DUNGEON_TITLE"),
                new DlgMsgBox.DelegateMsgBox(RealExitInstanceOnClick));
        }
    }


    /// <summary>
    /// Only the OK button acts: it sends the leave request and closes any open instance result
    /// dialog.
    /// </summary>
    private void RealExitInstanceOnClick(DlgMsgBox.MB_BUTTON whichBtn,
        object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            //玩家退出副本
            UEC2SCmd.CmdLeaveInstance();
            UEGlobal.GetUIMan().CloseDialog<DlgInstanceResult>();
        }
    }

    /// <summary>
    /// Leaves the chaos maze on OK; any other button does nothing.
    /// </summary>
    private void RealExitChaosMazeOnClick(DlgMsgBox.MB_BUTTON whichBtn,
        object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEC2SCmd.ChaosMazeLeave();
        }
    }


    /// <summary>
    /// Returns the first slot whose eva_type matches. It returns -1 when the array is missing,
    /// empty or has no match, and callers also check the index against _tweens.Length.
    /// </summary>
    private int FindStarIndex(DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType inputtype)
    {
        if(ConfigEvaEntry==null)
        {
            return -1;
        }

        if(ConfigEvaEntry.Length == 0)
        {
            return -1;
        }

        for(int i=0;i<ConfigEvaEntry.Length;i++)
        {
            if(ConfigEvaEntry[i].eva_type == (int)inputtype)
            {
                return i;
            }
        }

        return -1;
    }




    /// <summary>
    /// Plays each slot's star tween (element 0) when its condition holds at the end. The time star
    /// needs UsedTime within GradeLimit, so GradeLimit 300 awards it at UsedTime 300 but not at
    /// 300.5.
    /// </summary>
    public void ShowResult()
    {
        for (int cnt = 0; cnt < ConfigEvaEntry.Length; cnt++)
        {
            switch ((DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType)ConfigEvaEntry[cnt].eva_type)
            {
                case DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_DYING_TIMES:
                    {
                        // The revive star is awarded while BuffTimes is above zero. Using up the
                        // revives to exactly zero does not earn it.
                        if (BuffTimes > 0 && CheckCrossArrayIsValid(_tweens, cnt, 0))
                        {
                            _tweens[cnt][0].ResetTween(true, false, false);
                            _tweens[cnt][0].Play(true, false, false);
                        }
                        break;
                    }
                case DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_HURT:
                    {
                        // Ties count: a share equal to the limit earns the star.
                        if (RealDamageRatio >= DamageRatioLimit && CheckCrossArrayIsValid(_tweens, cnt, 0))
                        {
                            _tweens[cnt][0].ResetTween(true, false, false);
                            _tweens[cnt][0].Play(true, false, false);
                        }
                        break;
                    }
                case DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_TIME_LIMIT:
                    {
                        if (UsedTime <= GradeLimit && CheckCrossArrayIsValid(_tweens, cnt, 0))
                        {
                            _tweens[cnt][0].ResetTween(true, false, false);
                            _tweens[cnt][0].Play(true, false, false);
                        }
                        break;
                    }
                default:
                    break;
            }
       }

    }

    /// <summary>
    /// Stores a new damage share (0 to 100) and refreshes the slot's slider and text. The loss
    /// tween plays only on the update that falls below DamageRatioLimit. With a limit of 50, going
    /// from 55 to 48 plays it, 48 to 45 only resets it, and 45 to 60 stops and resets it.
    /// </summary>
    public void UpdateDamageRatio(int newratio)
    {
        int cnt = 0;
        cnt = FindStarIndex(DYNAMIC_INSTANCE_CONFIG.InstanceStarEvaType.INSTANCE_STAR_EVA_HURT);
        // With no HURT slot, nothing is stored or shown.
        if(cnt <0 || cnt>=_tweens.Length)
        {
            return;
        }

		preDamageRatio = RealDamageRatio;
        RealDamageRatio = newratio;

        if (CheckArrayIsValid(_slider, cnt))
        {
            // A share of 45 gives 0.45.
            _slider[cnt].value = ((float)newratio) / 100;
        }


        if (CheckArrayIsValid(_starvalue, cnt))
        {
            _starvalue[cnt].text = string.Format(UEGlobal.GetString("DAMAGE_RATIO"), newratio);
        }

        if (RealDamageRatio < DamageRatioLimit)
        {
            if (preDamageRatio >= DamageRatioLimit)
            {
               
                if (CheckCrossArrayIsValid(_tweens, cnt, 1))
                {
                    _tweens[cnt][1].ResetTween(true, false, false);
                    _tweens[cnt][1].Play(true, false, false);
                }
            }
            else
            {
                if (CheckCrossArrayIsValid(_tweens, cnt, 1))
                {
                    _tweens[cnt][1].ResetTween(false, false, false);
                }
            }
        }
        else if (RealDamageRatio >= DamageRatioLimit)
        {
            if (CheckCrossArrayIsValid(_tweens, cnt, 1))
            {
                _tweens[cnt][1].StopAll(false);
                _tweens[cnt][1].ResetTween(true, false, false);
            }
            
        }
        
    }

    //Tweener to Style
    private void SetTargetTweenerToStyle(GameObject go, int groupid, UITweener.Style style)
    {
        if(go == null)
        {
            return;
        }

        UITweener[] tweens = go.GetComponentsInChildren<UITweener>(true); //mark:: include inactive components
        if (tweens == null)
        {
            return;
        }
        if (tweens.Length == 0)
        {
            return;
        }

        for (int i = 0; i < tweens.Length; i++)
        {
            // Only tweeners in the given group get the new style; all others keep theirs.
            if (tweens[i].tweenGroup == groupid)
            {
                tweens[i].style = style;
            }
        }
    }

    /// <summary>
    /// True only when the outer array, the row and the element all exist and both indexes are in
    /// range, so callers can index [index1][index2] directly. The cast to object makes this a plain
    /// reference check, so a destroyed Unity object that is not yet null still counts as present.
    /// </summary>
    private bool CheckCrossArrayIsValid<T>(T[][] inputarray, int index1, int index2)
    {
        if(inputarray==null)
        {
            return false;
        }

        if(index1 <0 || inputarray.Length <= index1)
        {
            return false;
        }

        if(inputarray[index1]==null)
        {
            return false;
        }

        if(index2<0 || inputarray[index1].Length <= index2)
        {
            return false;
        }

        if((object)inputarray[index1][index2] == null)
        {
            return false;
        }

        return true;

    }

    /// <summary>
    /// Single-array form of the same check. Negative and out-of-range indexes return false instead
    /// of throwing.
    /// </summary>
    private bool CheckArrayIsValid<T>(T[] inputarray, int index)
    {
        if(inputarray==null)
        {
            return false;
        }

        if(index <0)
        {
            return false;
        }

        if(inputarray.Length <=index )
        {
            return false;
        }

        if((object)inputarray[index]==null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Moves every tweener under go, inactive ones included, from oldid to newid. It resets every
    /// tweener found to its beginning or end whether or not its group matched. Every call in this
    /// class passes false, which forces end states.
    /// </summary>
    private void ChangeGOTweenerGroupID(GameObject go, int oldid, int newid, bool isbegin)
    {
        if (go == null)
        {
            return;
        }

        UITweener[] tweens = go.GetComponentsInChildren<UITweener>(true);  //mark::include inactive components
        if (tweens == null)
            return;

        if (tweens.Length == 0)
            return;

        for (int i = 0; i < tweens.Length; i++)
        {
            if (tweens[i].tweenGroup == oldid)
            {
                tweens[i].tweenGroup = newid;
            }

            if (isbegin)
            {
                tweens[i].ForceResetToBeginning(true, true);
            }
            else
            {
                tweens[i].ForceResetToEnd();
            }
        }
    }
}
