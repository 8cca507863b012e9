/// <summary>
/// Registers the NPC game commands: NPCs entering the host's sight and dying go to the NPC
/// manager; the others are accepted and change nothing.
/// </summary>
public static class UEGSCmdNPC
{
    // UEGSS2CNPCInfoList (4)
    public static int On_GSCmd_NPCInfoList(UEGSCmd gsCmd)
    {
        // The NPC list command is accepted and ignored.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CNPCEnterSlice (6)
    public static int On_GSCmd_NPCEnterSlice(UEGSCmd gsCmd)
    {
        // Entering a slice and entering the world both go to NPCEnter. They differ only in the
        // second argument: false here, and true for command 11.
        UEGSS2CNPCEnterSlice cmd = gsCmd as UEGSS2CNPCEnterSlice;
        UENPCMan npcMan = UEGlobal.GetNPCMan();
        if (npcMan != null)
            npcMan.NPCEnter(cmd.info, false);
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CNPCEnterWorld (11)
    public static int On_GSCmd_NPCEnterWorld(UEGSCmd gsCmd)
    {
        UEGSS2CNPCEnterWorld cmd = gsCmd as UEGSS2CNPCEnterWorld;
        UENPCMan npcMan = UEGlobal.GetNPCMan();
        if (npcMan != null)
            npcMan.NPCEnter(cmd.info, true);
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CNPCDied (15)
    public static int On_GSCmd_NPCDied(UEGSCmd gsCmd)
    {
        UEGSS2CNPCDied cmd = gsCmd as UEGSS2CNPCDied;
        UENPCMan npcMan = UEGlobal.GetNPCMan();
        // The NPC is looked up by the id in the command. If the manager is missing, or it has no
        // NPC with that id, the death is dropped without any message.
        UENPC npc = npcMan != null ? npcMan.GetNPC(cmd.idNPC) : null;
        // Killed gets the killer's id taken from the command.
        if (npc != null)
            npc.Killed(cmd.idKiller);
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CNpcInfoChange (63)
    public static int On_GSCmd_NpcInfoChange(UEGSCmd gsCmd)
    {
        // Commands 63, 64, 65 and 203 are accepted without changing any NPC.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CNpcInfoChange2 (64)
    public static int On_GSCmd_NpcInfoChange2(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CNpcStrongFactorChange (65)
    public static int On_GSCmd_NpcStrongFactorChange(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CBossBreakNotify (203)
    public static int On_GSCmd_BossBreakNotify(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    public static void RegistGSCmdNPC(UEGSCmdHandler handler)
    {
        if (handler == null)
            return;

        // Each id, from 4 to 203, maps to the handler whose comment names that command type.
        handler.RegisterCmdHandler(4, On_GSCmd_NPCInfoList);
        handler.RegisterCmdHandler(6, On_GSCmd_NPCEnterSlice);
        handler.RegisterCmdHandler(11, On_GSCmd_NPCEnterWorld);
        handler.RegisterCmdHandler(15, On_GSCmd_NPCDied);
        handler.RegisterCmdHandler(63, On_GSCmd_NpcInfoChange);
        handler.RegisterCmdHandler(64, On_GSCmd_NpcInfoChange2);
        handler.RegisterCmdHandler(65, On_GSCmd_NpcStrongFactorChange);
        handler.RegisterCmdHandler(203, On_GSCmd_BossBreakNotify);
    }
}
