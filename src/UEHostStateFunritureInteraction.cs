/*
 * Runs the host through a furniture interaction. RoteToInteract turns the host toward the hang
 * point and enters ROTE_AND_PREPARE. After the 200 ms counter, Tick moves to BEGIN, which attaches
 * the host model to the furniture and plays the begin and loop actions. When the begin actions
 * finish it moves to IDLE, which can stop the background music, keeps the exit dialog open and
 * sends an end message when the joystick is pushed. In END it plays the ending actions and changes
 * to stand once they finish. Leaving the state closes the dialog, ends the interaction on the
 * player and resets every phase field.
 */
using UnityEngine;
using BelraVex;

/*********************************************************************/
// UEHostStateFunritureInteraction : 主角家园互动状态
/*********************************************************************/
public class UEHostStateFunritureInteraction : UEHostState
{
    /// <summary>
    /// NONE means no interaction is running, and Tick takes no phase action in it. ROTE_AND_PREPARE
    /// is pinned to 1, and the rest follow in order.
    /// </summary>
    public enum State
    {
        NONE = 0,
        ROTE_AND_PREPARE = 1,
        BEGIN,
        IDLE,
        END,
    };
    //当前家园交互阶段
    public State state = State.NONE;
    //与主角家园交互的家具对象
    public UEHomeFurnitureObjBase mfurnitureObj;
    //朝向调整计时
    private UECounter mCount = new UECounter();
    //朝向调整时间间隔
    private const int SET_DIR_TIME = 200;       //以毫秒为单位
    //动作播放标志
    public bool isBeginPlayOnce = false;
    /// <summary>
    /// Each once-flag makes its phase start its actions once, on its first tick (BEGIN: on the
    /// first tick both models are loaded); ResetState clears them all.
    /// </summary>
    public bool isCyclePlayOnce = false;
    public bool isEndPlayOnce = false;
    /// <summary>
    /// Ensures the end-interaction command goes to the server at most once per interaction, however
    /// many ticks the joystick stays pushed.
    /// </summary>
    public bool endMsgSendOnce = false;

    /// <summary>
    /// Calling ResetState here sets the counter period before any tick or RoteToInteract uses it.
    /// </summary>
    public UEHostStateFunritureInteraction(UEHostFSM fsm)
        : base(fsm)
    {
        idState = STATE_ID.STATE_FURNITURE_INTERACTION;
        ResetState();
    }

    /// <summary>
    /// Runs at construction and on every leave, so each interaction starts from NONE with all
    /// once-flags cleared and the counter period at SET_DIR_TIME.
    /// </summary>
    public override void ResetState()
    {
        mCount.period = SET_DIR_TIME;
        mCount.Reset(false);
        state = State.NONE;
        isBeginPlayOnce = false;
        isCyclePlayOnce = false;
        isEndPlayOnce = false;
        endMsgSendOnce = false;
        base.ResetState();
    }

    /// <summary>
    /// Receiving the interaction event while in this state takes the host out of prepare-fighting.
    /// </summary>
    public override EVENT_RET OnEvent_FrunitureInteraction()
    {
        if (mHostPlayer != null && mHostPlayer.PrepareFighting)
        {
            mHostPlayer.LeavePrepareFighting();
        }
        return EVENT_RET.PROCESSED;
    }

    /// <summary>
    /// The exit dialog is closed and the interaction ended before ResetState clears the phase, so
    /// nothing from this interaction carries into the next one.
    /// </summary>
    public override void BeforeLeaveState(STATE_ID nextState, EVENT_ID evt)
    {
        base.BeforeLeaveState(nextState, evt);
        UEGlobal.GetUIMan().CloseDialog<DlgFurnitureExit>();
        if (mHostPlayer != null)
        {
            mHostPlayer.EndFurnitureInteraction();
        }
        ResetState();
    }

	/// <summary>
	/// The furniture is stored even when the later checks fail. The phase changes only when a hang
	/// point exists for the host's hangInteractId and the host model has a CC_Ride transform.
	/// Resetting the counter starts the turn window at this call.
	/// </summary>
	public void RoteToInteract(UEHomeFurnitureObjBase furnitureobj, bool isEnter)
	{
		mfurnitureObj = furnitureobj;
		if (mHostPlayer != null && mHostPlayer.GetActiveEntity(false) != null
          && mfurnitureObj != null && furnitureobj.InteractOperate != null
           && mCount != null && mHostPlayer.furnitureInteract != null)
        {
            UEInteractFurnitureActionOperate.FURNITTURE_HANG_POINT_INTERACT furnitureHang = furnitureobj.InteractOperate.GetFurnitureHang(mHostPlayer.furnitureInteract.hangInteractId) as UEInteractFurnitureActionOperate.FURNITTURE_HANG_POINT_INTERACT; 
            if (furnitureHang != null)
            {
                Transform centerTranform = mHostPlayer.GetActiveEntity(false).GetModelTransform("CC_Ride");
                if (centerTranform != null)
                {
                    mHostPlayer.SetDestDir(furnitureHang.GetHangRoteDir(centerTranform, mHostPlayer.ObjTransform), 100);
                    state = State.ROTE_AND_PREPARE;
                    mCount.Reset(false);
                }
            }
        }
	}

    /// <summary>
    /// The result of base.Tick is not used. No phase work happens unless the furniture, its operate
    /// object, the host's interact data and the hang point all exist, and the method returns true
    /// regardless.
    /// </summary>
    public override bool Tick(uint deltime)
    {
        base.Tick(deltime);
        if (mfurnitureObj != null && mfurnitureObj.InteractOperate != null && mHostPlayer.furnitureInteract!=null)
        {
            // The hang ID is read again on every tick, so the hang point is looked up afresh each
            // time.
            int curHangID = mHostPlayer.furnitureInteract.hangInteractId;
            UEInteractFurnitureActionOperate.FURNITTURE_HANG_POINT_INTERACT furnitureHang = mfurnitureObj.InteractOperate.GetFurnitureHang(curHangID) as UEInteractFurnitureActionOperate.FURNITTURE_HANG_POINT_INTERACT; 
            if (furnitureHang != null)//找到该互动挂点
            {
                switch (state)
                {
                    case State.ROTE_AND_PREPARE:
                        {
                            if (mCount != null)
                            {
                                // Until the counter reports the SET_DIR_TIME period as elapsed,
                                // the home walk action keeps playing. After that, the move layer
                                // is stopped, the walk-stop action plays, and the phase becomes
                                // BEGIN with a fresh counter.
                                if (mCount.IncCounter(deltime))
                                {
                                    if (mHostPlayer != null)
                                    {
                                        state = State.BEGIN;
                                        mHostPlayer.StopLayerAction(UEACTIONLAYER.MOVE_LAYER);
                                        mHostPlayer.PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_HOME_WALK_STOP,false, true);
                                        mCount.Reset(false);
                                    }
                                }
                                else//播放走动动作
                                {
                                    mHostPlayer.PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_HOME_WALK);
                                }
                            }
                            break;
                        }
                    case State.BEGIN:
                        {
                            if (!isBeginPlayOnce)
                            {
                                // BEGIN waits, without setting the flag, until both the furniture
                                // and the host have loaded entities.
                                if (mfurnitureObj.GetActiveEntity(false) != null && mHostPlayer.GetActiveEntity(false) != null)
                                {
                                    isBeginPlayOnce = true;
                                    UELogMan.LogError("INTERATION begin");
                                    // curHangID indexes both bone tables, so it must be in range
                                    // for HomeFurnitureHanger and HHHomeFurniture alike.
                                    mfurnitureObj.GetActiveEntity(false).AddEntityAttacher(UEModelBoneDef.HomeFurnitureHanger[curHangID], mHostPlayer.GetActiveEntity(false), UEModelBoneDef.HHHomeFurniture[curHangID], "CC_Ride");
                                    mHostPlayer.PlayAction(furnitureHang.personal_beginning_operation, true);
                                    mfurnitureObj.PlayAction(furnitureHang.beginning_operation, true);
                                    // The begin and loop actions are played back to back for both
                                    // the host and the furniture.
                                    mHostPlayer.PlayAction(furnitureHang.personal_circular_operation, true);
                                    mfurnitureObj.PlayAction(furnitureHang.circular_operation, true);
                                    UELogMan.LogError("家具动作:" + furnitureHang.beginning_operation + " 人物动作: " + furnitureHang.personal_beginning_operation);
                                }
                            }
                            else
                            {
                                // An entity that is not loaded counts as not finished, so the
                                // phase stays BEGIN until both entities exist and neither is
                                // playing its begin action, looked up by name.
                                bool isPObjFinish = false;
                                bool isHostPlayFinish = false;
                                string personalAction = UEGlobal.GetActionNames().GetPlayerActionName(furnitureHang.personal_beginning_operation);
                                if (mHostPlayer.GetActiveEntity(false) != null && !mHostPlayer.GetActiveEntity(false).IsActionPlaying(personalAction))
                                {
                                    isHostPlayFinish = true;
                                }
                                string NPCAction = UEGlobal.GetActionNames().GetNPCActionName(furnitureHang.beginning_operation);
                                if (mfurnitureObj.GetActiveEntity(false) != null && !mfurnitureObj.GetActiveEntity(false).IsActionPlaying(NPCAction))
                                {
                                    isPObjFinish = true;
                                }
                                //等到开始动作播放完毕后走idle动作
                                if (isPObjFinish && isHostPlayFinish)
                                {
                                    state = State.IDLE;
                                }
                            }

                            break;
                        }
                    case State.IDLE:
                        {
                            // The first IDLE tick can stop the current instance's background
                            // music, and does so only when circular_sound is 1.
                            if (!isCyclePlayOnce)
                            {
                                isCyclePlayOnce = true;
                                UELogMan.LogMsg("INTERATION Cycle");
                                if (furnitureHang.circular_sound == 1)//关闭背景音乐
                                {
                                    UEWorld world = UEGlobal.GetCurWorld();
                                    if (world != null)
                                    {
                                        UEInstance instance = UEGlobal.GetInsanceConf();
                                        if (instance != null)
                                        {
                                            InstanceInfo info = instance.GetInstanceInfo(world.InstanceID);
                                            if (info != null)
                                            {
                                                BelraVexRoot.SoundMan.StopMusic(info.BackMusic);
                                            }

                                        }
                                    }
                                }

                                UELogMan.LogError("家具动作:" + furnitureHang.circular_operation + " 人物动作: " + furnitureHang.personal_circular_operation);
                            }

                            // Checked on every IDLE tick, so the exit dialog reopens if it is
                            // missing. Its event type falls back to NONE when the furniture config
                            // is absent.
                            DlgFurnitureExit dlgfurnitureExit = UEGlobal.GetUIMan().GetDialog<DlgFurnitureExit>();
                            if (dlgfurnitureExit == null)
                            {
                                dlgfurnitureExit = UEGlobal.GetUIMan().OpenDialog<DlgFurnitureExit>();
                                if (dlgfurnitureExit != null)
                                {
                                    FURNITURE_CONFIG.InteractEvent type = FURNITURE_CONFIG.InteractEvent.NONE;
                                    if (mfurnitureObj != null && mfurnitureObj.mFurnitureConfig != null)
                                    {
                                        type = (FURNITURE_CONFIG.InteractEvent)mfurnitureObj.mFurnitureConfig.furniture_interact_event;
                                    }
                                    dlgfurnitureExit.SetEventType(type);
                                }

                            }
                            // 推动摇杆时通知服务器结束交互（只发送一次）
                            if (!endMsgSendOnce && mHostFSM.PushInfo.JoystickPush)//存在push数据
                            {
                                //向服务器发送停止操作
                                UEC2SCmd.HomeInteractionEnd();
                                endMsgSendOnce = true;
                            }
                            break;
                        }
                    case State.END:
                        {
                            if (!isEndPlayOnce)
                            {
                                // On the first END tick the default music is restored. The ending
                                // actions play only if both entities are loaded, and the host's
                                // standby layer is force-stopped.
                                isEndPlayOnce = true;
                                UELogMan.LogError("INTERATION END");
                                //结束交互时恢复默认背景音乐
                                SyraTix game = UEGlobal.GetGame();
                                if (game != null && game.MusicMan != null)
                                {
                                    game.MusicMan.PlayDefaultMusic();
                                }
                                if (mfurnitureObj.GetActiveEntity(false) != null && mHostPlayer.GetActiveEntity(false) != null)
                                {
                                    mHostPlayer.PlayAction(furnitureHang.personal_ending_operation);
                                    mfurnitureObj.PlayAction(furnitureHang.ending_operation);
                                    //动作切换成站立动作
                                    mHostPlayer.GetActiveEntity(false).StopChannelActionForce(UEACTIONLAYER.STANDBY_LAYER);
                                    UELogMan.LogError("家具动作:" + furnitureHang.ending_operation + " 人物动作: " + furnitureHang.personal_ending_operation);

                                }
                            }
                            else
                            {
                                // Same finish test as BEGIN, but on the ending actions. When both
                                // have finished, the state changes to stand.
                                bool isPObjFinish = false;
                                bool isHostPlayFinish = false;
                                string personalAction = UEGlobal.GetActionNames().GetPlayerActionName(furnitureHang.personal_ending_operation);
                                if (mHostPlayer.GetActiveEntity(false) != null && !mHostPlayer.GetActiveEntity(false).IsActionPlaying(personalAction))
                                {
                                    isHostPlayFinish = true;
                                }
                                string NPCAction = UEGlobal.GetActionNames().GetNPCActionName(furnitureHang.ending_operation);
                                if (mfurnitureObj.GetActiveEntity(false) != null && !mfurnitureObj.GetActiveEntity(false).IsActionPlaying(NPCAction))
                                {
                                    isPObjFinish = true;
                                }
                                //等到结束动作播放完毕后退出交互
                                if (isPObjFinish && isHostPlayFinish)
                                {
                                    ChangeToStand(EVENT_ID.EVENT_STAND);
                                }
                            }
                            break;
                        }
                    default: break;
                }
            }
        }

        return true;
    }
}
