using UnityEngine;

/// <summary>
/// The host walks by itself along the auto move agent's route: the waypoints of the current map
/// one by one, then the next goal. At a transfer point into another map it asks to be carried
/// there and waits for the new world. At the final goal the host ends its move (UEHostPlayer.EndAutoMove).
/// </summary>
public class UEHostStateAutoMove : UEHostStateWalk
{
    // the waypoint of the current map's route walked to now
    int mIndex;

    public UEHostStateAutoMove(UEHostFSM fsm)
        : base(fsm)
    {
        idState = STATE_ID.STATE_AUTOMOVE;
    }

    public override void BeforeChangeFromState(UEObjState preState, EVENT_ID evt)
    {
        base.BeforeChangeFromState(preState, evt);
        OnEvent_AutoMove();
    }

    /// <summary>
    /// Leaving the walk drops what is left of the route.
    /// </summary>
    public override void BeforeLeaveState(STATE_ID nextState, EVENT_ID evt)
    {
        base.BeforeLeaveState(nextState, evt);
        UEAutoMoveAgent agent = UEGlobal.GetAutoMoveAgent();
        if (agent != null)
        {
            agent.Reset();
        }
    }

    /// <summary>
    /// The agent's route was made again: the walk starts over on it.
    /// </summary>
    public override EVENT_RET OnEvent_AutoMove()
    {
        mIndex = 0;
        mHostFSM.AutoMove.ResetCnt();
        return EVENT_RET.PROCESSED;
    }

    public override bool Tick(uint deltime)
    {
        if (!base.Tick(deltime))
            return false;

        UEAutoMoveAgent agent = UEGlobal.GetAutoMoveAgent();
        Vector3 next = Vector3.zero;
        if (agent == null || agent.GetGoalNodeNum() < 1)
        {
            ChangeToStand(EVENT_ID.EVENT_STAND);
            return false;
        }
        // carried to another map (or held): the walk waits
        if (!mHostPlayer.CanDo(UEHostPlayer.CANDO_WORK.AUTOMOVE))
            return true;
        if (!agent.GetNextPosInCurrentMap(ref mIndex, ref next))
        {
            ChangeToStand(EVENT_ID.EVENT_STAND);
            return false;
        }
        if (!mHostPlayer.WalkToward(next, deltime))
            return true;

        if (!agent.IsMoveIndexIsLastInCurMap(mIndex))
        {
            mIndex++;
            return true;
        }
        if (agent.IsMoveIndexIsLastOfTheMove(mIndex))
        {
            mHostPlayer.EndAutoMove(deltime);
            return true;
        }

        // the goal of this map is reached: on to the next one, in another map through its transfer point
        int instanceID = -1;
        int transPointID = 0;
        bool cross = agent.GetTransDestInfo(ref instanceID, ref transPointID) && instanceID >= 0;
        agent.RemoveGoalNode();
        agent.ClearCurrentInstancePath();
        mIndex = 0;
        if (cross)
        {
            mHostPlayer.SetTransporting(true);
            UEC2SCmd.UEGSC2STransport(instanceID, transPointID);
        }
        return true;
    }
}
