/*
 * Decides whether the host player's current auto-move may be cut short by a quick goto, and sends
 * that request to the server. CheckCanQuickGoto and CheckCanQuickGotoHangRobot each add their own
 * conditions before the shared CheckCanQuickGotoNormal. That shared check rejects instances,
 * special maps, league war, path moves, limits, forbidden buffs and forbidden source or
 * destination instance IDs taken from the client config. QuickGoto reads the pending after-move
 * instruction of the player's state machine and turns it into a command with a destination
 * instance, a line and a target position. Several checks use the item count, which is the number
 * of configured quick goto items in the normal pack.
 */
using UnityEngine;


public class UEQuickGoto
{

    /// <summary>
    /// Number of quick goto items one jump needs; both item checks compare the pack count against
    /// it, and as a public static field it can be changed at runtime.
    /// </summary>
    public static int EVERY_GOTO_ITEM_NUM = 1;

    public UEQuickGoto()
	{
	}

    /// <summary>
    /// Sends only while the host is auto-moving and has an after-move instruction, returning
    /// silently when any needed object is missing; it does not run CheckCanQuickGoto itself.
    /// </summary>
    public void QuickGoto(bool isUseItem) 
    {
        if (UEGlobal.GetHostPlayer() == null)
            return;
		if (!UEGlobal.GetHostPlayer().IsAutoMoving())
            return;
		
		if (UEGlobal.GetHostPlayer().FSM == null)
            return;

        UEHostInstr instr = UEGlobal.GetHostPlayer().FSM.AfterMoveInstr;
        if (instr == null)
            return;

        if (UEGlobal.GetCurWorld() == null)
            return;

        if (UEGlobal.GetServerListMan() == null)
            return;

        // A destination in the current instance is sent as -1, so with current instance 5 a target
        // in 5 sends -1 and a target in 8 sends 8.
        int destInstanceID = instr.destInstanceID != UEGlobal.GetCurWorld().InstanceID ? instr.destInstanceID : -1;
        // A negative line ID in the instruction falls back to the line currently selected in the
        // server list.
        int lineID = instr.lineID >= 0 ? instr.lineID : UEGlobal.GetServerListMan().CurLineID;

        UEC2SCmd.QuickGoto(isUseItem, destInstanceID, lineID, instr.targetPos);
	}

    /// <summary>
    /// Used while the robot is in its way-back state; it requires enough items even where the
    /// district allows cash, plus the config option to quick goto with items, and then the shared
    /// checks.
    /// </summary>
    public bool CheckCanQuickGotoHangRobot() 
    {
        if (UEGlobal.GetRobot() == null)
            return false;

        if (UEGlobal.GetRobot().GetWorkState() != UERobot.WorkState.WORK_STATE_WAYBACK)
            return false;

        if (GetQuickGotoItemNum() < EVERY_GOTO_ITEM_NUM)
            return false;

        if (UEGlobal.GetConfig() == null || UEGlobal.GetConfig().GameSet.autoQuickGotoWithItem == false)
            return false;

        return CheckCanQuickGotoNormal();
    }

	/// <summary>
	/// Returns 0 when the special ID config or the normal pack is missing; otherwise returns the
	/// total count of the configured quick goto item.
	/// </summary>
	public int GetQuickGotoItemNum() 
	{
		if (null != UEDataUtil.GetSpecialIDConfig())
        {
            UEInventory pkg = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
            if (pkg != null)
            {
                return pkg.GetItemTotalNum(UEDataUtil.GetSpecialIDConfig().quick_goto_item_id);
            }
            else
            {
                return 0;
            }
        }

		return 0;
	}
	
	/// <summary>
	/// Check for the player's own move: it refuses while the player is preparing to fight, fighting
	/// or not auto-moving.
	/// </summary>
	public bool CheckCanQuickGoto() 
	{
        if (UEGlobal.GetHostPlayer() == null)
            return false;
			
		if (UEGlobal.GetHostPlayer().PrepareFighting)
            return false;
			
		if (UEGlobal.GetHostPlayer().Fighting)
            return false;
		
		if (!UEGlobal.GetHostPlayer().IsAutoMoving())
            return false;

		return CheckCanQuickGotoNormal();
	}

	bool CheckCanQuickGotoNormal() 
	{
        if (UEGlobal.GetHostPlayer() == null)
            return false;

        if (UEGlobal.GetCurWorld() == null)
            return false;
		
		// Items are needed only when the district does not let quick goto be paid with cash.
		if (!UEDistrictConf.IsQuickGoToUseCash() && GetQuickGotoItemNum() < EVERY_GOTO_ITEM_NUM)
            return false;
		
		if (UEPlayerUtil.IsHostInInstance())
            return false;

		if (UEPlayerUtil.IsHostInChaosMazeMap())
            return false;
		
		if (UEGlobal.GetHostPlayer().IsInLeagueWarState())
            return false;
		
		if (UEGlobal.GetHostPlayer().IsPathMoving())
            return false;

        if (UEGlobal.GetClientSpecialConf() == null)
            return false;

        if (UEGlobal.GetHostPlayer().FSM == null)
            return false;

		// A move started by clicking the map is excluded, as is a missing instruction.
		if (UEGlobal.GetHostPlayer().FSM.AfterMoveInstr == null || UEGlobal.GetHostPlayer().FSM.AfterMoveInstr.isClickMap)
            return false;
		
		if (UEGlobal.IsLimited(UEGlobal.GetClientSpecialConf().QuickGotoGeneralLimitID))
            return false;
		
		if (UEGlobal.GetHostPlayer().isRidingMultiMountWithOther())
            return false;

		if (UEGlobal.GetHostPlayer().furnitureInteract != null && 
			UEGlobal.GetHostPlayer().furnitureInteract.isInFurnitureInteraction())
            return false;

        // Any single forbidden buff on the host blocks the quick goto.
        for (int i = 0; i < UEGlobal.GetClientSpecialConf().QuickGotoForbidBuffIDs.Length; i++)
        {
			if (UEGlobal.GetHostPlayer().DoHaveBuff((uint)UEGlobal.GetClientSpecialConf().QuickGotoForbidBuffIDs[i]))
                return false;
        }

        // From and to are compared with three optional lists: forbidden source, forbidden
        // destination and, only for moves within one instance, forbidden-in; from 5 to 5 also
        // consults the last list, while from 5 to 8 does not.
        int fromInstanceID = UEGlobal.GetCurWorld().InstanceID;
        int destInstanceID = fromInstanceID;
		if (null != UEGlobal.GetHostPlayer().FSM.AfterMoveInstr)
        {
			destInstanceID = UEGlobal.GetHostPlayer().FSM.AfterMoveInstr.destInstanceID;
        }

        if (UEGlobal.GetClientSpecialConf().QuickGotoForbidFromInstIDs != null)
        {
            for (int i = 0; i < UEGlobal.GetClientSpecialConf().QuickGotoForbidFromInstIDs.Length; i++)
            {
                if (UEGlobal.GetClientSpecialConf().QuickGotoForbidFromInstIDs[i] == fromInstanceID)
                    return false;
            }
        }

        if (UEGlobal.GetClientSpecialConf().QuickGotoForbidToInstIDs != null)
        {
            for (int i = 0; i < UEGlobal.GetClientSpecialConf().QuickGotoForbidToInstIDs.Length; i++)
            {
                if (UEGlobal.GetClientSpecialConf().QuickGotoForbidToInstIDs[i] == destInstanceID)
                    return false;
            }
        }

        if (fromInstanceID == destInstanceID)
        {
            if (UEGlobal.GetClientSpecialConf().QuickGotoForbidInInstIDs != null)
            {
                for (int i =0;i < UEGlobal.GetClientSpecialConf().QuickGotoForbidInInstIDs.Length;i++)
                {
                    if (UEGlobal.GetClientSpecialConf().QuickGotoForbidInInstIDs[i] == fromInstanceID)
		        		return false;
		        }
            }
        }
		
		return true;
	}
}
