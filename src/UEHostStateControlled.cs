/*
 * Keeps the host in the controlled state while either the SV_CONTROL or the SV_FORCEMOVE status is
 * present, checking both on every tick and changing to stand once neither remains. Further
 * controlled events are absorbed here.
 */
using UnityEngine;
using BelraVex;

/*********************************************************************/
// UEHostStateControlled : 主角被控制状态
/*********************************************************************/

public class UEHostStateControlled : UEHostState
{
    public UEHostStateControlled(UEHostFSM fsm)
        : base(fsm)
    {
        idState = STATE_ID.STATE_CONTROLLED;
	}

    /// <summary>
    /// Returns true on every tick, including the tick that changes to stand.
    /// </summary>
    public override bool Tick(uint deltime)
    {
        // 如果没有控制和强制移动状态,则回到站立状态
        if (!mHostPlayer.DoHaveState((ulong)StatusValueType.SV_CONTROL) && !mHostPlayer.DoHaveState((ulong)StatusValueType.SV_FORCEMOVE))
            ChangeToStand(EVENT_ID.EVENT_STAND);

        return true;
    }

    public override EVENT_RET OnEvent_Controlled()
    {
        // 持续处于被控制状态,不应该退出
        return EVENT_RET.PROCESSED;
    }
}
