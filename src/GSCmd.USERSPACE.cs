/*
 * Maps command ids to handler delegates and dispatches incoming server commands to them. The
 * constructor has each command module register its handlers into one dictionary. ProcessCmd then
 * looks up the command's id and returns that handler's result, or logs and returns 1 when none
 * exists. Registration must happen before dispatch, and an id keeps the first handler registered
 * for it.
 */
using System.Collections.Generic;

using GNET;
using BelraVex;

public class UEGSCmdHandler
{
    public delegate int GSCmdHandler(UEGSCmd gsCmd);

    // Handler results: BREAK is handled (0); RETURN leaves the command to be handled again once
    // the player's brief info has arrived (2).
    public enum E_HANDLE_RESULT
    {
        HANDLE_BREAK = 0,
        HANDLE_RETURN = 2,
    }

    public UEGSCmdHandler()
    {
        // Modules register in this order, so when two register the same id, the earlier module's
        // handler is the one kept.
        UEGSCmdHost.RegistGSCmdHost(this);
        UEGSCmdInfo.RegistGSCmdInfo(this);
        UEGSCmdItem.RegistGSCmdItem(this);
        UEGSCmdIvtr.RegistGSCmdIvtr(this);
        UEGSCmdMatter.RegistGSCmdMatter(this);
        UEGSCmdSubObj.RegistGSCmdMatter(this);
        UEGSCmdMisc.RegistGSCmdMisc(this);
        UEGSCmdNPC.RegistGSCmdNPC(this);
        UEGSCmdObject.RegistGSCmdObject(this);
        UEGSCmdPlayer.RegistGSCmdPlayer(this);
        UEGSCmdSkill.RegistGSCmdSkill(this);
        UEGSCmdTask.RegistGSCmdTask(this);
        UEGSCmdTeam.RegistGSCmdTeam(this);
        UEGSCmdVIP.RegistGSCmdVIP(this);
        UEGSCmdTrade.RegistGSCmdTrade(this);
        UEGSCmdDungeon.RegistGSCmdDungeon(this);
        UEGSCmdSkillRune.RegistGSCmdSkillRune(this);
        UEGSCmdServant.RegistGSCmdServant(this);
        UEGSCmdLuckyDraw.RegisterPrtclLuckyDraw(this);
        UEGSCmdActivityAward.RegistGSCmdActivityAward(this);
        UEGSCmdLeagueActivity.RegistGSCmdLeagueActivity(this);
        UEGSCmdDuel.RegistGSCmdDuel(this);
        UEGSCmdHomeLand.RegistGSCmdHomeLand(this);
        UEGSCmdHorcrux.RegistGSCmdHost(this);
        UEGSCmdRedPacket.RegistGSCmdRedPacket(this);

        UEGSCmdChatSkin.RegisterCmdChatSkin(this);
    }

    public void RegisterCmdHandler(int idCmd, GSCmdHandler cmdHandler)
    {
        GSCmdHandler handler = null;
        // TryGetValue leaves handler null when the id is absent, so only a new id is stored; a
        // second registration for an existing id is dropped silently.
        _cmdHandlerMap.TryGetValue(idCmd, out handler);

        if (handler != null)
        {
            return;
        }

        _cmdHandlerMap[idCmd] = cmdHandler;
    }

    // Most modules register with (uint) ids.
    public void RegisterCmdHandler(uint idCmd, GSCmdHandler cmdHandler)
    {
        // ProcessCmd applies the same (int) cast to idCmd, so a uint registration and its later
        // lookup use the same key.
        RegisterCmdHandler((int)idCmd, cmdHandler);
    }

    public int ProcessCmd(UEGSCmd gsCmd)
    {
        GSCmdHandler handler = null;
        _cmdHandlerMap.TryGetValue((int)gsCmd.idCmd, out handler);

        if (handler != null)
        {
            return handler(gsCmd);
        }
        else
        {
            BelraVex.UELogMan.LogError("No handler for cmd: " + gsCmd.idCmd);

            // 1 is neither E_HANDLE_RESULT value; it marks a command whose id has no registered
            // handler.
            return 1;
        }
    }

    private readonly Dictionary<int, GSCmdHandler> _cmdHandlerMap = new Dictionary<int, GSCmdHandler>();
}
