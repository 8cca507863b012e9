/*
 * Keeps the host in the hugged state: further hugged events are absorbed, a stand event switches
 * to STATE_STAND, and the tick only performs the base host check.
 */
using UnityEngine;
using BelraVex;

/*********************************************************************/
// UEHostStateHugged : 主角被拥抱状态
/*********************************************************************/

public class UEHostStateHugged : UEHostState
{
    public UEHostStateHugged(UEHostFSM fsm)
        : base(fsm)
    {
        idState = STATE_ID.STATE_HUGGED;
    }

	public override bool Tick(uint deltime)
	{
		if (!base.Tick(deltime))
			return false;

		return true;
	}
    // 持续处于被拥抱状态,不应该退出
    public override EVENT_RET OnEvent_Hugged()
    {
        return EVENT_RET.PROCESSED;
    }

    // 收到站立事件时切换到站立状态
    public override EVENT_RET OnEvent_Stand()
    {
        // Returns whatever ChangeCurState reports for the switch to STATE_STAND.
        return ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
    }
}
