/*
 * Channelling state for the host. Its tick does nothing; an interrupt stops the skill visual and
 * returns to stand, and trace events are deliberately left unhandled.
 */
using UnityEngine;
using BelraVex;

/*********************************************************************/
// UEHostStateEnchant : 挂机状态 - 施法
/*********************************************************************/

public class UEHostStateEnchant : UEHostState
{
    public UEHostStateEnchant(UEHostFSM fsm)
        : base(fsm)
    {
        idState = STATE_ID.STATE_ENCHANT;
    }

    public override bool Tick(uint deltime)
    {
        return true;
    }

    /// <summary>
    /// The base handler stops the skill visual before the change to stand.
    /// </summary>
    public override EVENT_RET OnEvent_InterruptSkill()
    {
        base.OnEvent_InterruptSkill();
        ChangeToStand(EVENT_ID.EVENT_STAND);
        return EVENT_RET.PROCESSED;
    }

    public override EVENT_RET OnEvent_Trace()
    {
        // 如果停止了吟唱，就不再处理Trace消息，否则在OnEnter时会转入用技能状态
        return EVENT_RET.NORESPONSE;
    }
}
