/*
 * State for a dead host. It plays the death action on entry events and after a model load, and it
 * stops other actions before it takes over. When leaving, it stops only the death layer.
 */
using UnityEngine;
using BelraVex;

/*********************************************************************/
// UEHostStateDead : 主角死亡状态
/*********************************************************************/

public class UEHostStateDead : UEHostState
{
    public UEHostStateDead(UEHostFSM fsm)
        : base(fsm)
    {
        idState = STATE_ID.STATE_DEAD;
    }

    public override bool Tick(uint deltime)
    {
        if (!base.Tick(deltime))
            return false;

        return true;
    }

    /// <summary>
    /// Does not call the base handler, so the skill visual is not stopped here. The handler only
    /// plays the death action and reports PROCESSED.
    /// </summary>
    public override EVENT_RET OnEvent_Dead()
    {
        PlayDeadAction(mHostPlayer.DieInSight);
        return EVENT_RET.PROCESSED;
    }

    public override void BeforeLeaveState(STATE_ID nextState, EVENT_ID evt)
    {
        base.BeforeLeaveState(nextState, evt);
        //以前这里直接停止所有动作，会导致复活后说话状态错误，所以只停止死亡的动作
        mHostPlayer.StopLayerAction(UEACTIONLAYER.DEATH_LAYER);
    }

    /// <summary>
    /// 某些有限状态机的状态机变化之前，其状态进行一些预处理
    /// </summary>
    public override void BeforeChangeFromState(UEObjState preState, EVENT_ID evt)
    {
        //停止除死亡以外的所有动作
        mHostPlayer.StopActionExceptDeath();    
    }

    /// <summary>
    /// The base call plays the stand action first, so the death action is played afterwards to
    /// replace it.
    /// </summary>
    public override void OnModelLoaded()
    {
        base.OnModelLoaded();
        PlayDeadAction(mHostPlayer.DieInSight);
    }

    
    /// <summary>
    /// normalTime is a fraction of the clip: 0.0 starts the death action from the beginning, while
    /// 0.99 shows almost its final frame.
    /// </summary>
    private void PlayDeadAction(bool dieInSight = false)
    {		
		//看得见死亡过程时从头播放死亡动作，否则直接跳到动作结尾
        float normalTime = dieInSight ? 0.0f : 0.99f;
		mHostPlayer.PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_DIE, false, false, normalTime);
    }
}
