// File:UEGSCmdInfo.cs
// Purpose:定义GS返回命令的响应
using System.Collections.Generic;
using UnityEngine;
using BelraVex;
using GNET;
using GNET.Common;

// class UEGSCmdInfo
public class UEGSCmdInfo
{
    // Use this for initialization
    public UEGSCmdInfo ()
    {
    }

    // gsCmd local
    public static int On_GSCmd_PLAYER_INFO (UEGSCmd gsCmd)
    {
        // Assumes the dispatcher passes a UEGSS2CPlayerInfo. With the as-cast, any other type
        // leaves cmd null, and the field reads below throw NullReferenceException.
        UEGSS2CPlayerInfo cmd=gsCmd as UEGSS2CPlayerInfo;
        UEPlayerMan playerMan=UEGlobal.GetPlayerMan();
        if (playerMan==null)
            return 0;

        // The host player is never added as an else-player. An entry carrying the host's own id is
        // ignored, and the handler still returns 0.
        if (cmd.info.cid!=UEGlobal.GetHostPlayerID()) {
            // ElsePlayerEnter takes the full info record and may return null. In that case none of
            // the follow-up requests or the title lookup happen.
            UEElsePlayer player=playerMan.ElsePlayerEnter(cmd.info);
            if (player!=null) {
                player.CampMask=cmd.info.faction;
                // Base info and equipment are requested from the server only when the player
                // object reports them as not yet ready, so an already-known player does not
                // trigger repeat requests. Each request here carries just this one id.
                if (!player.BaseInfoReady) {
                    UEC2SDlv.GetPlayerBaseInfo(new LongVector{player.CID});
                }

                if (!player.EquipInfoReady) {
                    UEC2SCmd.CmdGetElsePlayerEquip(new List<long>{player.CID});
                }

                // A show_title of 0 or less skips the title lookup and leaves any previous
                // mTitleInfo as it was.
                if (cmd.info.infoState.show_title>0) {
                    player.mTitleInfo=UETitleMan.Get().getTitleInfo(cmd.info.infoState.show_title);
                }
            }
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_INFO_LIST (UEGSCmd gsCmd)
    {
        UEGSS2CPlayerInfoList cmd=gsCmd as UEGSS2CPlayerInfoList;
        // An empty list returns before the player manager is even fetched.
        if (cmd.count==0)
            return 0;
        var playerMan=UEGlobal.GetPlayerMan();
        if (playerMan==null)
            return 0;

        // Uses the same per-player steps as On_GSCmd_PLAYER_INFO, but ids needing base or
        // equipment info are collected over the whole list. After the loop, at most one request of
        // each kind is sent.
        var elsePlayerIdList=new List<long>();
        var baseInfoList=new List<long>();
        // Iterates over count entries of infoList. Example: three entries where one is the host
        // and the other two lack base info give baseInfoList two ids and produce a single
        // GetPlayerBaseInfo call.
        for (int i=0; i<cmd.count; i++) {
            if (UEGlobal.GetHostPlayerID()==cmd.infoList[i].cid)
                continue;
            UEElsePlayer player=playerMan.ElsePlayerEnter(cmd.infoList[i]);
            if (player!=null) {
                player.CampMask=cmd.infoList[i].faction;
                if (!player.BaseInfoReady) {
                    baseInfoList.Add(cmd.infoList[i].cid);
                }

                if (!player.EquipInfoReady) {
                    elsePlayerIdList.Add(cmd.infoList[i].cid);
                }

                if (cmd.infoList[i].infoState.show_title>0)
                    player.mTitleInfo=UETitleMan.Get().getTitleInfo(cmd.infoList[i].infoState.show_title);
                // bindType 1 and 2 both call StartHug with this player and idBuddy, differing only
                // in argument order: 1 passes the player first, 2 passes the buddy first. Any
                // other value starts nothing.
                if (cmd.infoList[i].infoState.bindType==1) {
                    player.StartHug(player.CID, cmd.infoList[i].infoState.idBuddy);
                }

                if (cmd.infoList[i].infoState.bindType==2) {
                    player.StartHug(cmd.infoList[i].infoState.idBuddy, player.CID);
                }
            }
        }

        // The collected ids are copied into a LongVector because GetPlayerBaseInfo takes that
        // type, while the equipment request takes the List directly. Empty lists send nothing.
        if (baseInfoList.Count>0) {
            LongVector lVec=new LongVector();
            lVec.AddRange(baseInfoList);
            UEC2SDlv.GetPlayerBaseInfo(lVec);
        }

        if (elsePlayerIdList.Count>0) {
            UEC2SCmd.CmdGetElsePlayerEquip(elsePlayerIdList);
        }

        return 0;
    }

    public static int On_GSCmd_SERVER_STAGE_CHANGE (UEGSCmd gsCmd)
    {
        UEGSS2CServerStageChange cmd=gsCmd as UEGSS2CServerStageChange;
        UEHostPlayer host=UEGlobal.GetHostPlayer();
        if (host!=null) {
            // Stage side effects fire only on an actual change, so a repeated message with the
            // same stage does nothing to the stage. The chat message, tip tween and red point also
            // require online_change above 0, so a change with online_change 0 updates the stored
            // stage silently.
            if (host.ServerStage!=cmd.new_server_stage) {
                host.ServerStage=cmd.new_server_stage;

                if (cmd.online_change>0) {
                    UEGlobal.AddChatMessage(UEGlobal.GetString("SERVER_LEVEL_UPDATE"),UENetDef.ChatChannel.WORLD);

                    UEGlobal.GetTipTweenMan().AddTween(UETipTweenMan.TipTweenType.ServerLevelChange);

                    UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.ServerLevel,true);
                }
            }

            // The experience ratio is tracked independently of the stage and is updated whenever
            // it differs.
            if (host.ServerExpRatio!=cmd.exp_enhance_ratio) {
                host.ServerExpRatio=cmd.exp_enhance_ratio;
            }
        }

        // The main dialog re-checks its experience speed-up even when there was no host player or
        // nothing changed, but only while it is shown.
        DlgMain main=UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (main!=null && main.IsShow())
            main.CheckExpSpeedUp();
        return 0;
    }

    // gsCmd selfInfo
    public static int On_GSCmd_SELF_INFO (UEGSCmd gsCmd)
    {
        // Runs before the command is examined, with the fixed arguments false, 1, 0.
        UEGlobal.GetSession().DoOvertimeCheck(false,1,0);

        UEGSS2CSelfInfo cmd=gsCmd as UEGSS2CSelfInfo;
        UEHostPlayer host=UEGlobal.GetHostPlayer();
        // Init receives the whole self-info command. Without a host player nothing is initialised,
        // but the reconnect data below is still updated.
        if (host!=null)
            host.Init(cmd);

        DlgMain main=UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (main!=null && main.IsShow())
            main.CheckExpSpeedUp();

        // Records this role id for reconnecting and resets the reconnect attempt counter to 0, now
        // that self info has arrived.
        UEGlobal.GetGame().reconnectInfo.roleId=cmd.cid;
        UEGlobal.GetSession().ReconnectTimes=0;

        return 0;
    }

    public static int On_GSCmd_PLAYER_ENTER_WORLD (UEGSCmd gsCmd)
    {
        UEGSS2CPlayerEnterWorld cmd=gsCmd as UEGSS2CPlayerEnterWorld;
        UEPlayerMan playerMan=UEGlobal.GetPlayerMan();
        if (playerMan==null)
            return 0;

        if (cmd.playerInfo.cid!=UEGlobal.GetHostPlayerID()) {
            // Handles a player entering the world the same way as On_GSCmd_PLAYER_INFO, except
            // that ElsePlayerEnter is called with a second argument of true.
            UEElsePlayer player=playerMan.ElsePlayerEnter(cmd.playerInfo, true);
            if (player!=null) {
                player.CampMask=cmd.playerInfo.faction;
                if (!player.BaseInfoReady) {
                    UEC2SDlv.GetPlayerBaseInfo(new LongVector{player.CID});
                }

                if (!player.EquipInfoReady) {
                    UEC2SCmd.CmdGetElsePlayerEquip(new List<long>{player.CID});
                }

                if (cmd.playerInfo.infoState.show_title>0)
                    player.mTitleInfo=UETitleMan.Get().getTitleInfo(cmd.playerInfo.infoState.show_title);
            }
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_INFO_0 (UEGSCmd gsCmd)
    {
        UEGSS2CPlayerInfo0 cmd=gsCmd as UEGSS2CPlayerInfo0;
        // Looks up an existing else-player only. An id with no player object is ignored rather
        // than creating one.
        UEElsePlayer player=UEGlobal.GetElsePlayer(cmd.idPlayer);

        if (player!=null) {
            player.Level=cmd.sLevel;
            player.CurHP=cmd.hp;
            player.MaxHP=cmd.maxHp;
            player.CurMP=cmd.mp;
            player.MaxMP=cmd.maxMp;
            // Rage values are copied unless the player is already in rage state and the command
            // reports rage state too. Trace: local true with cmd true skips; local false with cmd
            // true enters rage with the server values; local true with cmd false leaves rage and
            // takes the server values.
            if (!player.IsInRageState || !cmd.rage_state) {
                player.MaxRage=cmd.max_rage;
                player.CurRage=cmd.rage;
                player.IsInRageState=cmd.rage_state;
            }
            // The selected target is set on every update, regardless of the rage branch.
            player.SetSelTarget(cmd.target);
        }
        return 0;
    }

    public static int On_GSCmd_NPC_INFO_0 (UEGSCmd gsCmd)
    {
        UEGSS2CNPCInfo0 cmd=gsCmd as UEGSS2CNPCInfo0;
        // Unknown NPC ids are ignored; otherwise the whole command is handed to the NPC.
        UENPC npc=UEGlobal.SeekOutNPC(cmd.idNPC);
        if (npc!=null)
            npc.SetNPCInfo0(cmd);

        return 0;
    }

    public static int On_GSCmd_SELF_INFO_0 (UEGSCmd gsCmd)
    {
        UEGSS2CSelfInfo0 cmd=gsCmd as UEGSS2CSelfInfo0;
        UEHostPlayer host=UEGlobal.GetHostPlayer();
        DlgMainSkill dlgPtr=UEGlobal.GetUIMan().GetDialog<DlgMainSkill>();

        // The update needs both the host and its ExtProp, since the XP values live on ExtProp. If
        // either is missing, nothing changes, including the fighting flag.
        if (host!=null && host.ExtProp!=null) {
            host.Level=cmd.level;
            host.CurHP=cmd.hp;
            host.MaxHP=cmd.maxHp;
            host.CurMP=cmd.mp;
            host.MaxMP=cmd.maxMp;
            // Same rage rule as On_GSCmd_PLAYER_INFO_0: while both the local and the reported
            // state are in rage, the local rage values are kept.
            if (!host.IsInRageState || !cmd.rage_state) {
                host.MaxRage=cmd.max_rage;
                host.CurRage=cmd.rage;
                host.IsInRageState=cmd.rage_state;
            }
            host.ExtProp.curXP=cmd.xp;
            host.ExtProp.maxXP=cmd.maxXp;
            // The previous flag is kept so the counters below are touched only on a transition.
            // Any nonzero fight value means fighting.
            bool fight=host.Fighting;	//before change
            host.Fighting=(cmd.fight==0)?false:true;
            if (fight!=host.Fighting) {
                // Entering combat resets the out-of-combat counter, pauses the prepare counter and
                // calls EnterPrepareFighting. Leaving combat resets the out-of-combat counter and
                // unpauses it so it starts counting.
                if (host.Fighting) {
                    host.CntOutOfFighting.Reset();
                    host.CntPrepareFighting.pause=true;
                    host.EnterPrepareFighting();
                }
                else {
                    host.CntOutOfFighting.Reset();
                    host.CntOutOfFighting.pause=false;
                }
            }

            // Runs on every self-info update that reaches this block, not only on combat
            // transitions.
            UEFightPowerMan fpm=UEGlobal.GetFightPowerMan();
            if (fpm!=null)
                fpm.SetCoolDownFightPower();
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_ENTER_SLICE (UEGSCmd gsCmd)
    {
        UEGSS2CPlayerEnterSlice cmd=gsCmd as UEGSS2CPlayerEnterSlice;
        UEPlayerMan playerMan=UEGlobal.GetPlayerMan();
        if (playerMan==null)
            return 0;

        if (cmd.info.cid!=UEGlobal.GetHostPlayerID()) {
            UEElsePlayer player=playerMan.ElsePlayerEnter(cmd.info);
            if (player!=null) {
                player.CampMask=cmd.info.faction;
                if (!player.BaseInfoReady) {
                    UEC2SDlv.GetPlayerBaseInfo(new LongVector{player.CID});
                }

                if (!player.EquipInfoReady) {
                    UEC2SCmd.CmdGetElsePlayerEquip(new List<long>{player.CID});
                }

                if (cmd.info.infoState.show_title>0) {
                    player.mTitleInfo=UETitleMan.Get().getTitleInfo(cmd.info.infoState.show_title);
                }
            }
        }

        return 0;
    }

    public static int On_GSCmd_HOST_MONEY (UEGSCmd gsCmd)
    {
        UEGSS2CGetHostMoney cmd=gsCmd as UEGSS2CGetHostMoney;
        UEHostTreasure host=UEGlobal.GetHostTreasure();
        if (host!=null) {
            host.Money=cmd.amount;
            host.MoneyCapacity=cmd.capacity;
        }
        return 0;
    }

    public static int On_GSCmd_HOST_EXP (UEGSCmd gsCmd)
    {
        UEGSS2CHostExp cmd=gsCmd as UEGSS2CHostExp;
        UEHostPlayer host=UEGlobal.GetHostPlayer();
        var taskMan=UEGlobal.GetHostTaskMan();
        // While the task manager reports that task UI cannot refresh, the handler returns 2 before
        // touching any value, so this command's experience is not applied. A missing task manager
        // does not block the update.
        if (taskMan!=null && !taskMan.canRefreshTaskUI)
            return 2;
        if (host!=null && host.ExtProp!=null) {
            host.ExtProp.exp=cmd.exp;
            host.StoreExp=cmd.storeExp;
        }
        // The menu's experience display is refreshed only while the dialog is shown, even if there
        // was no host to update.
        DlgMainMenu dlgPtr=UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (dlgPtr!=null && dlgPtr.IsShow())
            dlgPtr.DisplayExp();

        return 0;
    }

    public static void RegistGSCmdInfo (UEGSCmdHandler handler)
    {
        // A null handler registers nothing. Each call maps one protocol id, cast to int, to one of
        // the eleven handlers above.
        if (handler==null)
            return;

        handler.RegisterCmdHandler((int)GS_PROTOCAL.PLAYER_INFO, On_GSCmd_PLAYER_INFO);
        handler.RegisterCmdHandler((int)GS_PROTOCAL.PLAYER_INFO_LIST, On_GSCmd_PLAYER_INFO_LIST);
        handler.RegisterCmdHandler((int)GS_PROTOCAL.SELF_INFO, On_GSCmd_SELF_INFO);
        handler.RegisterCmdHandler((int)GS_PROTOCAL.PLAYER_ENTER_SLICE, On_GSCmd_PLAYER_ENTER_SLICE);
        handler.RegisterCmdHandler((int)GS_PROTOCAL.PLAYER_ENTER_WORLD, On_GSCmd_PLAYER_ENTER_WORLD);
        handler.RegisterCmdHandler((int)GS_PROTOCAL.PLAYER_INFO_00, On_GSCmd_PLAYER_INFO_0);
        handler.RegisterCmdHandler((int)GS_PROTOCAL.NPC_INFO_00, On_GSCmd_NPC_INFO_0);
        handler.RegisterCmdHandler((int)GS_PROTOCAL.SELF_INFO_00, On_GSCmd_SELF_INFO_0);
        handler.RegisterCmdHandler((int)GS_PROTOCAL.GET_HOST_MONEY, On_GSCmd_HOST_MONEY);
        handler.RegisterCmdHandler((int)GS_PROTOCAL.HOST_EXP, On_GSCmd_HOST_EXP);
        handler.RegisterCmdHandler((int)GS_PROTOCAL.SERVER_STAGE_CHATNGE, On_GSCmd_SERVER_STAGE_CHANGE);

    }
}
