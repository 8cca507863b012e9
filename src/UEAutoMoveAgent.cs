/*
 * Plans and steps through automatic movement for the host player, possibly across map instances.
 * GenerateMoveGoalNodeList turns a request into an ordered queue in _moveGoalNodeList: the head is
 * the current target and the last entry is the final destination. FindPathToCurGoalNode then fills
 * _curInstancePath with points in the current map leading to that head. Callers walk the path by
 * index with GetNextPosInCurrentMap and the IsMoveIndex checks, and drop the head with
 * RemoveGoalNode once it is reached. After a map load they call FinishedOnLoadWorld, which trims
 * nodes left from the previous instance and restarts navigation. An optional debug line mirrors
 * each computed path.
 */
using System.Collections.Generic;
using BelraVex;
using UnityEngine;

public class UEAutoMoveAgent
{
    /// <summary>
    /// Set to true only by GenerateMoveGoalNodeList when the start and destination instances
    /// differ. It is cleared by Reset, by FinishedOnLoadWorld and at the start of every new
    /// generation.
    /// </summary>
    public bool isCrossInstance
    {
        get;
        private set;
    }

    /// <summary>
    /// Drops the whole plan and the debug line points but keeps the debug renderer object, so a
    /// later toggle reuses it.
    /// </summary>
    public void Reset()
    {
        isCrossInstance = false;
        _moveGoalNodeList.Clear();
        _curInstancePath.Clear();
        if (_MoveObj != null)
        {
            _MoveObj.PosList.Clear();
        }
    }
    #region 测试使用
    /// <summary>
    /// Rebuilds the debug line from scratch on each call: the points are cleared and then written
    /// by index, so a shorter path leaves no stale tail. The renderer is created lazily, only the
    /// first time drawing is enabled.
    /// </summary>
    void SetPoint(List<Vector3> list)
    {
        if (!showDebugPath)
        {
            return;
        }
        if (_MoveObj == null)
        {
            _MoveObj = new UEDebugRender();
            _MoveObj.CreateLineRender();
        }
        _MoveObj.PosList.Clear();
        for (var i = 0; i < list.Count; i++)
        {
            _MoveObj.SetPoint(i, list[i]);
        }
    }

    private UEDebugRender _MoveObj;
    private bool showDebugPath = false;
    /// <summary>
    /// Flips the debug flag; turning it off only empties the line's points. The path appears again
    /// on the next FindPathToCurGoalNode after it is turned back on.
    /// </summary>
    public void ShowDebugPath()
    {
        showDebugPath = !showDebugPath;
        if (!showDebugPath && _MoveObj != null)
        {
            _MoveObj.PosList.Clear();
        }
    }
    #endregion

    /// <summary>
    /// Drives the debug renderer each frame; this does nothing until SetPoint has created it.
    /// </summary>
    public void Tick()
    {
        if (_MoveObj != null)
        {
            _MoveObj.Update();
        }
    }


    #region 寻路
    /// <summary>
    /// Failures while building the node list are reported inside GenerateMoveGoalNodeList; only the
    /// failure to path to the first node is reported here.
    /// </summary>
    public bool FindPathToPos(int fromInstanceID, Vector3 fromPos, int destInstanceID, Vector3 destPos, bool showNotify = false)
    {
        if (!GenerateMoveGoalNodeList(fromInstanceID, fromPos, destInstanceID, destPos, showNotify))
        {
            return false;
        }

        if (!FindPathToCurGoalNode())
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("JUMP_MAP_CANNOT_FIND_PATH"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// When no path is cached, a new one is computed to the head node, index is reset to 0 and the
    /// first point is returned. Otherwise the point at the caller's index is returned, or false
    /// once index passes the end. The index is expected to be non-negative.
    /// </summary>
    public bool GetNextPosInCurrentMap(ref int index, ref Vector3 nextPos)
    {
        if (_curInstancePath.Count < 1)
        {
            if (FindPathToCurGoalNode())
            {
                index = 0;
                nextPos = _curInstancePath[index];
            }
            else
            {
                return false;
            }

        }
        else
        {
            if (index >= _curInstancePath.Count)
            {
                return false;
            }
            nextPos = _curInstancePath[index];
        }
        return true;
    }

    /// <summary>
    /// Returns the live list, not a copy. FindPathToCurGoalNode assigns a new list to the field, so
    /// a reference kept from an earlier call may no longer be the current route.
    /// </summary>
    public List<Vector3> GetCurrentMapRoute()
    {
        return _curInstancePath;
    }

    public void ClearCurrentInstancePath()
    {
        _curInstancePath.Clear();
    }

    /// <summary>
    /// An empty path counts as already at the last point.
    /// </summary>
    public bool IsMoveIndexIsLastInCurMap(int index)
    {
        if (_curInstancePath.Count < 1)
        {
            return true;
        }
        if (index == _curInstancePath.Count - 1)
        {
            return true;
        }
        return false;
    }

    public int GetGoalNodeNum()
    {
        return _moveGoalNodeList.Count;
    }

    /// <summary>
    /// Called once the head goal is reached, so the next node becomes current; does nothing on an
    /// empty queue.
    /// </summary>
    public void RemoveGoalNode()
    {
        if (_moveGoalNodeList.Count >= 1)
        {
            _moveGoalNodeList.RemoveAt(0);
        }
    }

    /// <summary>
    /// True only when the head is also the final node and index is on that path's last point. For
    /// example, with one node left and a 5-point path, index 4 returns true and index 3 returns
    /// false.
    /// </summary>
    public bool IsMoveIndexIsLastOfTheMove(int index)
    {
        if (_moveGoalNodeList.Count == 1)
        {
            if (_curInstancePath.Count < 1)
            {
                return true;
            }
            if (index == _curInstancePath.Count - 1)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Only the cross-instance transfer node receives a radius; same-map and destination nodes keep
    /// the default 0.
    /// </summary>
    public bool GetCurTransRadius(ref float radius)
    {
        if (_moveGoalNodeList.Count < 1)
        {
            return false;
        }
        radius = _moveGoalNodeList[0].radius;
        return true;
    }

    /// <summary>
    /// Runs after a world load. The plan is abandoned if the host is not auto-moving or nothing is
    /// queued.
    /// </summary>
    public void FinishedOnLoadWorld()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null || !hostPlayer.IsAutoMoving())
        {
            Reset();
            return;
        }

        UEWorld curWorld = UEGlobal.GetCurWorld();
        if (_moveGoalNodeList.Count < 1 || curWorld == null)
        {
            Reset();
            return;
        }

        // Leading nodes whose instance differs from the loaded world are collected, stopping at
        // the first match. For example, [transfer in instance 1, destination in 2] loaded into 2
        // leaves [destination]. If no node matches, every node is removed and no navigation
        // starts.
        List<AutoMoveGoalNode> removeNodeList = new List<AutoMoveGoalNode>();
        for (var i = 0; i < _moveGoalNodeList.Count; i++)
        {
            if (_moveGoalNodeList[i].instanceID != curWorld.InstanceID)
            {
                //删除该元素
                removeNodeList.Add(_moveGoalNodeList[i]);
            }
            else
            {
                break;
            }
        }

        for (var i = 0; i < removeNodeList.Count; i++)
        {
            // Removal is by reference. AutoMoveGoalNode is a class, so exactly the collected
            // instances are removed.
            _moveGoalNodeList.Remove(removeNodeList[i]);
        }

        // The cached path belonged to the previous map, so it must be dropped before new pathing.
        _curInstancePath.Clear();
        isCrossInstance = false;

        if (_moveGoalNodeList.Count > 0)
        {
            hostPlayer.FSM.AutoMove.ResetCnt();    //刷新卡死间隔时间

            // Navigation restarts toward the final node (the last entry), not the head, using the
            // state machine's after-move instruction.
            AutoMoveGoalNode node = _moveGoalNodeList[_moveGoalNodeList.Count - 1];
            hostPlayer.NavToPos(node.goalPos, node.instanceID, hostPlayer.FSM.AfterMoveInstr);
        }
    }

    /// <summary>
    /// Needs at least two nodes. When the first two are in different instances, it outputs the
    /// second node's instance and the ID of that instance's transfer point nearest the second
    /// node's position. When they share an instance it returns true and leaves both ref values
    /// untouched.
    /// </summary>
    public bool GetTransDestInfo(ref int instanceID, ref int transPointID)
    {
        UEWorld curWorld = UEGlobal.GetCurWorld();
        if (_moveGoalNodeList.Count < 2 || curWorld == null)
        {
            return false;
        }
        if (_moveGoalNodeList[0].instanceID != _moveGoalNodeList[1].instanceID)
        {
            instanceID = _moveGoalNodeList[1].instanceID;
            UEInstance insConf = UEGlobal.GetInsanceConf();
            InstanceInfo instance = insConf.GetInstanceInfo(instanceID);

            if (instance == null)
            {
                return false;
            }
            InstanceInfo.TransPoint transPos = instance.FindNearestTransPos(_moveGoalNodeList[1].goalPos);
            if (transPos == null)
            {
                return false;
            }
            transPointID = transPos.id;
        }
        return true;
    }

    /// <summary>
    /// Paths only to the head node. The debug copy prepends the host's current position so the line
    /// starts at the player.
    /// </summary>
    public bool FindPathToCurGoalNode()
    {
        UEWorld curWorld = UEGlobal.GetCurWorld();
        if (_moveGoalNodeList.Count < 1 || curWorld == null)
        {
            return false;
        }
        _curInstancePath = curWorld.GetPathListBetweenTwoPosForHost(_moveGoalNodeList[0].goalPos);
        if (_curInstancePath.Count < 1)
        {
            return false;
        }

        List<Vector3> tempList = new List<Vector3>(_curInstancePath);
        tempList.Insert(0, UEGlobal.GetHostPlayer().GetPos());
        SetPoint(tempList);
        return true;
    }

    #region 生成寻路节点

    /// <summary>
    /// All state is cleared first, so a false return leaves an empty queue. The final destination
    /// node is always appended last whenever the method returns true.
    /// </summary>
    private bool GenerateMoveGoalNodeList(int fromInstanceID, Vector3 fromPos, int destInstanceID, Vector3 destPos, bool showNotify = false)
    {
        _moveGoalNodeList.Clear();
        _curInstancePath.Clear();
        isCrossInstance = false;
        if (fromInstanceID != destInstanceID)
        {
            // Each lookup below must succeed, and the host's level must be at least the
            // destination's needLv, or the request fails. The destination transfer point is only
            // checked for existence and is not queued.
            isCrossInstance = true;

            UEInstance insConf = UEGlobal.GetInsanceConf();
            InstanceInfo curInstance = insConf.GetInstanceInfo(fromInstanceID);
            if (curInstance == null)
            {
                if (showNotify)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("JUMP_MAP_NO_CUR_MAP"), DlgTipMan.MessageType.ERROR);
                }
                return false;
            }
            InstanceInfo.TransPoint curTransPos = curInstance.FindNearestTransPos(fromPos);
            if (curTransPos == null)
            {
                if (showNotify)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("JUMP_MAP_NO_CUR_MAP_TRANS_POINT"), DlgTipMan.MessageType.ERROR);
                }
                return false;
            }

            InstanceInfo destInstance = insConf.GetInstanceInfo(destInstanceID);
            if (destInstance == null)
            {
                if (showNotify)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("JUMP_MAP_NO_TARGET_MAP"), DlgTipMan.MessageType.ERROR);
                }
                return false;
            }
            if (UEGlobal.GetHostPlayer() == null || UEGlobal.GetHostPlayer().Level < destInstance.needLv)
            {
                if (showNotify)
                {
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("JUMP_MAP_LV_LESS"), destInstance.needLv.ToString()), DlgTipMan.MessageType.ERROR);
                }
                return false;
            }

            InstanceInfo.TransPoint targetTransPos = destInstance.FindNearestTransPos(destPos);
            if (targetTransPos == null)
            {
                if (showNotify)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("JUMP_MAP_NO_TARGET_MAP_TRANS_POINT"), DlgTipMan.MessageType.ERROR);
                }
                return false;
            }

            AutoMoveGoalNode goalNode = new AutoMoveGoalNode();
            goalNode.instanceID = fromInstanceID;
            goalNode.goalPos = curTransPos.pos;
            goalNode.radius = curTransPos.radius;
            // Only the transfer point in the starting instance is queued before the destination;
            // later hops are resolved after the world loads.
            _moveGoalNodeList.Add(goalNode);
        }
        else
        {
            //如果目标在同地图，查看是否经过传送点
            Vector3 fromPosHigh = UEGlobal.GetHostPlayer().GetPos();
            // Passability is tested from the host's current position, not from the fromPos
            // argument.
            bool isPass = BelraVexRoot.Scene.CheckPass(UEGlobal.GetHostPlayer().PlayerEntity, fromPosHigh, destPos);
            UEInstance instance = UEGlobal.GetInsanceConf();
            // Waypoints are searched only when the straight route is blocked and the instance
            // defines path move points. If no waypoint route is found, the queue still gets the
            // destination node alone.
            if (!isPass && instance != null)
            {
                InstanceInfo instanceInfo = instance.GetInstanceInfo(fromInstanceID);
                if (instanceInfo != null && instanceInfo.pathMovePointDic != null)
                {
                    List<InstanceInfo.PathMovePoint> startList = new List<InstanceInfo.PathMovePoint>();
                    List<InstanceInfo.PathMovePoint> endList = new List<InstanceInfo.PathMovePoint>();

                    Dictionary<int, InstanceInfo.PathMovePoint>.Enumerator t = instanceInfo.pathMovePointDic.GetEnumerator();
                    FindPathSimple path = new FindPathSimple();
                    // One pass over every move point does three things. Points whose pos the host
                    // can reach become start candidates, points whose tpos can reach the
                    // destination become end candidates, and every point becomes a node of the
                    // search graph.
                    while (t.MoveNext())
                    {
                        //获取起点能通往的传送点列表
                        if (BelraVexRoot.Scene.CheckPass(UEGlobal.GetHostPlayer().PlayerEntity, fromPosHigh, t.Current.Value.pos))
                        {
                            startList.Add(t.Current.Value);
                            UELogMan.LogError("begin PathMovePoint id ==" + t.Current.Value.id);
                        }

                        //获取终点能被哪些传送点通往
                        if (BelraVexRoot.Scene.CheckPass(UEGlobal.GetHostPlayer().PlayerEntity, t.Current.Value.tpos, destPos))
                        {
                            endList.Add(t.Current.Value);
                            UELogMan.LogError("end PathMovePoint id ==" + t.Current.Value.id );
                        }
                        path.AddNode(t.Current.Value);
                    }
                    if(path.FindPath(startList, endList))
                    {
                        for(int i = 0; i<path.realPath.Count; i++)
                        {
                            AutoMoveGoalNode newMoveGoalNode = new AutoMoveGoalNode();
                            // destInstanceID equals fromInstanceID in this branch, so waypoints
                            // are tagged with the current map.
                            newMoveGoalNode.instanceID = destInstanceID;
                            newMoveGoalNode.goalPos = path.realPath[i].pos;
                            _moveGoalNodeList.Add(newMoveGoalNode);
                            UELogMan.LogError("havePath pathList id ==" + path.realPath[i].id);
                        }
                        
                    }
                    
                }
            }
        }

        AutoMoveGoalNode nextTargetNode = new AutoMoveGoalNode();
        nextTargetNode.instanceID = destInstanceID;
        nextTargetNode.goalPos = destPos;
        _moveGoalNodeList.Add(nextTargetNode);
        return true;
    }

    #endregion

    #endregion

    #region Members
    /// <summary>
    /// One stop in the plan: the instance it lies in, the position to reach there, and an arrival
    /// radius that only transfer nodes set.
    /// </summary>
    public class AutoMoveGoalNode
    {
        public int instanceID;
        public Vector3 goalPos;
        public float radius;
    }
    /// <summary>
    /// Ordered goal queue; index 0 is the current target and the last entry is the final
    /// destination.
    /// </summary>
    private List<AutoMoveGoalNode> _moveGoalNodeList = new List<AutoMoveGoalNode>();

    /// <summary>
    /// Points within the current map leading to the head goal node; empty means not yet computed.
    /// </summary>
    private List<Vector3> _curInstancePath = new List<Vector3>();

    #endregion
}
