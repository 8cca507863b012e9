/*
 * Holds one queued action for the host character, such as looting, picking, mining, talking,
 * casting a skill, running a task, changing line, moving to a home spot or killing a task's
 * monster. It carries a wait countdown and the target data that action needs. A caller ticks it
 * until IsReady, uses CanTouchTarget to test whether the host is close enough, and then calls
 * Excute. For a task, Excute can search the active task's sub-targets for the nearest NPC, monster
 * or mine. It then builds a new talk, kill-monster or mine instruction, stores it in the host
 * FSM's AfterMoveInstr and raises EVENT_HP_TRACE. Most target and player lookups go through
 * UEGlobal rather than through state held here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BelraVex;

public class UEHostInstr
{
    /// <summary>
    /// Horizontal distance, in world position units, within which the unknown, change-line and
    /// home-trace types count as arrived in CanTouchTarget.
    /// </summary>
    public const float END_NAV_RADIUS = 0.2f;

    /// <summary>
    /// The type picks the branch taken in both CanTouchTarget and Excute. The default value 0 is
    /// INSTR_UNKNOWN, which CanTouchTarget handles like a plain position target.
    /// </summary>
    public enum INSTR_TYPE
    {
        INSTR_UNKNOWN = 0,
        INSTR_LOOT,       // 拾取
        INSTR_PICK,       // 采摘 
        INSTR_MINE,       // 采矿
        INSTR_TALK,       // 谈话
        INSTR_CASTSKILL,  // 施法
        INSTR_TASK,       // 使用任务
        INSTR_CHANGE_LINE,// 换线
        INSTR_HOME_TRACE, // 家园中自动寻路到特定位置
        INSTR_TASK_KILL_MONSTER, // 任务打怪
    }

    /// <summary>
    /// Picks what Tick subtracts from waitCnt: the elapsed time under WAIT_TIME, or one per call
    /// under WAIT_TICK.
    /// </summary>
    public enum WAIT_TYPE
    {
        WAIT_TIME = 0,  // 等待时间
        WAIT_TICK,      // 等待执行次数
    }

    /// <summary>
    /// With the default arguments (WAIT_TIME, count 0), a new instruction is ready at once, because
    /// IsReady tests waitCnt &lt;= 0.
    /// </summary>
    public UEHostInstr(INSTR_TYPE type, WAIT_TYPE wait = WAIT_TYPE.WAIT_TIME, int cnt = 0)
    {
        instrType = type;
        waitType = wait;
        waitCnt = cnt;
    }

    public INSTR_TYPE instrType { get; set; }

    public WAIT_TYPE waitType { get; set; }

    /// <summary>
    /// Remaining wait, in the units of Tick's deltime under WAIT_TIME or in calls under WAIT_TICK.
    /// It is allowed to go below zero.
    /// </summary>
    public int waitCnt { get; set; }

    /// <summary>
    /// CanTouchTarget resolves this through UEGlobal.GetObject for the object-based types, and
    /// Excute casts it to int as a furniture ID for INSTR_HOME_TRACE.
    /// </summary>
    public long idTarget { get; set; }     // 跟踪目标的ID，如拾取、采矿、对话、施法、走向地图上某个点等

    public uint tidTarget { get; set; }    // 根据tid跟踪目标，如使用某个任务

    public int destInstanceID { get; set; }// 目标位置

    public UESkill skillToCast { get; set; }// 使用的技能

    /// <summary>
    /// CanTouchTarget measures the horizontal distance from the host to this point for the unknown,
    /// change-line and home-trace types.
    /// </summary>
    public Vector3 targetPos { get; set; }  // 使用任务、换线、家园寻路中用到

    public uint taskTID { get; set; }   // 任务打怪中用到的任务TID

    public int lineID { get; set; }     // 换线时用到

    public bool isClickMap { get; set;} // 是否点击地图的一个点来寻路

    // 每个Tick都会被调用
    public void Tick(uint deltime)
    {
        // Example under WAIT_TIME: a count of 500 with deltime 200 goes 300, 100, -100, so the
        // instruction is ready after the third tick. Under WAIT_TICK, a count of 3 is ready after
        // three calls, whatever deltime is.
        if (waitType == WAIT_TYPE.WAIT_TIME)
            waitCnt -= (int)deltime;
        else
            waitCnt--;   
    }

    // 是否可以执行
    public bool IsReady()
    {
        // Uses <= 0 so that a tick overshooting zero still counts as ready.
        return waitCnt <= 0;
    }

    /// <summary>
    /// The loot, pick, mine and talk setters all write the same idTarget field, so only instrType
    /// tells their meaning apart.
    /// </summary>
    public void SetLootParam(long mid) { idTarget = mid; }

    public void SetPickParam(long mid) { idTarget = mid; }

    public void SetMineParam(long mid) { idTarget = mid; }

    public void SetTalkParam(long nid) { idTarget = nid; }

    /// <summary>
    /// Both INSTR_TASK and INSTR_TASK_KILL_MONSTER read taskTID.
    /// </summary>
    public void SetTaskParam(uint taskTID) { this.taskTID = taskTID; }

    /// <summary>
    /// Excute calls GetSkillID on skillToCast for the cast-skill and kill-monster types, so those
    /// instructions need this setter, or a non-null skill, before they run.
    /// </summary>
    public void SetSkillCastParam(UESkill skill, long target) { skillToCast = skill; idTarget = target; }

    public void SetLineParam(int line) { lineID = line; }

    // 是否可以触发指定的目标
    public bool CanTouchTarget(bool tracing = false)
    {
        // With no host player every type reports false.
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
            return false;

        bool bcan = false;

        switch (instrType)
        {
            // These types need a live object for idTarget. If the object is gone, the method
            // returns false at once.
            case INSTR_TYPE.INSTR_LOOT:
            case INSTR_TYPE.INSTR_PICK:
            case INSTR_TYPE.INSTR_MINE:
            case INSTR_TYPE.INSTR_TALK:
            case INSTR_TYPE.INSTR_CASTSKILL:
            case INSTR_TYPE.INSTR_TASK_KILL_MONSTER:
            {
                UEObject obj = UEGlobal.GetObject(idTarget);
                if (obj == null)
                    return false;

                if (instrType == INSTR_TYPE.INSTR_CASTSKILL || instrType == INSTR_TYPE.INSTR_TASK_KILL_MONSTER)  // 技能需要考虑蓄力时间
                    bcan = host.skillHandeler.CanSkillTouchTarget(skillToCast, obj, tracing);
                else if(instrType == INSTR_TYPE.INSTR_MINE)
                {
                    // A mine answers through its own CanTouch rather than by distance. A mine
                    // without config, or an object that is not a mine, gives false.
                    UEMatterMine mine = obj as UEMatterMine;
                    if (mine == null || mine.MineConf == null)
                        return false;

                    if (mine.CanTouch())
                    {
                        // Side effect of a successful query: the host's gather start counter
                        // restarts every time this returns true for a mine.
                        host.GatherParam.cntStart.Reset(true);
                        return true;
                    }
                }
                else
                {
                    float curdist = UEMathUtil.Magnitude(host.GetPos() - obj.GetServerPos());//客户端上的坐标可能快于服务端，所以这里用服务端上的位置去判断
                    // Touch radii add up. For example, a host radius of 0.5 and an object radius
                    // of 1.0 allow a server-side distance up to 1.5.
                    bcan = curdist <= (host.TouchRadius + obj.TouchRadius);
                }
            }
            break;

            // For a task, the destination comes from the first source that applies, in this order:
            // the task's skip-pathfind flag, the task's own valid map, and then the first
            // sub-target's skip-pathfind or valid-map settings.
            case INSTR_TYPE.INSTR_TASK:
            {
                UEHostTask uet = UEGlobal.GetHostTaskMan();
                UETaskMan tm = UEGlobal.GetTaskMan();
                if (uet != null && tm != null)
                {
                    UETaskDef.ActiveTask at = uet.GetActiveTaskByID(taskTID);
                    UEWorld world = UEGlobal.GetCurWorld();//获取当前世界对象
                    if (at == null || at.taskTemp == null || world == null)
                        return false;

                    int Dest_MapID = -1;
                    Vector3 Dest_Pos = UEGlobal.INVALID_POS;
                    float Dest_MaxDist = 0.0f;

                    // With skip-pathfind the destination is the host's current position on the
                    // current map. The distance is then zero, so the check passes whenever
                    // navRadius is not negative.
                    if (at.taskTemp.navParam.isSkipPathFind)
                    {
                        Dest_MapID = UEGlobal.GetCurWorld().InstanceID;
                        Dest_Pos = UEGlobal.GetHostPlayer().GetPos();
                        Dest_MaxDist = at.taskTemp.navRadius;
                    }
                    else if (at.taskTemp.navParam.isValidMap)
                    {
                        Dest_MapID = at.taskTemp.navParam.mapID;
                        Dest_Pos = at.taskTemp.navParam.pos.pos;
                        Dest_MaxDist = at.taskTemp.navRadius;
                    }
                    else if (at.subTargetIDList.Count <= 0)
                    {
                        // A task with no navigation data of its own and no sub-targets can never
                        // be touched. The break leaves the switch with bcan false.
                        bcan = false;
                        break;
                    }
                    else
                    {
                        //此处只取任务的第一个子目标

                        uint Trace_SubTargetID = at.subTargetIDList[0];
                        // If the template is missing or has neither flag set, the defaults stay in
                        // place (map -1, INVALID_POS, radius 0), and the map check below decides
                        // the result.
                        UETaskDef.UETask.TaskTarget target = tm.GetTaskTargetTemp(taskTID, (int)Trace_SubTargetID);
                        if (target != null && target.navPos.isSkipPathFind)
                        {
                            Dest_MapID = UEGlobal.GetCurWorld().InstanceID;
                            Dest_Pos = UEGlobal.GetHostPlayer().GetPos();
                            Dest_MaxDist = target.navRadius;
                        }
                        else if (target != null && target.navPos.isValidMap)
                        {
                            Dest_MapID = target.navPos.mapID;
                            Dest_Pos = target.navPos.pos.pos;
                            Dest_MaxDist = target.navRadius;
                        }
                    }

                    // A destination on another map instance always fails, whatever the distance.
                    if (Dest_MapID == world.InstanceID)
                    {
                        float curdist = UEMathUtil.MagnitudeH(host.GetPos() - Dest_Pos); // 忽略Y轴
                        bcan = curdist <= Dest_MaxDist;
                    }
                    else
                    {
                        bcan = false;
                    }
                }
            }
            break;

            // Position-only types compare the host's horizontal distance to targetPos with
            // END_NAV_RADIUS. For example, 0.15 away gives true and 0.3 away gives false.
            case INSTR_TYPE.INSTR_UNKNOWN:
            case INSTR_TYPE.INSTR_CHANGE_LINE:
            case INSTR_TYPE.INSTR_HOME_TRACE:
            {
                if (host != null)
                {
                    float curdist = UEMathUtil.MagnitudeH(host.GetPos() - targetPos);
                    bcan = curdist <= END_NAV_RADIUS;
                }
            }
            break;
        }

        return bcan;
    }

    // 返回是否执行成功,执行成功走任务，执行失败走后续指令
    public bool Excute()
    {
        // Only the INSTR_TASK branch can return true, through ExecuteTask. Loot has no case here,
        // and pick, mine and talk do nothing, so all four return false without acting.
        bool bRet = false;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
            return bRet;

        switch (instrType)
        {
            case INSTR_TYPE.INSTR_PICK:
                break;

            case INSTR_TYPE.INSTR_MINE:
                break;

            case INSTR_TYPE.INSTR_TALK:
                break;

            case INSTR_TYPE.INSTR_CASTSKILL:
                {
                    // When mounted and host user data exists, the branch requests a dismount and
                    // stores the skill ID on the host instead of casting now. In every other case
                    // it casts at once.
                    if (host.MountID > 0)
                    {
                        UEHostUser data = UEGlobal.GetHostUser();
                        if (data != null)
                        {
                            data.HostMount.RequestMount(0, (int)host.MountID);
                            host.skillToCast = skillToCast.GetSkillID();
                            UELogMan.LogError("Mount Off-------Cast Skill");
                        }
                        else
                        {
                            host.skillHandeler.CastSkill(skillToCast.GetSkillID(), false, 0, true);
                        }                       
                    }
                    else
                    {
                        host.skillHandeler.CastSkill(skillToCast.GetSkillID(), false, 0, true);
                    }
                }
                break;

            case INSTR_TYPE.INSTR_TASK:
                {
                    // With no robot, or a robot that is not running, the task runs directly and
                    // its result is returned. A running robot is instead told to run with the task
                    // source, and the method returns false.
                    UERobot robot = UEGlobal.GetRobot();
                    if (robot == null || !robot.IsRunning())
                        bRet = ExecuteTask();
                    else
                        robot.SetRun(true, UERobot.RobotSourceType.SOURCE_TASK);
                }
                break;

            case INSTR_TYPE.INSTR_CHANGE_LINE:
                {
                    if (UEGlobal.GetHostPlayer() != null)
                        UEGlobal.GetHostPlayer().ChangeLine(lineID);
                }
                break;

            case INSTR_TYPE.INSTR_HOME_TRACE:
                {
                    // idTarget is cast to int as the furniture ID. Interaction is requested only
                    // when the furniture's operate object is a UEInteractFurnitureActionOperate.
                    UEHomeFurnitureObjBase ueFurnitureObj = UEGlobal.GetFurnitureMan().GetFurnitureObj((int)idTarget);
                    if (ueFurnitureObj != null)
                    {
                        UEInteractFurnitureActionOperate operate = ueFurnitureObj.InteractOperate as UEInteractFurnitureActionOperate;
                        if (operate != null)
                        {
                            operate.RequestInteration();
                        }

                    }
                }
                break;
            case INSTR_TYPE.INSTR_TASK_KILL_MONSTER:
                {
                    // If the robot exists and CanOpenRobot(true) allows it, the robot is started
                    // for taskTID unless it is already running. Otherwise the branch falls back to
                    // the same dismount-or-cast steps as INSTR_CASTSKILL, using skillToCast.
                    UERobot robot = UEGlobal.GetRobot();

                    if (robot != null && robot.CanOpenRobot(true))
                    {
                        if (!robot.IsRunning())
                            robot.RunForTask(taskTID, true);
                    }
                    else
                    {
                        if (host.MountID > 0)
                        {
                            UEHostUser data = UEGlobal.GetHostUser();
                            if (data != null)
                            {
                                data.HostMount.RequestMount(0, (int)host.MountID);
                                host.skillToCast = skillToCast.GetSkillID();
                                UELogMan.LogError("Mount Off-------Cast Skill");
                            }
                            else
                            {
                                host.skillHandeler.CastSkill(skillToCast.GetSkillID(), false, 0, true);
                            }                        
                        }
                        else
                        {
                            host.skillHandeler.CastSkill(skillToCast.GetSkillID(), false, 0, true);
                        }
                    }
                }
                 break;
        }

        return bRet;
    }

    // 自动执行任务：找到最近的任务目标，寻路过去后执行
    private bool ExecuteTask()
    {
        // Returns false only when the host or the task manager is missing. Otherwise it returns
        // true, even when the task is not found or no target is found.
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
            return false;

        UETaskMan tm = UEGlobal.GetTaskMan();
        if (tm == null)
            return false;

        UEHostTask uet = UEGlobal.GetHostTaskMan();
        if (uet!=null)
        {
            UETaskDef.ActiveTask activeTask = uet.GetActiveTaskByID(taskTID);
            if (activeTask != null)
            {
                // 找到最近的目标体
                int searchIdx = -1;             // 搜索此索引对应的目标
                // Starting at float.MaxValue lets the first object found win. The strict < keeps
                // the earlier sub-target when distances tie.
                float searchDist = float.MaxValue;
                UEObject searchObj = null;      // 找到的目标体
                // Every sub-target is scanned, and the search keeps the single nearest object by
                // DistToHost across NPCs, monsters and mines alike.
                for (int i = 0; i < activeTask.subTargetIDList.Count; ++i)
                {
                    UETaskDef.UETask.TaskTarget target = tm.GetTaskTargetTemp(taskTID, (int)activeTask.subTargetIDList[i]);
                    if (target == null)
                        continue;

                    // A sub-target with a navigation config ID is searched by that ID, and only
                    // when the config is an NPC config. It still needs targetMonParam to be
                    // non-null.
                    if (target.navConfigTID > 0)   // 用配置表数据自动寻路
                    {
                        DATA_TYPE dataType;
                        DATA_BASE config = UEGlobal.GetDataMan().GetData(target.navConfigTID, ID_SPACE.ID_SPACE_CONFIG, out dataType);
                        if (config == null)
                            continue;

                        if (dataType == DATA_TYPE.DT_NPC_CONFIG)
                        {
                            UENPCMan nm = UEGlobal.GetNPCMan();
                            if (nm != null && target.targetMonParam != null)
                            {
                                List<uint> targetMonTidList = new List<uint>();
                                // The search list holds the single navConfigTID, so the nearest
                                // NPC of that template is taken.
                                targetMonTidList.Add(target.navConfigTID);
                                UENPCServer obj = nm.FindNearestNPC(targetMonTidList, false, false, true, false) as UENPCServer;
                                if (obj != null && obj.DistToHost < searchDist)
                                {
                                    searchIdx = i;
                                    searchObj = obj;
                                    searchDist = obj.DistToHost;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without a navigation config, the finish method chooses the search.
                        // Monster targets search their monster template list, mine targets search
                        // one mine template, and any other method adds nothing.
                        switch (target.finishMethod)
                        {
                            case UETaskDef.EFinishMethod.enumTMMonster:
                                {
                                    UENPCMan nm = UEGlobal.GetNPCMan();
                                    if (nm != null && target.targetMonParam != null)
                                    {
                                        List<uint> targetMonTidList = new List<uint>(target.targetMonParam.targetMonTIDs);
                                        UENPCMonster obj = nm.FindNearestNPC(targetMonTidList, true, true, false, true) as UENPCMonster;
                                        if (obj != null && obj.DistToHost < searchDist)
                                        {
                                            searchIdx = i;
                                            searchObj = obj;
                                            searchDist = obj.DistToHost;
                                        }
                                    }
                                }
                                break;

                            case UETaskDef.EFinishMethod.enumTMMine:
                                {
                                    UEMatterMan mm = UEGlobal.GetMatterMan();
                                    if (mm != null && target.targetMineParam != null)
                                    {
                                        UEMatterMine obj = mm.FindNearestMine(target.targetMineParam.targetMineTID, true);
                                        if (obj != null && obj.DistToHost < searchDist)
                                        {
                                            searchIdx = i;
                                            searchObj = obj;
                                            searchDist = obj.DistToHost;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }

                // The winning sub-target's template is fetched again, and the same branching rule
                // sends it to one executor: NPC config to talk, monster to kill, mine to mine. A
                // config that has vanished since the search makes the method return false.
                if (searchIdx >= 0 && searchObj != null)
                {
                    UETaskDef.UETask.TaskTarget target = tm.GetTaskTargetTemp(taskTID, (int)activeTask.subTargetIDList[searchIdx]);
                    if (target != null)
                    {
                        if(target.navConfigTID > 0)   // 用配置表数据自动寻路
                        {
                            DATA_TYPE dataType;
                            DATA_BASE config = UEGlobal.GetDataMan().GetData(target.navConfigTID, ID_SPACE.ID_SPACE_CONFIG, out dataType);
                            if (config == null)
                                return false;

                            if (dataType == DATA_TYPE.DT_NPC_CONFIG)
                            {
                                ExecuteTaskNPC(searchObj);
                            }
                        }
                        else
                        {
                            switch (target.finishMethod)
                            {
                                case UETaskDef.EFinishMethod.enumTMMonster:
                                    ExecuteTaskSkillMonster(searchObj);
                                    break;

                                case UETaskDef.EFinishMethod.enumTMMine:
                                    ExecuteTaskMine(searchObj);
                                    break;
                            }

                        }
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Builds a talk instruction for the NPC's NID and hands it to the FSM as AfterMoveInstr before
    /// raising the trace event. A target that is not a UENPCServer is ignored.
    /// </summary>
    private void ExecuteTaskNPC(UEObject target)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
            return;

        if(target != null)
        {
            UENPCServer server = target as UENPCServer;
            if(server != null)
            {
                UEHostInstr inst = new UEHostInstr(UEHostInstr.INSTR_TYPE.INSTR_TALK);
                inst.SetTalkParam(server.NID);
                host.FSM.AfterMoveInstr = inst;
                host.FSM.OnEvent(EVENT_ID.EVENT_HP_TRACE);
            }
        }
    }

    /// <summary>
    /// Builds a kill-monster instruction for the found monster. taskTID is copied onto it so that
    /// its own Excute can start the robot for this same task.
    /// </summary>
    private void ExecuteTaskSkillMonster(UEObject target)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
            return;

        if (target != null)
        {
            UENPCMonster server = target as UENPCMonster;
            if (server != null)
            {
                // The monster is selected only when it is not already the host's selected target.
                if (server.NID != host.GetSelTarget())    // 自动锁定目标
                    host.UCSelectTarget(server.NID);

                UESkill skill = UEGlobal.GetActiveSkillID(); // 普通攻击
                UEHostInstr inst = new UEHostInstr(UEHostInstr.INSTR_TYPE.INSTR_TASK_KILL_MONSTER);
                inst.SetSkillCastParam(skill, server.NID);
                inst.taskTID = taskTID;//添加任务id
                host.FSM.AfterMoveInstr = inst;
                host.FSM.OnEvent(EVENT_ID.EVENT_HP_TRACE);
            }
        }
    }

    /// <summary>
    /// Builds a mine instruction from the mine's MID, then sets it as AfterMoveInstr and raises the
    /// trace event. A target that is not a UEMatterMine is ignored.
    /// </summary>
    private void ExecuteTaskMine(UEObject target)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
            return;

        if (target != null)
        {
            UEMatterMine server = target as UEMatterMine;
            if (server != null)
            {
                UEHostInstr inst = new UEHostInstr(UEHostInstr.INSTR_TYPE.INSTR_MINE);
                inst.SetMineParam(server.MID);
                host.FSM.AfterMoveInstr = inst;
                host.FSM.OnEvent(EVENT_ID.EVENT_HP_TRACE);
            }
        }
    }
}
