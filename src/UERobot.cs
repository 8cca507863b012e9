/*
 * Runs the host player's automatic combat mode. Tick is called with elapsed milliseconds. While
 * the robot runs, AlwaysTick advances the stuck and return timers on every call. Unless the player
 * is auto-moving outside an instance, TickRunningWork also drives a three-state machine each time
 * the 500 ms work counter fills: NORMAL picks targets and casts skills, GATHER waits on task mine
 * collection, and WAYBACK paths back to the recorded work position. SetRun, RunForTask and
 * EndForTask all go through SetRobotState, which resets the state and timers, anchors the work
 * position and instance, and refreshes the main dialog's robot icon. CanOpenRobot is a separate
 * precondition check.
 */
using UnityEngine;
using System.Collections;


public class UERobot
{
    /// <summary>
    /// SOURCE_NONE is held only while stopped. CheckGatherMines and UpdateGatherMines act only for
    /// SOURCE_TASK, so a manual start never enters the gather behaviour.
    /// </summary>
    public enum RobotSourceType
    { 
        SOURCE_NONE = -1,
        SOURCE_MANNUAL = 0,
        SOURCE_TASK,
    }

    /// <summary>
    /// NORMAL moves to GATHER when CheckGatherMines queues a mine, and to WAYBACK when the stuck
    /// timer fills or CheckDoWayBack issues a path. GATHER and WAYBACK fall back to NORMAL once
    /// their conditions clear.
    /// </summary>
    public enum WorkState
    {
        WORK_STATE_NORMAL = 0,          // 正常工作状态, 无异常状态下的工作
        WORK_STATE_GATHER,              // 采集矿物
        WORK_STATE_WAYBACK,             // 回到工作区域
    }

    // 外挂技能按钮 index
    public class SkillBtn
    {
        public const int BTN_NORMAL = 0;
        public const int BTN_AOE = 1;
        public const int BTN_CONTROL = 2;
        public const int BTN_DEFENSE = 3;
        public const int BTN_BURST = 4;
        /// <summary>
        /// Indices into a shortcut set. GetShortCutSkill only searches 1 to BTN_COUNT-1; slot 0
        /// (BTN_NORMAL) is used solely as the last-resort attack in UpdateNormalWork.
        /// </summary>
        public const int BTN_COUNT = 5;
    }    

	/// <summary>
	/// RobotConfig is a value type, so GetConfig hands out a copy and editing that copy does not
	/// change the robot's settings.
	/// </summary>
	public struct RobotConfig
	{
		// 系统配置
		public bool bAutoPickUp;						// 是否自动拾取
		public bool bAutoRevive;						// 是否自动复活
        public bool bAutoAcceptTeam;                    // 是否自动接受组队
        public bool bOnlyFriendTeam;                    // 是否只自动组队好友发出的组队邀请
        public bool bAutoPKProtect;                     // PK保护
        public bool bAutoAtkSkill;                      // 自动使用普通攻击
        public bool bAutoControlSkill;                  // 是否自动使用控制技能
        public bool bAutoAOESkill;                      // 是否自动使用群攻技能
        public bool bAutoXPSkill;                       // 是否自动使用消耗技能
        public bool bFixFightPos;                       // 是否只在特定位置挂机
        
        // 范围设置
        public float fFightRange;                       // 挂机范围
        public float fInstanceFightRange;               // 副本挂机范围
        
        public int nPickUpMask;							// 拾取品质设置
    };

    /// <summary>
    /// Throttles the state machine: a handler runs only when this counter fills (period 500), not
    /// on every frame.
    /// </summary>
    private UECounter _workCnt;

    // 工作状态
    private WorkState _curWorkState;

    // 配置
    private RobotConfig _robotConfig;

    // 挂机设置地点
    private Vector3 _workPos;
    /// <summary>
    /// Instance where the current run started; it is 0 when stopped or when no world exists.
    /// CheckDoWayBack passes it to the path finder as the destination instance.
    /// </summary>
    private int _workInstanceId;

    // 挂机的开启来源
    private RobotSourceType _sourceType;

    // 脚本运行状态
    private bool _isRunning;


	/// <summary>
	/// Compared with the dungeon's CurTemplID in UpdateNormalWork to let skill casting continue
	/// with no target.
	/// </summary>
	private const uint specialDungeonID = 4825;//怪物入侵副本	
         
	/// <summary>
	/// Stuck timer. It accumulates only in NORMAL; when it fills it sets isStuck and switches to
	/// WAYBACK. SetRobotState sets its period to NO_SKILL_TIME_DUNGEON inside instances and
	/// NO_SKILL_TIME outside.
	/// </summary>
	public UECounter _skillCnt;
	public const uint NO_SKILL_TIME = 15000;	// 卡住状态 时间, 如果非范围采集任务, 需在该段时间后返回执行任务点
    public const uint NO_SKILL_TIME_DUNGEON = 60000;	

	/// <summary>
	/// Accumulates only in WAYBACK while the player is farther than NEAR_WORK_POS. Each time it
	/// fills, a quick goto to the work point is attempted.
	/// </summary>
	public UECounter _backCnt;
	public const uint BACK_TO_WORKPOS_TIME = 30000;	// 回到工作点的时间, 回到工作点的时间太长 直接跳转到工作点
    /// <summary>
    /// When true, CheckDoWayBack skips its fixed-position, distance and auto-move checks and paths
    /// home even with enemies nearby. It is cleared on arriving within NEAR_WORK_POS, after a quick
    /// goto, or by ResetCnt.
    /// </summary>
    private bool isStuck = false;

    /// <summary>
    /// Horizontal distance from _workPos within which WAYBACK counts as arrived.
    /// </summary>
    private const float NEAR_WORK_POS = 1f;

    /// <summary>
    /// Task that started the run through RunForTask. 0 means no task owns the run, so EndForTask
    /// does nothing.
    /// </summary>
    private uint mTaskID = 0;
    /// <summary>
    /// The robot starts stopped, with no work position, in NORMAL state and with default settings.
    /// Nothing runs until SetRun or RunForTask starts it.
    /// </summary>
    public UERobot()
    {
        _isRunning = false;
        _workCnt = new UECounter();
        _workCnt.period = 500;
        _workCnt.Reset(false);

		_skillCnt = new UECounter();
		_skillCnt.period = NO_SKILL_TIME;
		_skillCnt.Reset(false);

		_backCnt = new UECounter();
		_backCnt.period = BACK_TO_WORKPOS_TIME;
		_backCnt.Reset(false);

        _curWorkState = WorkState.WORK_STATE_NORMAL;
        _workInstanceId = 0;
        _workPos = UEGlobal.INVALID_POS;
        _sourceType = RobotSourceType.SOURCE_NONE;

        LoadDefaultConfig();
    }


    public RobotConfig GetConfig()
    {
        return _robotConfig;
    }

    public Vector3 GetWorkPos()
    {
        return _workPos;
    }

    public WorkState GetWorkState()
    {
        return _curWorkState;
    }

    /// <summary>
    /// Both the leash checks and the enemy search radius use this value. With the defaults it is
    /// 100 inside an instance and 30 outside.
    /// </summary>
    public float GetCurFightRange()
    {
        return UEPlayerUtil.IsHostInInstance()? _robotConfig.fInstanceFightRange : _robotConfig.fFightRange;
    }

    /// <summary>
    /// Only the constructor calls this. nPickUpMask is not assigned, so it stays 0.
    /// </summary>
    private void LoadDefaultConfig()
    {
        _robotConfig = new RobotConfig();

        _robotConfig.fFightRange = 30.0f;               
        _robotConfig.fInstanceFightRange = 100.0f;       // 副本中默认的挂机范围
        _robotConfig.bAutoPickUp = true;
        _robotConfig.bAutoAcceptTeam = true;
        _robotConfig.bOnlyFriendTeam = false;
        _robotConfig.bAutoRevive = false;
        _robotConfig.bAutoPKProtect = true;
        _robotConfig.bAutoAtkSkill = true;
        _robotConfig.bAutoControlSkill = true;
        _robotConfig.bAutoAOESkill = true;
        _robotConfig.bAutoXPSkill = false;

        // SetRobotState overwrites this on every start: true outside instances, false inside. The
        // default therefore only holds before the first start.
        _robotConfig.bFixFightPos = false;
    }

    /// <summary>
    /// Clears the stuck flag and both stuck-related timers; _workCnt keeps its progress.
    /// </summary>
    public void ResetCnt()
    {
        _skillCnt.Reset(false);
        _backCnt.Reset(false);
        isStuck = false;
    }
    public void SetRun(bool isRunning, RobotSourceType source = RobotSourceType.SOURCE_MANNUAL)
    {
        // Clearing the task id means a later EndForTask cannot stop a manually started run.
        mTaskID = 0;
        SetRobotState(isRunning, source);
    }
    /// <summary>
    /// The source still defaults to manual, so callers that want gather behaviour must pass
    /// SOURCE_TASK explicitly.
    /// </summary>
    public void RunForTask(uint taskId,bool isRunning, RobotSourceType source = RobotSourceType.SOURCE_MANNUAL)
    {
        mTaskID = taskId;
        SetRobotState(isRunning, source);
    }

    public void EndForTask(uint taskId)
    {
        // Example: after RunForTask(12, true), EndForTask(7) changes nothing, while EndForTask(12)
        // stops the robot and clears the id. An id of 0 never matches because of the mTaskID > 0
        // test.
        if (mTaskID > 0 && taskId == mTaskID)
        {
            if (IsRunning())
            {
                SetRobotState(false, RobotSourceType.SOURCE_MANNUAL);
            }
            mTaskID = 0;
        }

    }
    /// <summary>
    /// Both starting and stopping return the state to NORMAL and clear the stuck timers, so a
    /// restart never resumes a half-finished WAYBACK.
    /// </summary>
    private void SetRobotState(bool isRunning, RobotSourceType source = RobotSourceType.SOURCE_MANNUAL)
    {
        // 初始化挂机状态
        _curWorkState = WorkState.WORK_STATE_NORMAL;
        ResetCnt();

        if( isRunning )
        {
            // 挂机开始
            UEGlobal.ShowNotify(UEGlobal.GetString("HOST_ROBOT_START"), DlgTipMan.MessageType.SUCCES, false);
            
            // 副本中不开启挂机位置固定功能
            if (UEPlayerUtil.IsHostInInstance())
            {
                _robotConfig.bFixFightPos = false;
            }
            else
            {
                _robotConfig.bFixFightPos = true;
            }
            
            // Falls back to 0 when there is no current world.
            _workInstanceId = UEGlobal.GetCurWorld() != null ? UEGlobal.GetCurWorld().InstanceID : 0;

            if (UEPlayerUtil.IsHostInInstance())
            {
                // Inside an instance a new counter object with the 60000 period replaces
                // _skillCnt. Outside, the existing object's period is set back to 15000.
                _skillCnt = new UECounter();
                _skillCnt.period = NO_SKILL_TIME_DUNGEON;
                _skillCnt.Reset(false);
            }
            else
            {
                _skillCnt.period = NO_SKILL_TIME;
                _skillCnt.Reset(false);
            }

            // 只有当之前没有开始挂机的时候，才记录挂机地点
            if (!_isRunning)
            {
                UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
                if (hostPlayer != null)
                {
                    System.Int64 target = hostPlayer.GetSelTarget();

                    UEObject obj = UEGlobal.GetObject(target, 0, false);
                    if (obj != null)
                    {
                        _workPos = obj.GetPos();
                    }
                    else
                    {
                        _workPos = hostPlayer.GetPos();
                    }
                }
                else
                {
                    _workPos = UEGlobal.INVALID_POS;
                }
            }
            else
            {
                _workPos = UEGlobal.GetHostPlayer()!=null? UEGlobal.GetHostPlayer().GetPos() : UEGlobal.INVALID_POS;
            }

            _sourceType = source;
        }
        else
        {
            // 挂机已经结束
            _workInstanceId = 0;
            _workPos = UEGlobal.INVALID_POS;
            _sourceType = RobotSourceType.SOURCE_NONE;
        }

        // This must come after the work-position branch, which reads the previous value of
        // _isRunning to tell a fresh start from a restart.
        _isRunning = isRunning;

        // 更新挂机按钮图标
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null)
        {
            dlgMain.UpdateRobotSprite();
        }
    }

    public bool IsSourceFromTask()
    {
        return _sourceType == RobotSourceType.SOURCE_TASK;
    }
    public bool IsSourceFromMannual()
    {
        return _sourceType == RobotSourceType.SOURCE_MANNUAL;
    }
    public bool IsRunning()
    {
        return _isRunning;
    }

    /// <summary>
    /// While the player is dead, only the (empty) dead handler runs and nothing else advances, so
    /// the stuck timers freeze. AlwaysTick runs even during auto-move, so the timers keep counting.
    /// The state machine is skipped while auto-moving outside instances but still runs inside them.
    /// </summary>
    public void Tick(uint deltaTime)
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null)
        {
            return;
        }
        if (player.IsDead())
        {
            if (_isRunning)
            {
                // 挂机过程中，玩家死亡会处理
                TickDeadWork(deltaTime);
            }
            return;
        }
        if (_isRunning)
        {
            AlwaysTick(deltaTime);
        }
        
        // 玩家正在进行自动移动时停止挂机
        if (player.IsAutoMoving() && !UEPlayerUtil.IsHostInInstance())
        {
            return;
        }

        if ( _isRunning)
        {
            TickRunningWork(deltaTime);
        }

    }
  
    /// <summary>
    /// Both timers are paused first, and only the one belonging to the current state is unpaused.
    /// This way the stuck timer counts only in NORMAL and the return timer only while away from the
    /// work point in WAYBACK.
    /// </summary>
    private void AlwaysTick(uint deltaTime)
	{
		_skillCnt.pause = true;
		_backCnt.pause = true;

		switch( _curWorkState )
		{
		case WorkState.WORK_STATE_NORMAL:
			{//防止卡住（攻击攻击范围内无人和没有技能使用，判断为卡住，并尝试自动回去工作点，攻击范围内有人则继续攻击）
				_skillCnt.pause = false;
				// Example: outside an instance, once 15000 ms have accumulated in NORMAL since the
				// last reset, the robot is marked stuck and switched to WAYBACK.
				if( _skillCnt.IncCounter(deltaTime) )
				{ 
					isStuck = true;
					_curWorkState = WorkState.WORK_STATE_WAYBACK;
					_skillCnt.Reset(false);
				}
			}
			break;
        case WorkState.WORK_STATE_GATHER:
            break;
		case WorkState.WORK_STATE_WAYBACK:
			{
				UEHostPlayer player = UEGlobal.GetHostPlayer();
				if ( player != null )
				{
					// Arriving within 1 unit horizontally clears isStuck, but the state stays
					// WAYBACK until UpdateWayBackWork switches it back on its next work tick.
					float dist = BelraVex.UEMathUtil.MagnitudeH(_workPos - player.GetPos());
					if( dist > NEAR_WORK_POS )
					{
						_backCnt.pause = false;
						// After 30000 ms away from the point, a quick goto is tried if allowed.
						// The counter is reset either way, so the next attempt comes after another
						// 30000 ms.
						if( _backCnt.IncCounter(deltaTime) )
						{
							//回工作点超时，直接走到工作点
							if(UEGlobal.GetQuickGoto() != null && UEGlobal.GetQuickGoto().CheckCanQuickGotoHangRobot())
							{
								UEGlobal.GetQuickGoto().QuickGoto(true);
								isStuck = false;
							}
							_backCnt.Reset(false);
						}
					}
					else
					{
						isStuck = false;
					}
				}
			}
			break;
		}
	}

    private void TickRunningWork(uint deltaTime)
    {
        if (!_isRunning)
        {
            return;
        }

        // The counter is reset before dispatching, so exactly one state handler runs per filled
        // period, whatever the frame rate.
        if (_workCnt.IncCounter(deltaTime))
        {
            _workCnt.Reset(false);

            switch ( _curWorkState )
            {
                case WorkState.WORK_STATE_NORMAL:
                    {
                        // 默认挂机状态
                        UpdateNormalWork();
                    }
                    break;
                case WorkState.WORK_STATE_GATHER:
                    {
                        UpdateGatherMines();
                    }
                    break;
                case WorkState.WORK_STATE_WAYBACK:
                    {
                        UpdateWayBackWork();
                    }
                    break;
            }
        }
    }


    /// <summary>
    /// Stays in GATHER while the player traces to or gathers a mine. Afterwards, if the position is
    /// fixed and the player is beyond fight range, it calls CheckDoWayBack but stays in GATHER.
    /// Otherwise it returns to NORMAL.
    /// </summary>
    private void UpdateGatherMines()
    {
       // 如果挂机缘由不是任务，则切换到默认挂机状态
        if (_sourceType != RobotSourceType.SOURCE_TASK)
        {
            _curWorkState = WorkState.WORK_STATE_NORMAL;
            return;
        }

        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null)
        {
            return;
        }

        // 正在前往矿物不处理
        if (hostPlayer.IsTracingMine())
        {
            return;
        }

        // 采集不处理
        if (hostPlayer.GatherParam.isGathering)
        {
            return;
        }

        // 如果挂机位置固定
        if (_robotConfig.bFixFightPos)
        {
            // 如果当前距离工作点较远
            float distNow = BelraVex.UEMathUtil.MagnitudeH(_workPos - hostPlayer.GetPos());
            // 先往回走,但是距离要大于挂机范围
            if (distNow > GetCurFightRange())
            {
                CheckDoWayBack();
                return;
            }
        }

        // 切换到默认挂机状态
        _curWorkState = WorkState.WORK_STATE_NORMAL;
    }

    /// <summary>
    /// Keeps calling CheckDoWayBack on each work tick until the return condition no longer holds,
    /// then switches to NORMAL. Ticks during auto-move are skipped, so an issued path is not
    /// reissued mid-walk.
    /// </summary>
    private void UpdateWayBackWork()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null)
        {
            return;
        }

        // 自动移动不处理
        if (hostPlayer.IsAutoMoving())
        {
            return;
        }

        float distNow = BelraVex.UEMathUtil.MagnitudeH(_workPos - hostPlayer.GetPos());
        // Because && binds tighter than ||, this reads (fixed && far) || isStuck. A stuck robot
        // heads back even when fixed position is off.
        if (_robotConfig.bFixFightPos && distNow > GetCurFightRange() || isStuck)
        {
            CheckDoWayBack();
        }
        else
        {
            _curWorkState = WorkState.WORK_STATE_NORMAL;
        }

    }

    /// <summary>
    /// Steps run in order: gather check, return check, target acquisition, leash check, shortcut
    /// set choice, then skill choice. Skill priority is a ready servant skill, then a skill that
    /// reaches the target, then any ready non-default skill, then the normal attack. The chosen
    /// skill is cast directly or trace-cast.
    /// </summary>
    private void UpdateNormalWork()
    {
        if ( _curWorkState != WorkState.WORK_STATE_NORMAL)
        {
            return;
        }
        
        // 检查当前状态是否应该切换到采摘状态
        if (CheckGatherMines())
        {
            _curWorkState = WorkState.WORK_STATE_GATHER;
            return;
        }

        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null || hostPlayer.InQTEState)
        {
            return;
        }

        System.Int64 target = hostPlayer.GetSelTarget();
        UEObject obj = UEGlobal.GetObject(target, 0, false);
        
        // CheckDoWayBack runs first and may already issue a move even when a target exists. The
        // state only switches to WAYBACK when there is no target.
        if ( CheckDoWayBack() && obj == null)
        {
            // 挂机位置固定时，检查是否要往回走
            _curWorkState = WorkState.WORK_STATE_WAYBACK;
            return;
        }
        else if (obj == null && hostPlayer.skillHandeler != null)
        {
            // 没有选择对象或者设定的对象被打死了     -- 选择新的目标
            target = hostPlayer.skillHandeler.AutoSelectTarget();
            obj = UEGlobal.GetObject(target, 0, false);
            // 挂机位置固定的情况下，选择的目标不能离开挂机范围
            if (_robotConfig.bFixFightPos && obj != null && _workPos != UEGlobal.INVALID_POS &&
                BelraVex.UEMathUtil.MagnitudeH(obj.GetPos() - _workPos) > GetCurFightRange())
            {
                return;
            }
            
            if (obj != null)
            {
                hostPlayer.UCSelectTarget(target, false);
            }
        }

        // 检查一下是否能够搞到对象
        if (obj == null)
        {
			UEDungeon dungeon = UEGlobal.GetDungeon();
			// In the special dungeon, execution continues with obj null, so skills are executed
			// without a target. Everywhere else, having no target ends this tick.
			if(dungeon != null && (UEPlayerUtil.IsHostInInstance() && dungeon.CurTemplID == specialDungeonID))
			{
				//怪物入侵副本 没有敌人 直接释放技能清按钮CD
			}
			else
			{
            	return;
			}
		}

        // Example: work point at the origin, range 30, target 35 units away horizontally: the
        // target is deselected and nothing is cast this tick.
        if (_robotConfig.bFixFightPos && obj != null && _workPos != UEGlobal.INVALID_POS &&
            BelraVex.UEMathUtil.MagnitudeH(obj.GetPos() - _workPos) > GetCurFightRange())
        {
            // 挂机位置固定并且对象不在挂机位置附近，取消对象
            hostPlayer.UNSelectTarget();
            return;
        }

        // 获取使用的快捷键配置
        UEShortcutSet curSkillSet = null;
        // While the player uses a shaped skill, its changed shortcut set replaces the normal one.
        if (hostPlayer.IsUsingShapedSkill())
        {
            curSkillSet = UEShortcutMan.Get().GetChangedSCSet();
        }
        else
        {
            curSkillSet = UEShortcutMan.Get().GetNormalSCSet();
        }

        if (curSkillSet == null)
        {
            return;
        }
        
        if (UEGlobal.GetConfig() == null)
        {
            return;
        }

        UEShortcut curShortCut = null;

        // 如果使用英灵技能， 那么优先使用
        if (UEGlobal.GetConfig().GameSet.useServantSkill && UEShortcutMan.Get() != null)
        {
            UEShortcutSkill servantSC = UEShortcutMan.Get().GetServantShortCut();
            if (servantSC != null)
            {
                UESkill servantSkill = servantSC.GetSkill();
                if (servantSkill != null && servantSkill.ReadyToCast())
                {
                    curShortCut = servantSC;
                }
            }
        }

        if (curShortCut == null)
        {
            // 首先尝试能打到目标的技能
            curShortCut = GetShortCutSkill(curSkillSet, obj, true);
        }

        // 其次不检查范围选择技能
        if (curShortCut == null)
        {
            curShortCut = GetShortCutSkill(curSkillSet, obj, false);
        }
        
        // 使用普通攻击
        if (curShortCut == null)
        {
            curShortCut = curSkillSet.GetShortcut(SkillBtn.BTN_NORMAL);
        }

        if (curShortCut != null)
        {
            if (hostPlayer.skillHandeler != null)
            {
                UEShortcutSkill curSkillShortCut = curShortCut as UEShortcutSkill;
                if (curSkillShortCut != null)
                {
                    UESkill curSkill = curSkillShortCut.GetSkill();
                    if (curSkill != null)
                    {
                        // If the skill cannot reach the target and the player is already
                        // auto-tracing or moving toward this same target, the method returns so
                        // the trace is not restarted. Otherwise it starts a trace-cast. Reachable
                        // skills, or any skill when obj is null, execute directly. Shortcuts that
                        // are not skill shortcuts do nothing.
                        if (obj != null && !hostPlayer.skillHandeler.CanSkillTouchTarget(curSkill, obj))
                        {
                            if (hostPlayer.FSM.AfterMoveInstr != null)
                            {
                                if (hostPlayer.IsAutoTracing() || hostPlayer.IsAutoMoving())
                                {
                                    if (hostPlayer.FSM.AfterMoveInstr.idTarget == target)
                                    {
                                        return;
                                    }
                                }
                            }
                            hostPlayer.skillHandeler.DoSkillTraceCast(curSkill, target);
                        }
                        else
                        {
                            curSkillShortCut.Execute(false, false);
                        }
                    }                                            
                }
            }
        }
    }

    // 如果当前任务区域有需要采集的怪物， 则进入采集状态
    private bool CheckGatherMines()
    {
        // 目前只有任务上的采集的需求
        if (_sourceType != RobotSourceType.SOURCE_TASK)
        {
            return false;
        }

        // Uses the region task inside an instance and the main task outside. Among mine-type sub
        // targets without navigation config, it keeps the one whose nearest mine has the smallest
        // DistToHost. On success it queues an INSTR_MINE instruction, fires the trace event and
        // returns true, so tracing has already begun when the caller switches to GATHER.
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (hostTask != null)
        {
            UETaskDef.ActiveTask curActiveTask = null;
            if (UEPlayerUtil.IsHostInInstance())
            {
                // 副本中的任务
                curActiveTask = hostTask.GetActiveRegionTask();
            }
            else
            {
                // 主线任务
                curActiveTask = hostTask.GetActiveMainTask();
            }

            if (curActiveTask != null && curActiveTask.IsNeedGatherMine())
            {
                // 找出离玩家最近的mine
                int minIndex = -1;
                float minDistance = float.MaxValue;
                UEObject nearestMine = null;

                // Entries are indices into taskTemp.taskTargets, not target ids. For example, [2,
                // 5] inspects the third and sixth template targets.
                System.Collections.Generic.List<uint> subTargetIndex = curActiveTask.subTargetIDList;
                for (int index = 0; index < subTargetIndex.Count; index++)
                {
                    // 这里索引需要从task模板的目标列表中来获取
                    UETaskDef.UETask.TaskTarget curTaskTarget = curActiveTask.taskTemp.taskTargets[(int)subTargetIndex[index]];

                    if (curTaskTarget != null)
                    {
                        // 目前不处理寻路到mine的情况
                        if (curTaskTarget.navConfigTID > 0)
                        {
                            continue;
                        }

                        UETaskDef.EFinishMethod method = curTaskTarget.finishMethod;
                        if (method != UETaskDef.EFinishMethod.enumTMMine)
                        {
                            continue;
                        }

                      
                        UEMatterMan matterMan = UEGlobal.GetMatterMan();
                        if (matterMan != null && curTaskTarget.targetMineParam != null)
                        {
                            UEMatterMine mine = matterMan.FindNearestMine(curTaskTarget.targetMineParam.targetMineTID);
                            // The strict < keeps the earlier sub target when two mines are equally
                            // close.
                            if (mine != null && mine.DistToHost < minDistance)
                            {
                                minIndex = index;
                                minDistance = mine.DistToHost;
                                nearestMine = mine;
                            }
                        }
                    }
                }

                // 找到了
                if (minIndex >= 0)
                {
                    UETaskDef.UETask.TaskTarget curSubTarget = curActiveTask.taskTemp.taskTargets[(int)subTargetIndex[minIndex]];
                    if (curSubTarget != null)
                    {
                        UETaskDef.EFinishMethod method = curSubTarget.finishMethod;
                        if (method != UETaskDef.EFinishMethod.enumTMMine)
                        {
                            return false;
                        }

                        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
                        if (hostPlayer == null)
                        {
                            return false;
                        }

                        if (nearestMine != null)
                        {
                            UEMatterMine mine = nearestMine as UEMatterMine;
                            if (mine != null)
                            {
                                UEHostInstr instr = new UEHostInstr(UEHostInstr.INSTR_TYPE.INSTR_MINE, UEHostInstr.WAIT_TYPE.WAIT_TIME, 0);
                                instr.SetMineParam(mine.MID);

                                hostPlayer.FSM.AfterMoveInstr = instr;
                                hostPlayer.FSM.OnEvent(EVENT_ID.EVENT_HP_TRACE);
                                return true;
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    // 获取设定的技能
    private UEShortcut GetShortCutSkill(UEShortcutSet curSkillSet, UEObject target, bool checkCanTouchObj)
    {
        // Callers ensure UEGlobal.GetConfig() is non-null before calling. Buttons whose category
        // is disabled in GameSet are skipped in both passes.
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null)
        {
            return null;
        }

        UEShortcut curShortCut = null;

        // 遍历其他快捷键，按优先级使用
        if (curShortCut == null)
        {
            // The first pass walks from burst down to AOE (4 to 1). Example with the range check
            // off: if burst is disabled and a non-default defense skill is ready, slot 3 is
            // returned.
            for (int i = SkillBtn.BTN_COUNT - 1; i > 0; i--)
            {
                if (!UEGlobal.GetConfig().GameSet.useBurstSkill)
                {
                    if (i == SkillBtn.BTN_BURST)
                    {
                        continue;
                    }
                }

                if (!UEGlobal.GetConfig().GameSet.useDefenseSkill)
                {
                    if (i == SkillBtn.BTN_DEFENSE)
                    {
                        continue;
                    }
                }

                if (!UEGlobal.GetConfig().GameSet.useBreakSkill)
                {
                    if (i == SkillBtn.BTN_CONTROL)
                    {
                        continue;
                    }
                }

                if (!UEGlobal.GetConfig().GameSet.useAOESkill)
                {
                    if (i == SkillBtn.BTN_AOE)
                    {
                        continue;
                    }
                }

                UEShortcutSkill shortCutBtn = curSkillSet.GetShortcut(i) as UEShortcutSkill;
                if (shortCutBtn != null)
                {
                    UESkill skill = shortCutBtn.GetSkill();
                    if (skill != null && skill.ReadyToCast())
                    {
                        if (checkCanTouchObj)
                        {
                            if (target != null && hostPlayer.skillHandeler.CanSkillTouchTarget(skill, target))
                            {
                                curShortCut = curSkillSet.GetShortcut(i);
                                return curShortCut;
                            }
                        }
                        else
                        {
                            // 如果不需要技能范围检查，默认技能总是可以攻击到目标
                            if (!shortCutBtn.IsCurrentSkillDefault())
                            {
                                curShortCut = curSkillSet.GetShortcut(i);
                                return curShortCut;
                            }
                        }
                    }
                }
            }
        }

        // The second pass walks from 1 up to 4. With checkCanTouchObj true it applies the same
        // test as the first pass, so it can only find something new when the range check is off.
        // In that case it also accepts default skills, and the lowest ready slot wins.
        if (curShortCut == null)
        {
            for (int i = 1; i < SkillBtn.BTN_COUNT; i++)
            {
                if (!UEGlobal.GetConfig().GameSet.useAOESkill)
                {
                    if (i == SkillBtn.BTN_AOE)
                    {
                        continue;
                    }
                }

                if (!UEGlobal.GetConfig().GameSet.useBreakSkill)
                {
                    if (i == SkillBtn.BTN_CONTROL)
                    {
                        continue;
                    }
                }

                if (!UEGlobal.GetConfig().GameSet.useDefenseSkill)
                {
                    if (i == SkillBtn.BTN_DEFENSE)
                    {
                        continue;
                    }
                }

                if (!UEGlobal.GetConfig().GameSet.useBurstSkill)
                {
                    if (i == SkillBtn.BTN_BURST)
                    {
                        continue;
                    }
                }

                UEShortcutSkill shortCutBtn = curSkillSet.GetShortcut(i) as UEShortcutSkill;
                if (shortCutBtn != null)
                {
                    UESkill skill = shortCutBtn.GetSkill();
                    if (skill != null && skill.ReadyToCast())
                    {
                        if (checkCanTouchObj)
                        {
                            if (target != null && hostPlayer.skillHandeler.CanSkillTouchTarget(skill, target))
                            {
                                curShortCut = curSkillSet.GetShortcut(i);
                                return curShortCut;
                            }
                        }
                        else
                        {
                            curShortCut = curSkillSet.GetShortcut(i);
                            return curShortCut;
                        }
                    }
                }
            }
        }

        return curShortCut;
    }

    // 检查是否需要返回到工作点
    private bool CheckDoWayBack()
    {
        // When not stuck, the method returns false unless the position is fixed, the player is
        // beyond fight range, not auto-tracing and able to auto-move. It returns true without a
        // new path if already auto-moving. A path home is issued only when no enemy NPC is within
        // fight range, the NPC manager is missing, or the robot is stuck. A failed path search
        // returns false.
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null)
        {
            return false;
        }

		if( !isStuck )
		{
			if (!_robotConfig.bFixFightPos)
			{
				return false;
			}

			float distNow = BelraVex.UEMathUtil.MagnitudeH(_workPos - hostPlayer.GetPos());
			if (distNow <= GetCurFightRange())
			{
				return false;
			}

			if (hostPlayer.IsAutoTracing())
			{
				return false;
			}

			if (!hostPlayer.CanDo(UEHostPlayer.CANDO_WORK.AUTOMOVE))
			{
				return false;
			}

			// 如果已经处于自动回去的过程， 那么直接返回真(让默认挂机状态不继续执行）
			if (hostPlayer.IsAutoMoving())
			{
				return true;
			}
		}
        // 如果当前没有怪可以攻击， 那么自动寻路回到工作点
        UENPCMan npcMan = UEGlobal.GetNPCMan();
        // Example: fixed position, range 30, player 45 away. With no enemies within 30 it paths
        // home; with an enemy in range it returns false and fighting continues.
        if (npcMan == null || !npcMan.HaveEnemyNPCAround(GetCurFightRange()) || isStuck) //回到工作点途中再遇到怪可能导致卡住情况，继续寻路判断。
        {
            if (UEGlobal.GetAutoMoveAgent() != null &&
                UEGlobal.GetAutoMoveAgent().FindPathToPos(
                UEGlobal.GetCurWorld().InstanceID,
                UEGlobal.GetHostPlayer().GetPos(),
                _workInstanceId,
                _workPos,
                false))
            {
                UEHostInstr moveInstr = new UEHostInstr(
                    UEHostInstr.INSTR_TYPE.INSTR_UNKNOWN,
                    UEHostInstr.WAIT_TYPE.WAIT_TIME,
                    0);

                moveInstr.destInstanceID = _workInstanceId;
                moveInstr.targetPos = _workPos;
                
                // Setting the instruction before firing the automove event gives the state machine
                // the destination instance and position when it handles the event.
                hostPlayer.FSM.AfterMoveInstr = moveInstr;
                hostPlayer.FSM.OnEvent(EVENT_ID.EVENT_HP_AUTOMOVE);
                return true;
            }
        }

        return false;
    }

    // 挂机中角色死亡
    private void TickDeadWork(uint deltaTime)
    {

    }

    // 是否能开启外挂
    public bool CanOpenRobot(bool showNotify)
    {
        // Checks run in order and the first failure returns false, showing a notice only when
        // showNotify is set. The final usage-limit check fails without any notice.
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null)
        {
            return false;
        }

        if (UEGlobal.GetCurWorld() != null && UEGlobal.GetCurWorld().InstanceID == 4)
        {
            // 战场上不允许使用外挂
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("CANNOT_FIGHT_HERE"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }

        if (hostPlayer.GetWeaponID(true) == 0)
        {
            // 没装备武器时，不允许使用外挂
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("CANNOT_FIGHT_NO_WEAPON"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }
        
        // 绑定状态 或 双人坐骑同乘状态，挂机界面不允许操作
        if (hostPlayer.BindMode != (int)EBindStatus.NoBind)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("ROBOT_ERROR_BIND"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }

        if (hostPlayer.isRidingMultiMountWithOther())
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("ROBOT_ERROR_MULTI_MOUNT"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }

        // 家园不允许挂机
        if (UEGlobal.GetHomelandMan() != null && UEGlobal.GetHomelandMan().IsInHomeInstance())
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("CANNOT_FIGHT_IN_HOME"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }

        // 家园地图不允许挂机
        if (UEGlobal.GetHomelandMan() != null && UEGlobal.GetHomelandMan().IsCurrentInHomeMap())
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("CANNOT_FIGHT_IN_HOME_LAND"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }

        // 使用道具限制逻辑
        UEClientSpecialConf specialConf = UEGlobal.GetClientSpecialConf();
        if (specialConf != null && UEGlobal.IsLimited(specialConf.RobotLimitID))
        {
            return false;
        }
       
        return true;
    }
}
