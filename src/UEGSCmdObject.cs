/*
 * Routes server commands about objects in the world to the client's objects and to the player, NPC
 * and matter managers. RegistGSCmdObject pairs each command id with a static handler. Every
 * handler returns ERR_SUCCESS, so none of these commands goes on the delayed queue. Only four
 * handlers change state: moves and stops are applied to any known object except the host player,
 * and leave and disappear commands go to a manager chosen by testing the object's id. UnityEngine
 * is imported for Mathf, which clamps the move time.
 */
using UnityEngine;

/// <summary>
/// Registers the Object game commands: another object moving or stopping moves it, an object
/// leaving the world goes to the manager of its kind; the others are accepted and change nothing.
/// </summary>
public static class UEGSCmdObject
{
    // UEGSS2CWorldStatus (1)
    public static int On_GSCmd_WorldStatus(UEGSCmd gsCmd)
    {
        // World status and slice leave commands are accepted and ignored.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CLeaveSlice (8)
    public static int On_GSCmd_LeaveSlice(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CObjectMove (10)
    public static int On_GSCmd_ObjectMove(UEGSCmd gsCmd)
    {
        // another object walks there; the host's own moves are its own
        UEGSS2CObjectMove cmd = gsCmd as UEGSS2CObjectMove;
        // If no object on this client has this id, the move is dropped.
        UEObject obj = UEGlobal.GetObject(cmd.id);
        if (obj != null && !obj.IsHostPlayer())
        {
            // The destination is recorded as the server position before MoveTo starts the walk.
            // The server position therefore already holds the end point while the object is still
            // moving.
            obj.SetServerPos(cmd.dest);
            // A negative time is clamped to 0 before the cast to uint; the cast would otherwise
            // wrap it to a very large value. For example, time -5 becomes 0, and 300 stays 300.
            obj.MoveTo(cmd.dest, (uint)Mathf.Max(0, cmd.time));
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CObjectLeaveWorld (14)
    public static int On_GSCmd_ObjectLeaveWorld(UEGSCmd gsCmd)
    {
        // the object goes to the manager of its kind (by its id)
        UEGSS2CObjectLeaveWorld cmd = gsCmd as UEGSS2CObjectLeaveWorld;
        // The id tests run in the order player, NPC, matter. An id that matches none of them is
        // ignored.
        if (UENetDef.IsPlayerID(cmd.id))
        {
            UEPlayerMan playerMan = UEGlobal.GetPlayerMan();
            if (playerMan != null)
                playerMan.ElsePlayerLeave(cmd.id);
        }
        else if (UENetDef.IsNPCID(cmd.id))
        {
            UENPCMan npcMan = UEGlobal.GetNPCMan();
            if (npcMan != null)
                npcMan.NPCLeave(cmd.id);
        }
        else if (UENetDef.IsMatterID(cmd.id))
        {
            UEMatterMan matterMan = UEGlobal.GetMatterMan();
            if (matterMan != null)
                matterMan.MatterLeave(cmd.id);
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CObjectDisappear (16): a matter disappears (a mine with its action fades out)
    public static int On_GSCmd_ObjectDisappear(UEGSCmd gsCmd)
    {
        // This is a direct cast, not an as-cast, so a command of another type throws
        // InvalidCastException instead of yielding null.
        UEGSS2CObjectDisappear cmd = (UEGSS2CObjectDisappear)gsCmd;
        UEMatterMan matterMan = UEGlobal.GetMatterMan();
        // Only matter ids are handled. A disappear command for a player or NPC id changes nothing
        // here.
        if (UENetDef.IsMatterID(cmd.id) && matterMan != null)
        {
            matterMan.MatterDisappear(cmd.id);
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CObjectStartAttack (17)
    public static int On_GSCmd_ObjectStartAttack(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CAggressiveNotify (19)
    public static int On_GSCmd_AggressiveNotify(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CObjectSneak (26)
    public static int On_GSCmd_ObjectSneak(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2COutofSightList (29)
    public static int On_GSCmd_OutofSightList(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CObjectStopMove (30)
    public static int On_GSCmd_ObjectStopMove(UEGSCmd gsCmd)
    {
        UEGSS2CObjectStopMove cmd = gsCmd as UEGSS2CObjectStopMove;
        // Stopping follows the same rules as moving: unknown ids and the host player are skipped.
        // StopMoveAt receives the position the server reports for the stop.
        UEObject obj = UEGlobal.GetObject(cmd.id);
        if (obj != null && !obj.IsHostPlayer())
        {
            obj.StopMoveAt(cmd.pos);
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CObjectChangeShape (38)
    public static int On_GSCmd_ObjectChangeShape(UEGSCmd gsCmd)
    {
        // Shape, skill, attack, seal, buff, region, bubble and hurt commands are accepted without
        // changing any object.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CObjPerformSkill (42)
    public static int On_GSCmd_ObjPerformSkill(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CObjBeAttacked (45)
    public static int On_GSCmd_ObjBeAttacked(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CObjetSealChange (60)
    public static int On_GSCmd_ObjetSealChange(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CUpdateBuffVisualState (61)
    public static int On_GSCmd_UpdateBuffVisualState(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CDynRegionInfo (95)
    public static int On_GSCmd_DynRegionInfo(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CDynRegionChgInfo (96)
    public static int On_GSCmd_DynRegionChgInfo(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CObjectBuffNotify (50)
    public static int On_GSCmd_ObjectBuffNotify(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CObjectBuffTakeEffect (51)
    public static int On_GSCmd_ObjectBuffTakeEffect(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CObjectFightBubbleNotify (202)
    public static int On_GSCmd_ObjectFightBubbleNotify(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CObjectBeHurt (46)
    public static int On_GSCmd_ObjectBeHurt(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    public static void RegistGSCmdObject(UEGSCmdHandler handler)
    {
        if (handler == null)
            return;

        // Ids are not registered in numeric order: 95 and 96 come before 50 and 51, and 46 comes
        // last. Each call stands alone.
        handler.RegisterCmdHandler(1, On_GSCmd_WorldStatus);
        handler.RegisterCmdHandler(8, On_GSCmd_LeaveSlice);
        handler.RegisterCmdHandler(10, On_GSCmd_ObjectMove);
        handler.RegisterCmdHandler(14, On_GSCmd_ObjectLeaveWorld);
        handler.RegisterCmdHandler(16, On_GSCmd_ObjectDisappear);
        handler.RegisterCmdHandler(17, On_GSCmd_ObjectStartAttack);
        handler.RegisterCmdHandler(19, On_GSCmd_AggressiveNotify);
        handler.RegisterCmdHandler(26, On_GSCmd_ObjectSneak);
        handler.RegisterCmdHandler(29, On_GSCmd_OutofSightList);
        handler.RegisterCmdHandler(30, On_GSCmd_ObjectStopMove);
        handler.RegisterCmdHandler(38, On_GSCmd_ObjectChangeShape);
        handler.RegisterCmdHandler(42, On_GSCmd_ObjPerformSkill);
        handler.RegisterCmdHandler(45, On_GSCmd_ObjBeAttacked);
        handler.RegisterCmdHandler(60, On_GSCmd_ObjetSealChange);
        handler.RegisterCmdHandler(61, On_GSCmd_UpdateBuffVisualState);
        handler.RegisterCmdHandler(95, On_GSCmd_DynRegionInfo);
        handler.RegisterCmdHandler(96, On_GSCmd_DynRegionChgInfo);
        handler.RegisterCmdHandler(50, On_GSCmd_ObjectBuffNotify);
        handler.RegisterCmdHandler(51, On_GSCmd_ObjectBuffTakeEffect);
        handler.RegisterCmdHandler(202, On_GSCmd_ObjectFightBubbleNotify);
        handler.RegisterCmdHandler(46, On_GSCmd_ObjectBeHurt);
    }
}
