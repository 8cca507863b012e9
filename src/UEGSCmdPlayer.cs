/*
 * Handles server-to-client messages about players: each static handler casts the generic UEGSCmd
 * to its concrete message type, finds the affected player or players through UEGlobal, and updates
 * their state. That state covers bit flags in States, level, fight power, titles, league, marriage
 * and camp, and each handler then refreshes whichever managers and dialogs happen to exist. Many
 * handlers branch on whether the id is the host player's. The host gets visual feedback such as
 * effects, progress bars, tips and dialogs, while other players only get model and state updates.
 * The handlers keep no state of their own; everything shared lives in UEGlobal managers, and a
 * player that is not found locally is skipped. RegistGSCmdPlayer binds every handler to its
 * command id, and every handler returns ERR_SUCCESS except the level-up handler's ERR_QUEUE path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using BelraVex;

/// <summary>
/// 角色相关服务器消息处理
/// </summary>
public class UEGSCmdPlayer
{
    /// <summary>
    /// 玩家死亡
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x0016
    public static int On_GSCmd_PLAYER_DIED(UEGSCmd gsCmd)
    {
        // The as-cast yields null for any other message type and the field access below would then
        // throw, so the dispatcher must deliver only UEGSS2CPlayerDied under this command.
        UEGSS2CPlayerDied grsPlayerDied = gsCmd as UEGSS2CPlayerDied;

        // The dead player is looked up with GetElsePlayer and a second argument of 0. If no player
        // is found, nothing happens and success is still returned.
        UEElsePlayer pPlayer = UEGlobal.GetElsePlayer(grsPlayerDied.idPlayer, 0);
        if (pPlayer != null)
        {
            // Passes the killer id along so the player object can react to who killed it.
            pPlayer.Killed(grsPlayerDied.idKiller);
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 玩家复活
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x0018
    public static int On_GSCmd_PLAYER_REVIVE(UEGSCmd gsCmd)
    {
        // Relies on the dispatcher to route only UEGSS2CPlayerRevive here, as in the death
        // handler.
        UEGSS2CPlayerRevive grpPlayerRevive = gsCmd as UEGSS2CPlayerRevive;

        // The host is matched by id first. Any other id must also pass IsPlayerID before a lookup
        // is attempted, so ids that are not player ids fall through and are ignored.
        if (grpPlayerRevive.idPlayer == UEGlobal.GetHostPlayerID())
        {
            UEHostPlayer pHostPlayer = UEGlobal.GetHostPlayer();
            if (pHostPlayer != null)
            {
                //复活特效
                EffectParam effParam = new EffectParam();
                // A releasable effect is attached to the host's active entity before the revive
                // itself runs.
                effParam.Name = "Effect&Program&Prefabs&CHUANSONG00&CHUANSONG_LiKai00";
                effParam.CanRelease = true;
                UEGlobal.AddEntityEffect(pHostPlayer.GetActiveEntity(false), effParam);

                UEDungeon pPlayDungeon = UEGlobal.GetDungeon();
                // Inside the central-server BATTLE or CHAOS_WAR dungeons, the fight-power
                // manager's open type is left untouched. Everywhere else it is set to REVIVE with
                // the message's revive type, before Revive is called.
                if (UEGlobal.IsServerCentral() && pPlayDungeon != null
                    && (pPlayDungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.BATTLE
                    || pPlayDungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.CHAOS_WAR))
                {
                    //自己开启中心复活
                }
                else
                {
                    if (UEGlobal.GetFightPowerMan() != null)
                        UEGlobal.GetFightPowerMan().setOpenType(UEFightPowerMan.OpenType.REVIVE, grpPlayerRevive.sReviveType);
                }
                // The whole message is handed to Revive so the host object reads whatever fields
                // it needs. This runs after the effect and the open-type update, and before the
                // revive dialog is closed.
                pHostPlayer.Revive(grpPlayerRevive);

                //关闭复活面板
                DlgRevive dlgRevive = UEGlobal.GetUIMan().GetDialog<DlgRevive>();
                // The revive dialog is closed only when it exists and is currently shown.
                if(dlgRevive != null && dlgRevive.IsShow())
                {
                    dlgRevive.Close();
                }
            }
        }
        else if (UENetDef.IsPlayerID(grpPlayerRevive.idPlayer))
        {
            // Other players are revived only if they are already loaded locally; unknown ids are
            // dropped silently.
            UEElsePlayer pPlayer = UEGlobal.GetElsePlayer(grpPlayerRevive.idPlayer, 0);
            if (pPlayer != null)
            {
                pPlayer.Revive(grpPlayerRevive);
            }
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 玩家升级
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x0021
    public static int On_GSCmd_LEVEL_UP(UEGSCmd gsCmd)
    {
        // Same as-cast precondition as the death and revive handlers.
        UEGSS2CLevelUp grsLevelUp = gsCmd as UEGSS2CLevelUp;

        UEHostPlayer pPlayer = UEGlobal.GetHostPlayer();
        // Only the host's own level-up is processed. A level-up for any other id skips the whole
        // block and returns success with no effect.
        if (grsLevelUp.idPlayer == pPlayer.CID)
        {
            UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();
            // When a task manager exists but is flagged as unable to refresh its UI, the handler
            // returns ERR_QUEUE before any effect, red point or level change, so nothing of this
            // level-up is applied on this pass.
            if (null != hostTaskMan && !hostTaskMan.canRefreshTaskUI)
            {
                return (int)UEGSCmdRet.ERR_QUEUE;
            }
            //升级特效
            EffectParam effParam = new EffectParam();
            effParam.Name = "Effect&CommonEffect&BUFF&Prefabs&PLAY_ShengJi";
            effParam.CanRelease = true;
            UEGlobal.AddEntityEffect(pPlayer.GetActiveEntity(false), effParam);

            // GetNewOpen receives the old level, still held in pPlayer.Level, and the new level
            // from the message. This block must therefore run before pPlayer.Level is overwritten
            // below.
            if (UEGlobal.GetRedPointMan() != null && UEGlobal.GetActivityMan() != null)
            {
                //更新活动表
                UEGlobal.GetActivityMan().SetNewActivityRedPoint(UEGlobal.GetActivityMan().GetNewOpen(pPlayer.Level, grsLevelUp.LV, ACTIVITY_PARENT_TYPE.NORMAL));
                // The activity red point is shown when the manager's RedPointActivity list is
                // non-empty after the update, and hidden otherwise.
                UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.Activity, UEGlobal.GetActivityMan().RedPointActivity.Count > 0 ? true : false);

                //更新pvp活动表
                UEGlobal.GetActivityMan().SetNewPVPActivityRedPoint(UEGlobal.GetActivityMan().GetNewOpen(pPlayer.Level, grsLevelUp.LV, ACTIVITY_PARENT_TYPE.PVP));
                // Same old-to-new level query as above, but for the PVP activity list and its own
                // red point.
                UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.PVPActivity, UEGlobal.GetActivityMan().RedPointPVPActivity.Count > 0 ? true : false);
            }
            //根据等级配置开关判断是否显示红点
            bool showBattleRP = true;
            bool showChaosWarRP = true;
            bool showHorcruxRP = true;
            // Only the first entry of the red-point level list is consulted. With a null or empty
            // list all three flags stay true, so the red-point checks further down never fire.
            List<UIDataRedPointLevel> tempLstRedPointLevel = UIDataUtil.GetLstRedPointLevel();

            if (tempLstRedPointLevel != null && tempLstRedPointLevel.Count > 0 && UEGlobal.IsLimited(tempLstRedPointLevel[0].battle_limit))
            {
                showBattleRP = false;
            }
            if (tempLstRedPointLevel != null && tempLstRedPointLevel.Count > 0 && UEGlobal.IsLimited(tempLstRedPointLevel[0].ChaosWar_limit))
            {
                showChaosWarRP = false;
            }
            if (tempLstRedPointLevel != null && tempLstRedPointLevel.Count > 0 && UEGlobal.IsLimited(tempLstRedPointLevel[0].horcrux_limit))
            {
                showHorcruxRP = false;
            }

            // From here on every call sees the new level: tweens, skill unlocks, lock checks, the
            // help event and the SDK reports all read it.
            pPlayer.Level = grsLevelUp.LV;

            if (UEGlobal.GetTipTweenMan() != null)
            {
                // Queues the level-up tip animation with an empty argument array.
                UEGlobal.GetTipTweenMan().AddTween(UETipTweenMan.TipTweenType.LvlUp, new object[0]);//通知tween升级播放动画
            }

            // This is the second half of the before/after comparison: the flag says the feature
            // was limited at the old level, and IsLimited is re-evaluated now that the level is
            // new.
            if (UEGlobal.GetRedPointMan() != null && !showBattleRP && tempLstRedPointLevel != null && tempLstRedPointLevel.Count > 0 && !UEGlobal.IsLimited(tempLstRedPointLevel[0].battle_limit))
            {
                UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.Battle, true);
            }
            if (UEGlobal.GetRedPointMan() != null && !showChaosWarRP && tempLstRedPointLevel != null && tempLstRedPointLevel.Count > 0 && !UEGlobal.IsLimited(tempLstRedPointLevel[0].ChaosWar_limit))
            {
                UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.ChaosWar, true);
            }
            if (UEGlobal.GetRedPointMan() != null && !showHorcruxRP && tempLstRedPointLevel != null && tempLstRedPointLevel.Count > 0 && !UEGlobal.IsLimited(tempLstRedPointLevel[0].horcrux_limit))
            {
                UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.Horcrux, true);
            }

            // 技能
            UESkillRuneMan tempSkillMan = UEGlobal.GetSkillRuneMan();
            if (null != tempSkillMan)
            {
                // Skill unlocking runs after the level update so it can use the new level.
                tempSkillMan.UnlockSkills();
            }

            //解除锁定
            UIUnlockMan.GetInstance().CheckLock();

            //助手
            if (null != UEGlobal.GetHelpMan())
            {
                // Fires the LEVEL open condition with the new level; the -1 and null arguments are
                // passed as shown.
                UEGlobal.GetHelpMan().OnHelpEvent((int)IA_OPEN_CONDITION.LEVEL, grsLevelUp.LV, -1, null);
            }

            //战力
            UEFightPowerMan fpMan = UEGlobal.GetFightPowerMan();
            if (fpMan != null)
            {
                // Calls SetCoolDownFightPower on the fight-power manager when it exists.
                fpMan.SetCoolDownFightPower();
            }

            //sdk
            SyraTixRun gameRun = UEGlobal.GetGameRun();
            // Role info goes to the channel SDK only when channel SDK use is enabled and the game
            // run object exists. Convert.ToByte throws OverflowException for a level above 255.
            if (UEGlobal.IsUseChannelSDK() && gameRun != null)
            {
                SDKMan.GetInstance().LoginRoleInfo(RoleInfoSendType.INFO_CHANGE,
                    gameRun.SelRoleInfo.id,
                    UEDataUtil.UnmarshalString(gameRun.SelRoleInfo.name),
                      Convert.ToByte(pPlayer.Level),
                      gameRun.SelRoleInfo.league_id,
                      string.Empty,
                      UETimeUtil.GetServerTimeStr()
                );
            }
            // ReportEvent is called on every host level-up, whether or not the channel SDK is in
            // use.
            SDKMan.GetInstance().ReportEvent(pPlayer.Level);
            // An analytics event is sent only for levels that IsIntegerGrade accepts. For level 30
            // the event name is "LevelUp30", with "LevelUp30" mapped to "30" in the dictionary
            // alongside the server, account and character entries.
            if (UEDistrictConf.IsIntegerGrade(pPlayer.Level))
            {
                string eventName = "LevelUp" + pPlayer.Level;
                Dictionary<string, string> dicEventValue = new Dictionary<string, string>();
                dicEventValue.Add(eventName, pPlayer.Level.ToString());

                // The server cluster id, character id and SDK uid are sent as strings under the
                // af_server, af_account and af_char keys. The keys are distinct, so Dictionary.Add
                // does not throw on duplicates.
                string serverId = UEGlobal.GetSession().curSever.ServerClusterId.ToString();
                string roleId = UEGlobal.GetSession().CharacterID.ToString();
                string userId = SDKMan.GetInstance().uid;
                dicEventValue.Add("af_server", serverId);
                dicEventValue.Add("af_account", userId);
                dicEventValue.Add("af_char", roleId);
                SDKMan.GetInstance().AnalyticsTask(eventName, dicEventValue);
            }

            UEPreviewPush previewPush = UEGlobal.GetPreviewPush();
            if (previewPush != null)
            {
                // Triggers the upgrade preview push with 0 as its second argument.
                previewPush.TriggerPush(UEPreviewPush.TRIGGER_TYPE.TRIGGER_UPGRADE, 0);
            }
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 开始医治濒死玩家
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x00C8
    public static int On_GSCmd_PLAYER_CURE_START(UEGSCmd gsCmd)
    {
        // A direct cast, unlike the as-casts above, throws InvalidCastException immediately if the
        // message has another type.
        UEGSS2CPlayerCureStart grsCureStart = (UEGSS2CPlayerCureStart)gsCmd;
        long doctorPlayerId = grsCureStart.idDoctor;
        long dyingPlayerId = grsCureStart.idDyingPlayer; 
        // Converts seconds to milliseconds for the player objects, e.g. 3 seconds becomes 3000;
        // the uint cast drops any fraction.
        uint useTime = (uint)(grsCureStart.use_time_in_sec * 1000);

        UEPlayer tempDyingPlayer = null;
        UEPlayer tempDoctorPlayer = null;

        // The dying and doctor players are each updated on their own, since either one may not be
        // loaded on this client.
        tempDyingPlayer = UEGlobal.GetPlayer(dyingPlayerId);
        if (tempDyingPlayer != null)
        {
            tempDyingPlayer.SetBeingCured(doctorPlayerId, useTime);
        }

        tempDoctorPlayer = UEGlobal.GetPlayer(doctorPlayerId);
        if (tempDoctorPlayer != null)
        {
            tempDoctorPlayer.SetCuringDying(dyingPlayerId, useTime);
        }

        long hostPlayerId = UEGlobal.GetHostPlayerID();
        // A cure progress bar is shown when the host is either the doctor or the patient. It is
        // given the original seconds value, not the milliseconds passed to the player objects.
        if (hostPlayerId == grsCureStart.idDoctor || hostPlayerId == grsCureStart.idDyingPlayer)
        {
            var progressMan = UEGlobal.GetProgerssMan();
            if (progressMan != null)
            {
                // Progress text comes from the PROGRESS_CURE string key; the bar runs from 0 to
                // use_time_in_sec.
                progressMan.Show(UEProgressMan.DlgProgressType.Operateing, 0, grsCureStart.use_time_in_sec, UEGlobal.GetString("PROGRESS_CURE"), true);
            }
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 停止医治濒死玩家
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x00C9
    public static int On_GSCmd_PLAYER_CURE_STOP(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerCureStop grsCureStop = (UEGSS2CPlayerCureStop)gsCmd;
        long doctorPlayerId = grsCureStop.idDoctor;
        long dyingPlayerId = grsCureStop.idDyingPlayer;

        long hostPlayerId = UEGlobal.GetHostPlayerID();
        // The host's progress bar is hidden first, whatever the stop reason.
        if (hostPlayerId == grsCureStop.idDoctor || hostPlayerId == grsCureStop.idDyingPlayer)
        {
            var progressMan = UEGlobal.GetProgerssMan();
            if (progressMan != null)
            {
                progressMan.Hide(UEProgressMan.DlgProgressType.Operateing);
            }
        }

        // The numeric reason is cast straight to the enum; values with no enum member match
        // neither branch below except the doctor-mismatch reset.
        UENetDef.CURE_STOP_REASON reasonType = (UENetDef.CURE_STOP_REASON)grsCureStop.reason;

        UEPlayer tempDyingPlayer = null;
        UEPlayer tempDoctorPlayer = null;

        tempDyingPlayer = UEGlobal.GetPlayer(dyingPlayerId);
        // If the message carries no positive doctor id, the doctor is taken from the id recorded
        // in the dying player's CureParam. For example, with idDoctor 0 and a recorded
        // idDoctorPlayer of 1234, player 1234 has its curing stopped.
        if (doctorPlayerId > 0)
        {
            tempDoctorPlayer = UEGlobal.GetPlayer(doctorPlayerId);
        }
        else if (tempDyingPlayer != null)
        {
            tempDoctorPlayer = UEGlobal.GetPlayer(tempDyingPlayer.CureParam.idDoctorPlayer);
        }
        if (tempDoctorPlayer != null)
        {
            // The doctor always stops curing, whatever the reason.
            tempDoctorPlayer.StopCuringDying();
        }

        // Only ENOUGH_TIMEUP ends the cure as completed: the patient's cure state is stopped and
        // its FSM is told the dying state changed.
        if (reasonType == UENetDef.CURE_STOP_REASON.ENOUGH_TIMEUP)//因时间达到而停止，角色由濒死变为正常状态
        {
            if (tempDyingPlayer != null)
            {
                tempDyingPlayer.StopBeingCured();
                //如果是人物则更改站立播放状态
                if (tempDyingPlayer.IsHostPlayer())
                {
                    // The host and other players keep separate FSM types, so each one is notified
                    // through its own cast.
                    UEHostPlayer hostPlayer = tempDyingPlayer as UEHostPlayer;
                    if (hostPlayer != null && hostPlayer.FSM != null)
                    {
                        hostPlayer.FSM.OnDyingStateChanged();
                    }
                }
                else
                {
                    UEElsePlayer elsePlayer = tempDyingPlayer as UEElsePlayer;
                    if (elsePlayer != null && elsePlayer.FSM != null)
                    {
                        elsePlayer.FSM.OnDyingStateChanged();
                    }
                }
            }
        }
        else if (tempDyingPlayer != null && doctorPlayerId == tempDyingPlayer.CureParam.idDoctorPlayer)
        {
            //疗伤过程中发生异动使得医者停止对伤者的治疗行为，伤者恢复到被治疗前的状态
            tempDyingPlayer.CureParam.isBeingCured = false;
            // This branch runs only when the stopping doctor matches the one recorded on the
            // patient, so a stop from a different doctor cannot clear someone else's cure. Setting
            // -1 marks that no doctor is recorded.
            tempDyingPlayer.CureParam.idDoctorPlayer = -1;
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 角色进入某种特殊状态
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x00CD
    public static int On_GSCmd_PLAYER_ENTER_SPEC_STATE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerEnterSpecState grsEnterSpecState = (UEGSS2CPlayerEnterSpecState)gsCmd;
        // Players not loaded locally are skipped entirely.
        UEPlayer tempPlayer = UEGlobal.GetPlayer(grsEnterSpecState.playerId);
        if (tempPlayer != null)
        {
            // State codes with no case here fall into default and change nothing.
            switch ((UENetDef.SPEC_STATE)grsEnterSpecState.state)
            {
                case UENetDef.SPEC_STATE.DYING:
                    {
                        // Setting the bit with OR is idempotent, so a duplicate enter message
                        // leaves States unchanged but still notifies the FSM.
                        tempPlayer.States |= (ulong)UEPlayerDef.PLAYER_STATES.DYING;

                        // Besides the FSM notification, the host also has its dying count raised
                        // in the instance time dialog if that dialog exists.
                        if (tempPlayer.IsHostPlayer())
                        {
                            UEHostPlayer hostPlayer = tempPlayer as UEHostPlayer;
                            if (hostPlayer != null && hostPlayer.FSM != null)
                            {
                                hostPlayer.FSM.OnDyingStateChanged();
                            }

                            DlgInstanceTime timeDlg = UEGlobal.GetUIMan().GetDialog<DlgInstanceTime>();
                            if (timeDlg != null)
                            {
                                // DyingTimeInc is called only on host enter messages, so a
                                // repeated DYING enter for the host calls it again.
                                timeDlg.DyingTimeInc();
                            }
                        }
                        else
                        {
                            UEElsePlayer elsePlayer = tempPlayer as UEElsePlayer;
                            if (elsePlayer != null && elsePlayer.FSM != null)
                            {
                                elsePlayer.FSM.OnDyingStateChanged();
                            }
                        }

                        break;
                    }
                case UENetDef.SPEC_STATE.FLOATING:
                    {
                        // The FLOATING bit is set, then the matching FSM is notified, as for
                        // DYING.
                        tempPlayer.States |= (ulong)UEPlayerDef.PLAYER_STATES.FLOATING;

                        if (tempPlayer.IsHostPlayer())
                        {
                            UEHostPlayer hostPlayer = tempPlayer as UEHostPlayer;
                            if (hostPlayer != null && hostPlayer.FSM != null)
                            {
                                hostPlayer.FSM.OnFloatingStateChanged();
                            }
                        }
                        else
                        {
                            UEElsePlayer elsePlayer = tempPlayer as UEElsePlayer;
                            if (elsePlayer != null && elsePlayer.FSM != null)
                            {
                                elsePlayer.FSM.OnFloatingStateChanged();
                            }
                        }

                        break;
                    }
                case UENetDef.SPEC_STATE.LEAGUE_WAR:
                    {
                        // The league-war state only sets a bit; no FSM or UI is notified.
                        tempPlayer.States |= (ulong)UEPlayerDef.PLAYER_STATES.ST_LWAR;
                        break;
                    }
                case UENetDef.SPEC_STATE.DART:
                    {
                        // DART sets the DARTING bit and also makes the player follow the id in the
                        // message's param field.
                        tempPlayer.States |= (ulong)UEPlayerDef.PLAYER_STATES.DARTING;

                        // The param is cast to uint for SetFollowing; leaving the state later
                        // calls SetFollowing(0).
                        tempPlayer.SetFollowing((uint)grsEnterSpecState.param);
                        break;
                    }
                case UENetDef.SPEC_STATE.COMBAT:
                    {
                        // Combat is tracked only for non-host players that have an out-of-fighting
                        // counter; the host and players without a counter are ignored.
                        if (tempPlayer.IsElsePlayer() && tempPlayer.CntOutOfFighting != null)
                        {
                            UEElsePlayer pPlayer = (UEElsePlayer)tempPlayer;
                            if (pPlayer != null)
                            {
                                // The counter is reset and paused while combat lasts. Fighting is
                                // set, and the FSM notified, only on the transition from not
                                // fighting.
                                pPlayer.CntOutOfFighting.Reset(false);
                                pPlayer.CntOutOfFighting.pause = true;
                                if (!pPlayer.Fighting)
                                {
                                    pPlayer.Fighting = true;
                                    if (pPlayer.FSM != null)
                                    {
                                        pPlayer.FSM.OnFighingStateChanged();
                                    }
                                }
                            }
                        }
                        break;
                    }
                case UENetDef.SPEC_STATE.LEAGUE_WAR_SCORE:
                    {
                        tempPlayer.States |= (ulong)UEPlayerDef.PLAYER_STATES.ST_LWAR_SCORE;
                        break;
                    }
                default:
                    break;
            }
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 角色离开某种特殊状态
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x00CE
    public static int On_GSCmd_PLAYER_LEAVE_SPEC_STATE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerLeaveSpecState grsLeaveSpecState = (UEGSS2CPlayerLeaveSpecState)gsCmd;

        UEPlayer tempPlayer = UEGlobal.GetPlayer(grsLeaveSpecState.playerId);
        if (tempPlayer != null)
        {
            switch ((UENetDef.SPEC_STATE)grsLeaveSpecState.state)
            {
                case UENetDef.SPEC_STATE.DYING:
                    {
                        // 角色离开濒死状态，就停止治疗过程
                        tempPlayer.StopBeingCured();

                        // The cure is stopped before the DYING bit is cleared with AND NOT, so the
                        // player never keeps an active cure once it is no longer dying.
                        tempPlayer.States = tempPlayer.States & (~((ulong)UEPlayerDef.PLAYER_STATES.DYING));

                        if (tempPlayer.IsHostPlayer())
                        {
                            UEHostPlayer hostPlayer = tempPlayer as UEHostPlayer;
                            if (hostPlayer != null && hostPlayer.FSM != null)
                            {
                                hostPlayer.FSM.OnDyingStateChanged();
                            }
                        }
                        else
                        {
                            UEElsePlayer elsePlayer = tempPlayer as UEElsePlayer;
                            if (elsePlayer != null && elsePlayer.FSM != null)
                            {
                                elsePlayer.FSM.OnDyingStateChanged();
                            }
                        }

                        break;
                    }
                case UENetDef.SPEC_STATE.FLOATING:
                    {
                        // Clears only the FLOATING bit; other state bits are kept.
                        tempPlayer.States = (tempPlayer.States & (~((ulong)UEPlayerDef.PLAYER_STATES.FLOATING)));
                        if (tempPlayer.IsHostPlayer())
                        {
                            UEHostPlayer hostPlayer = tempPlayer as UEHostPlayer;
                            if (hostPlayer != null && hostPlayer.FSM != null)
                            {
                                hostPlayer.FSM.OnFloatingStateChanged();
                            }
                        }
                        else
                        {
                            UEElsePlayer elsePlayer = tempPlayer as UEElsePlayer;
                            if (elsePlayer != null && elsePlayer.FSM != null)
                            {
                                elsePlayer.FSM.OnFloatingStateChanged();
                            }
                        }
                        break;
                    }
                case UENetDef.SPEC_STATE.LEAGUE_WAR:
                    {
                        // Clears the league-war bit without any other side effect.
                        tempPlayer.States &= (~((ulong)UEPlayerDef.PLAYER_STATES.ST_LWAR));
                        break;
                    }
                case UENetDef.SPEC_STATE.DART:
                    {
                        tempPlayer.States &= (~((ulong)UEPlayerDef.PLAYER_STATES.DARTING));

                        // Clears the follow target that was set when DART was entered.
                        tempPlayer.SetFollowing(0);
                        break;
                    }
                case UENetDef.SPEC_STATE.COMBAT:
                    {
                        // On leaving combat the counter is reset and unpaused, so it starts
                        // counting again. Fighting itself is not cleared in this handler.
                        if (tempPlayer.IsElsePlayer() && tempPlayer.CntOutOfFighting != null)
                        {
                            tempPlayer.CntOutOfFighting.Reset(false);
                            tempPlayer.CntOutOfFighting.pause = false;
                        }
                        break;
                    }
                case UENetDef.SPEC_STATE.LEAGUE_WAR_SCORE:
                    {
                        // Clears the league-war score bit.
                        tempPlayer.States &= (~((ulong)UEPlayerDef.PLAYER_STATES.ST_LWAR_SCORE));
                        break;
                    }
                default:
                    break;
            }
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 角色开始采集
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x005b
    public static int On_GSCmd_PLAYER_GATHER_OP_START(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerGatherOpStart grsGatherOpStart = (UEGSS2CPlayerGatherOpStart)gsCmd;

        // The gather target is looked up with a second argument of 0; if the matter is not known
        // locally, nothing happens.
        UEMatter pMatter = UEGlobal.GetMatter(grsGatherOpStart.mid, 0);
        if (pMatter != null)
        {
            // The direct cast throws InvalidCastException if the found matter is not a
            // UEMatterMine.
            UEMatterMine pMine = (UEMatterMine)pMatter;
            if (pMine != null)
            {
                MINE_CONFIG mineConf = pMine.MineConf;
                // The mine's config supplies the gathering action passed to StartGatherOperation.
                UEPlayer pPlayer = UEGlobal.GetPlayer(grsGatherOpStart.pid, 0);
                if (pPlayer != null)
                {
                    pPlayer.StartGatherOperation(grsGatherOpStart.mid
                        , 2000
                        , mineConf.player_action);
                    // Only the host gets a gather progress bar. Its text comes from the mine
                    // config's progress_text_id, and a null or empty text selects the overload
                    // without a label.
                    if (pPlayer.CID == UEGlobal.GetHostPlayerID())
                    {
                        string progressText = UEGlobal.GetDataMan().GetTextByID(mineConf.progress_text_id);
                        var progressMan = UEGlobal.GetProgerssMan();
                        if (progressMan == null)
                        {
                        }
                        else if (string.IsNullOrEmpty(progressText))
                        {
                            progressMan.Show(UEProgressMan.DlgProgressType.Gather, 0, grsGatherOpStart.use_time_in_sec,  true);
                        }
                        else
                        {
                            progressMan.Show(UEProgressMan.DlgProgressType.Gather, 0, grsGatherOpStart.use_time_in_sec, progressText, true);
                        }
                    }
                }
            }
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 角色结束采集
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x005c
    public static int On_GSCmd_PLAYER_GATHER_OP_STOP(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerGatherOpStop grsGatherOpStop = (UEGSS2CPlayerGatherOpStop)gsCmd;

        UEPlayer pPlayer = UEGlobal.GetPlayer(grsGatherOpStop.pid, 0);
        if (pPlayer != null)
        {
            // Stops the gathering action on any player found; the progress bar is hidden only for
            // the host.
            pPlayer.StopGatherOperation();

            if (pPlayer.CID == UEGlobal.GetHostPlayerID())
            {
                var progressMan = UEGlobal.GetProgerssMan();
                if (progressMan != null)
                {
                    progressMan.Hide(UEProgressMan.DlgProgressType.Gather);
                }
            }
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 角色采集完成
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x005d
    public static int On_GSCmd_PLAYER_GATHER_END(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerGatherEnd grsGatherEnd = (UEGSS2CPlayerGatherEnd)gsCmd;

        UEPlayer pPlayer = UEGlobal.GetPlayer(grsGatherEnd.pid, 0);
        if (pPlayer != null)
        {
            // Same flow as the stop handler but calls EndGatherOperation, so finishing and
            // interrupting are kept apart.
            pPlayer.EndGatherOperation();

            if (pPlayer.CID == UEGlobal.GetHostPlayerID())
            {
                var progressMan = UEGlobal.GetProgerssMan();
                if (progressMan != null)
                {
                    progressMan.Hide(UEProgressMan.DlgProgressType.Gather);
                }
            }
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 角色切换皮肤的服务器返回消息，这时候通知切换皮肤
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x00d1 
    public static int On_GSCmd_PLAYER_SWITCH_SKIN_RE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerSwitchSkinRe grsSwitchSkinRe = (UEGSS2CPlayerSwitchSkinRe)gsCmd;

        UEPlayer pPlayer = UEGlobal.GetPlayer(grsSwitchSkinRe.player_id, 0);

        if (pPlayer != null)
        {
            // The skin is applied to the player first.
            pPlayer.SetNewSkin(grsSwitchSkinRe.skin_id);

            var demoMan = UEGlobal.GetDemoPlayerMan();
            // The demo player fetched with this fixed id is then given pPlayer.SkinID as read back
            // after SetNewSkin, whichever player changed skin. Nothing happens when the demo
            // manager or that demo player is missing.
            UEDemoPlayer demoPlayer = demoMan == null ? null : demoMan.GetDemoPlayer(29L);
            if (demoPlayer != null)
            {
                demoPlayer.SetNewSkin(pPlayer.SkinID);
            }
        }
        
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 开始按路径移动
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x61
    public static int On_GSCmd_PLAYER_PATHMOVE_START(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerPathmoveStart grsPathmoveStart = (UEGSS2CPlayerPathmoveStart)gsCmd;

        // The host starts a path move with the path and segment. Other players, found through
        // SeekOutElsePlayer, have the same segment set as their next one. Both set the PATH_MOVING
        // bit.
        if (grsPathmoveStart.pid == UEGlobal.GetHostPlayerID())
        {
            UEHostPlayer pHostPlayer = UEGlobal.GetHostPlayer();
            if (pHostPlayer != null)
            {
                pHostPlayer.StartPathMove(grsPathmoveStart.path_tid, grsPathmoveStart.path_segment);
                pHostPlayer.States |= (ulong)UEPlayerDef.PLAYER_STATES.PATH_MOVING;
            }
        }
        else
        {
            UEElsePlayer pPlayer = UEGlobal.SeekOutElsePlayer(grsPathmoveStart.pid);
            if (pPlayer != null)
            {
                pPlayer.SetPathMoveNextSeg(grsPathmoveStart.path_tid, grsPathmoveStart.path_segment);
                pPlayer.States |= (ulong)UEPlayerDef.PLAYER_STATES.PATH_MOVING;
            }
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 按路径移动分段完成
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x62
    public static int On_GSCmd_PLAYER_PATHMOVE_SEGMENT_END(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerPathmoveSegmentEnd grsPathmoveSegmentEnd = (UEGSS2CPlayerPathmoveSegmentEnd)gsCmd;

        // For the host, any path-move state currently running in its FSM is force-ended and the
        // PATH_MOVING bit is cleared. Nothing changes if the host or its FSM is missing.
        if (grsPathmoveSegmentEnd.pid == UEGlobal.GetHostPlayerID())
        {
            UEHostPlayer pHostPlayer = UEGlobal.GetHostPlayer();
            UEHostFSM tempHostFSM = pHostPlayer == null ? null : pHostPlayer.FSM;
            if (tempHostFSM != null)
            {
                // When the FSM's current state is not a path move, this returns null and only the
                // bit is cleared.
                UEHostStatePathMove pHostPathMoveState = tempHostFSM.GetCurStateAs_PathMove();
                if (pHostPathMoveState != null)
                {
                    pHostPathMoveState.ForceEndPathMove();
                }

                pHostPlayer.States = (pHostPlayer.States & (~((ulong)UEPlayerDef.PLAYER_STATES.PATH_MOVING)));
            }
        }
        else
        {
            UEElsePlayer pPlayer = UEGlobal.SeekOutElsePlayer(grsPathmoveSegmentEnd.pid);

            if (pPlayer != null)
            {
                // Other players are advanced to the following segment, e.g. an end of segment 2
                // sets segment 3 as next, before the PATH_MOVING bit is cleared.
                pPlayer.SetPathMoveNextSeg(grsPathmoveSegmentEnd.path_tid, grsPathmoveSegmentEnd.path_segment + 1);

                pPlayer.States = (pPlayer.States & (~((ulong)UEPlayerDef.PLAYER_STATES.PATH_MOVING)));
            }
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 玩家路径移动修正，注意由于pid不在playersInScreen中，并且也可能不在playersOutofScreen中，
    /// 所以最终情况下这里就pid不在修正范围内，丢弃掉无所谓
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x00000063 
    public static int On_GSCmd_PLAYER_PATHMOVE_CORRECT(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerPathmoveCorrect grsPathmoveCorrect = (UEGSS2CPlayerPathmoveCorrect)gsCmd;

        // Corrections are applied only to the host; corrections for any other id are dropped.
        if (grsPathmoveCorrect.pid == UEGlobal.GetHostPlayerID())
        {
            // Passes the path, segment and accumulated time to the host so it can realign its
            // movement.
            UEGlobal.GetHostPlayer().CorrectPathMove(grsPathmoveCorrect.path_tid, grsPathmoveCorrect.path_segment, grsPathmoveCorrect.time_acc);
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 玩家改名
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x00000080
    public static int On_GSCmd_PLAYER_RENAME(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerRename rsPlayerRename = (UEGSS2CPlayerRename)gsCmd;

        // Only a player found through GetElsePlayer is renamed; if none is found, the cache, head
        // text and SDK event are all skipped.
        UEElsePlayer pPlayer = UEGlobal.GetElsePlayer(rsPlayerRename.playerID, 0);
        if (pPlayer != null)
        {
            pPlayer.Name = rsPlayerRename.newName;
            // Each rename message raises RenameTime by one, so duplicate messages count twice.
            pPlayer.RenameTime++;
            if (UEGlobal.GetPlayerInfoCache() != null)
            {
                // The shared player-info cache is updated too, with true as the third argument, so
                // other UI that reads names from the cache sees the new one.
                UEGlobal.GetPlayerInfoCache().CachePlayerName(rsPlayerRename.playerID, rsPlayerRename.newName, true);
            }
            if (pPlayer.HeadDlgMan != null)
            {
                // Updates the name label above the player's head when a head-dialog manager
                // exists.
                pPlayer.HeadDlgMan.SetText(UEHeadDlgMan.HeadDlgType.Name, rsPlayerRename.newName);
            }
            SDKMan.GetInstance().LineSequentialEvent("NICKNAME_E", "INFLOW_SEQUENTIAL");
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 成就点
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_PLAYER_ACHIEVEMENTPOINT(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerAchievementPoint grsPlayerAchievementPoint = (UEGSS2CPlayerAchievementPoint)gsCmd;
        int addPoint = 0;
        UEPlayer tempPlayer = UEGlobal.GetPlayer(grsPlayerAchievementPoint.playerID);
        if (tempPlayer != null)
        {
            // The gain is the new total minus the stored one, e.g. 120 stored and 150 received
            // gives 30.
            addPoint = grsPlayerAchievementPoint.achievementPoint - tempPlayer.Achievement;
            // A tip is shown only for the host, only for a positive gain, and never on the first
            // sync, so the initial load of points raises no popup. Decreases and equal values
            // never show one.
            if (tempPlayer.IsHostPlayer() && addPoint > 0 && !tempPlayer.isFirstAchievementSyn)
            {
                DlgTipMan tipDlg = UEGlobal.GetUIMan().OpenDialog<DlgTipMan>(false);
                if (tipDlg != null)
                {
                    tipDlg.ShowAchievePointTip(addPoint);
                }
            }
            tempPlayer.Achievement = grsPlayerAchievementPoint.achievementPoint;
            // After any message the first-sync flag is false, so later increases do show the tip.
            tempPlayer.isFirstAchievementSyn = false;
        }

        // The adventure dialog is refreshed even when the player was not found.
        DlgAdventureMain tempDlgMain = UEGlobal.GetUIMan().GetDialog<DlgAdventureMain>();
        if (tempDlgMain != null)
        {
            tempDlgMain.RefreshAchievementPoint();
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 角色战斗力
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_SELF_POWER(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerFightValue grs = (UEGSS2CPlayerFightValue)gsCmd;
        UEFightPowerMan fpMan = UEGlobal.GetFightPowerMan();
        if (fpMan != null)
        {
            // Six per-category values are stored for the manager. The SKILL slot takes
            // skill_power_for_helper, while the total below sums skill_power.
            fpMan.mFightPower[UEFightPowerMan.FPType.EQUIP] = grs.equip_power;
            fpMan.mFightPower[UEFightPowerMan.FPType.SERVANT] = grs.servant_power;
            fpMan.mFightPower[UEFightPowerMan.FPType.GEM] = grs.gem_power;
            fpMan.mFightPower[UEFightPowerMan.FPType.SKILL] = grs.skill_power_for_helper;
            fpMan.mFightPower[UEFightPowerMan.FPType.WING] = grs.wing_power;
            fpMan.mFightPower[UEFightPowerMan.FPType.MOUNT] = grs.mount_power;
            // The difference list is rebuilt only after all six slots are written.
            fpMan.setFPDifferList();
        }

        UEPlayer pPlayer = UEGlobal.GetHostPlayer();
        // The host's total is updated only when both the host and the fight-power manager exist.
        if (pPlayer != null && fpMan != null)
        {
            // The total is the sum of ten components; e.g. self 1000, equip 500 and all others 0
            // gives 1500.
            int fightPower = grs.self_power + grs.equip_power + grs.servant_power + grs.gem_power + grs.skill_power + grs.mount_power + grs.wing_power + grs.horcrux_power + grs.military_power + grs.common_cultivate_power;
            // A change tween is skipped when the stored power is 0, such as before the first sync,
            // and when the value is unchanged.
            if (pPlayer.FightPower != 0 && pPlayer.FightPower != fightPower)
            {
                // No tween plays inside the home instance, or when the homeland or tween manager
                // is missing.
                UEHomeLandMan homeLandMan = UEGlobal.GetHomelandMan();
                //自家副本不走该逻辑
                if (homeLandMan != null && !homeLandMan.IsInHomeInstance() && UEGlobal.GetTipTweenMan() != null)
                {
                    //处理先战斗力变化特效判断，如果是降低，需要判断等级开放限制，注：战斗力降低是伴随着等级变化，取值二次判定级别，大于等于该级别才播表现
                    if (pPlayer.FightPower > fightPower)
                    {
                        UEClientSpecialConf specialConf = UEGlobal.GetClientSpecialConf();
                        if (specialConf != null)
                        {
                            // A decrease is shown only when the configured limit is positive and
                            // the host level reaches it. For example, with limit 40 a level-45
                            // host sees the tween and a level-35 host does not; with limit 0
                            // decreases are never shown.
                            int temp_Level = UEGlobal.GetHostPlayerLevel();
                            int temp_LevelLimit = specialConf.FightPowerDecShowLvLimit;

                            //条件判定,当前等级小于配置的等级限制，屏蔽掉此次战斗力变化表现
                            if (temp_Level >= temp_LevelLimit && temp_LevelLimit > 0)
                            {
                                UEGlobal.GetTipTweenMan().AddTween(UETipTweenMan.TipTweenType.FightPoint, new object[] { pPlayer.FightPower, fightPower });
                            }
                        }
                    }
                    else
                    {
                        // Increases always show the old and new values.
                        UEGlobal.GetTipTweenMan().AddTween(UETipTweenMan.TipTweenType.FightPoint, new object[] { pPlayer.FightPower, fightPower });
                    }
                }
            }
            // The new total is stored whether or not a tween played, so the next message compares
            // against it.
            pPlayer.FightPower = fightPower;
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 广播战力
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_BROAD_FIGHT_VALUE(UEGSCmd gsCmd)//0x0082
    {
        // The broadcast is accepted and ignored; its content is never read.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 入侵者状态
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0xed
    public static int On_GSCmd_PLAYER_INVADER_STATE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerInvaderState grs = (UEGSS2CPlayerInvaderState)gsCmd;
        UEPlayer player = UEGlobal.GetPlayer(grs.who);
        if (player != null)
        {
            // bState sets or clears the INVADER_STATE bit; a missing player is skipped.
            if (grs.bState)
            {
                player.States |= (ulong)UEPlayerDef.PLAYER_STATES.INVADER_STATE;
            }
            else
            {
                player.States &= ~(ulong)UEPlayerDef.PLAYER_STATES.INVADER_STATE;
            }
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 玩家解锁特效流光等级回复
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x96
    public static int On_GSCmd_PLAYER_UNLOCK_EFFECT_LV(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerUnlockEffectLVLRe grs = (UEGSS2CPlayerUnlockEffectLVLRe)gsCmd;

        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player != null)
        {
            // The host's maximum active effect level is set before the dialog is redrawn, so the
            // cells read the new value.
            player.SetMaxActiveEffectLv(grs.maxActiveEffectLV);
        }

        DlgFlash dlg = UEGlobal.GetUIMan().GetDialog<DlgFlash>();
        if (dlg != null)
        {
            // Every cell of the dialog's scroll view is re-rendered in index order, then the whole
            // dialog is refreshed.
            for (int i = 0; i < dlg._scrollView.GetCellCount(); i++)
            {
                dlg.UpdateScrollViewCell(dlg._scrollView.GetCell(i), i);
            }
            dlg.RefreshUI();
        }
        // The notify is shown on every reply, even when no host or dialog exists.
        UEGlobal.ShowNotify(UEGlobal.GetString("SKIN_EQUIP_GET"), DlgTipMan.MessageType.SPECIAL);
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 玩家切换特效流光等级回复
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x97
    public static int On_GSCmd_PLAYER_SWITCH_EFFECT_LV(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerSwitchEffectLVLRe grs = (UEGSS2CPlayerSwitchEffectLVLRe)gsCmd;

        UEPlayer player = UEGlobal.GetPlayer(grs.playerID);
        if (player != null)
        {
            // Applies the server's current effect level to any loaded player, not only the host.
            player.SetServerEffectLv(grs.curEffectLV);
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }


    /// <summary>
    /// PK等级改变
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_PK_Level_Notify(UEGSCmd gsCmd)//0x0083
    {
        UEGSS2CPK_LEVEL_NOTIFY grs = (UEGSS2CPK_LEVEL_NOTIFY)gsCmd;
        UEPlayer player = UEGlobal.GetPlayer(grs.roleId);
        if (player != null)
        {
            // Stores the PK level on any loaded player; no UI is refreshed.
            player.PKLevel = grs.pkLevel;
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// PK值改变
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_PK_Value_Notify(UEGSCmd gsCmd)//0x0084
    {
        UEGSS2CPK_VALUE_NOTIFY grs = (UEGSS2CPK_VALUE_NOTIFY)gsCmd;
        UEPlayer player = UEGlobal.GetPlayer(grs.roleId);
        if (player != null)
        {
            // The PK value is stored for any loaded player, but only the host's info dialog is
            // refreshed.
            player.PKValue = grs.pkValue;
            if (player.IsHostPlayer())
            {
                DlgHostInfo dlgHostInfo = UEGlobal.GetUIMan().GetDialog<DlgHostInfo>();
                if (dlgHostInfo != null)
                {
                    dlgHostInfo.RefreshPkValue();
                }
            }
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }
    /// <summary>
    /// 玩家军团信息变化
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    private static int On_GSCmd_League_info_Notify(UEGSCmd gsCmd) //0x00F2
    {
        UEGSS2CLeagueInfoNotify grs = (UEGSS2CLeagueInfoNotify)gsCmd;

        // Without a league manager the handler returns at once, so neither the player nor the info
        // cache is updated.
        if (UEGlobal.GetLeagueMan() == null)
        {
            return (int)UEGSCmdRet.ERR_SUCCESS;
        }

        UEPlayer player = UEGlobal.GetPlayer(grs.pid);
        if (player != null)
        {
            if(UEGlobal.GetPlayerInfoCache() != null)
            {
                // The cached player info is updated only if the player is also loaded in the
                // scene.
                UEPlayerInfo tempInfo = UEGlobal.GetPlayerInfoCache().GetPlayerInfo(grs.pid);
                if(tempInfo != null)
                {
                    tempInfo.leagueID = grs.league_id;
                }
            }
            // A league_id of 0 clears the league. A non-zero id is applied only if the manager
            // already knows that league; otherwise the player keeps its old league and rank.
            if (grs.league_id != 0)
            {
                var tempLeagueMan = UEGlobal.GetLeagueMan();
                UELeague league = tempLeagueMan == null ? null : tempLeagueMan.GetLeague(grs.league_id);

                if (league != null)
                {
                    player.SetLeague(league);
                    player.LeagueCaste = (LEAGUE_CASTES)grs.league_rank;
                    if(!league.IsBriefReady())
                    {
                        // When the league's brief is not ready, more league data is requested from
                        // the server.
                        tempLeagueMan.RequestElsePlayerLeague(grs.league_id);
                    }
                }
            }
            else
            {
                player.SetLeague(null);
            }

            if (player.IsHostPlayer())
            {
                // For the host, a league change re-checks whether the league-war task can be
                // received.
                UEPlayerUtil.CheckCanReceiveLeagueWarTask();
            }
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }
    /// <summary>
    /// 观察玩家
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    private static int On_GSCmd_Player_Prop(UEGSCmd gsCmd)//0x000000FB
    {
        UEGSS2CPlayerExtProp grs = (UEGSS2CPlayerExtProp)gsCmd;
        // This handler and the two other observe handlers each store their part in UEObserveMan.
        // Whichever part arrives last makes is_getAllInfo true and opens the observe dialog, so
        // arrival order does not matter.
        UEObserveMan.Get().setExtPropInfo(grs);
        if (UEObserveMan.Get().is_getAllInfo())
        {
            DlgObserveMain mDlgMain = UEGlobal.GetUIMan().OpenDialog<DlgObserveMain>(false);
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }
    /// <summary>
    /// 观察玩家
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    private static int On_GSCmd_Player_ObserveInfo(UEGSCmd gsCmd)//0x000000FC
    {
        UEGSS2CPlayerInfoForObserve grs = (UEGSS2CPlayerInfoForObserve)gsCmd;
        // The demo-player part of the observe data; the dialog opens only once all parts are
        // present.
        UEObserveMan.Get().setDemoPlayerInfo(grs);
        if (UEObserveMan.Get().is_getAllInfo())
        {
            DlgObserveMain mDlgMain = UEGlobal.GetUIMan().OpenDialog<DlgObserveMain>(false);
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }
    /// <summary>
    /// 封号列表
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    private static int On_GSCmd_PLAYER_TITLE_LIST(UEGSCmd gsCmd)
    {
        UEGSS2CTitleList rsl = (UEGSS2CTitleList)gsCmd;
        // The title manager takes in the whole list, then the title dialog is refreshed if open.
        UETitleMan.Get().getList(rsl);
        DlgAdventureName mDlg = UEGlobal.GetUIMan().GetDialog<DlgAdventureName>();
        if(mDlg!=null)
        {
            mDlg.UpdateView();
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 封号添加
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    private static int On_GSCmd_PLAYER_ADD_TITLE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerAddTitle rsl = (UEGSS2CPlayerAddTitle)gsCmd;
        // Adds one title through the manager, then refreshes the open title dialog.
        UETitleMan.Get().AddTitle(rsl);
        DlgAdventureName mDlg = UEGlobal.GetUIMan().GetDialog<DlgAdventureName>();
        if (mDlg != null)
        {
            mDlg.UpdateView();
        }
        
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 封号删除
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    private static int On_GSCmd_PLAYER_DEL_TITLE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerDelTitle rsl = (UEGSS2CPlayerDelTitle)gsCmd;
        // Removes one title through the manager, then refreshes the open title dialog.
        UETitleMan.Get().DeleteTitle(rsl);
        DlgAdventureName mDlg = UEGlobal.GetUIMan().GetDialog<DlgAdventureName>();
        if (mDlg != null)
        {
            mDlg.UpdateView();
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }
    /// <summary>
    /// 封号改变
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    private static int On_GSCmd_PLAYER_CHANGE_TITLE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerChangeTitle rsl = (UEGSS2CPlayerChangeTitle)gsCmd;
        UEPlayer player = UEGlobal.GetPlayer(rsl.who);
        if (player != null)
        {
            // The worn title is resolved through the title manager and stored on any loaded
            // player. Only the host also updates the manager's current title and the dialog.
            UETitleInfo title = UETitleMan.Get().getTitleInfo(rsl.title);
            player.mTitleInfo = title;
            if (rsl.who == UEGlobal.GetHostPlayerID())
            {
                UETitleMan.Get().setCurTitle(rsl.title);
                DlgAdventureName mDlg = UEGlobal.GetUIMan().GetDialog<DlgAdventureName>();
                if (mDlg != null)
                {
                    mDlg.UpdateView();
                }
            }
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 婚车巡游
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0xB9
    private static int On_GSCmd_Player_Cruise_Start(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerCruiseStart rsl = (UEGSS2CPlayerCruiseStart)gsCmd;

        UEWeddingCarMan weddingCarMan = UEGlobal.GetWeddingCarMan();
        if (weddingCarMan != null)
        {
            // Passes bride, groom, start time and wedding index to the parade.
            weddingCarMan.Parade(rsl.BrideId, rsl.GroomId, rsl.StartTime, rsl.WeddingIndex);
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }
    /// <summary>
    /// 婚车巡游
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0xBA
    private static int On_GSCmd_Player_Cruise_Pos(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerCruisePos rsl = (UEGSS2CPlayerCruisePos)gsCmd;

        UEWeddingCarMan weddingCarMan = UEGlobal.GetWeddingCarMan();
        if (weddingCarMan != null)
        {
            // The position message calls Parade with the same four fields as the start message.
            weddingCarMan.Parade(rsl.BrideId, rsl.GroomId, rsl.StartTime, rsl.WeddingIndex);
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }
    /// <summary>
    /// 婚车巡游
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0xBB
    private static int On_GSCmd_Player_Cruise_End(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerCruiseEnd rsl = (UEGSS2CPlayerCruiseEnd)gsCmd;
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 交易中心 - 商店信息返回 - 不反悔
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0xBC
    private static int On_GSCmd_RANDOM_STORE_DATA(UEGSCmd gsCmd)
    {
        UEGSS2CRandomStoreData grsRandomStoreData = (UEGSS2CRandomStoreData)gsCmd;

        if (UEGlobal.GetExchangeRandomMan() != null)
        {
            // The store data is forwarded unchanged to the exchange random manager, if one exists.
            UEGlobal.GetExchangeRandomMan().On_GSCmd_RANDOM_STORE_DATA(grsRandomStoreData);
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 广播伴侣状态更改
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x10e
    private static int On_GSCmd_BROAD_BECOME_COUPLE(UEGSCmd gsCmd)
    {
        UEGSS2CBROADBECOMECOUPLE grsBroadBecomCouple = (UEGSS2CBROADBECOMECOUPLE)gsCmd;

        // Each broadcast is logged at error level with both ids and the status.
        BelraVex.UELogMan.LogError("On_GSCmd_BROAD_BECOME_COUPLE husband=" + grsBroadBecomCouple.husband
            + " wife=" + grsBroadBecomCouple.wife + " state=" + grsBroadBecomCouple.status, BelraVex.LoggerFile.LF_DEFAULT);

        UEPlayer pHusband = UEGlobal.GetPlayer(grsBroadBecomCouple.husband);
        UEPlayer pWife = UEGlobal.GetPlayer(grsBroadBecomCouple.wife);

        if (pHusband != null)
        {
            // Husband and wife are updated independently. MAR_S_NONE sets SpouseId to 0, and any
            // other status points each side at the other's id.
            pHusband.MarriageState = (UEPlayerDef.MARRIAGE_STATE)grsBroadBecomCouple.status;
            if (pHusband.MarriageState == UEPlayerDef.MARRIAGE_STATE.MAR_S_NONE)
            {
                pHusband.SpouseId = 0;

            }
            else
            {
                pHusband.SpouseId = grsBroadBecomCouple.wife;
            }
        }
        if (pWife != null)
        {
            pWife.MarriageState = (UEPlayerDef.MARRIAGE_STATE)grsBroadBecomCouple.status;
            if (pWife.MarriageState == UEPlayerDef.MARRIAGE_STATE.MAR_S_NONE)
            {
                pWife.SpouseId = 0;
            }
            else
            {
                pWife.SpouseId = grsBroadBecomCouple.husband;
            }
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 玩家阵营变更
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //UMsg_S2C_PlayerInfoChangeBroadcast
    private static int On_GSCmd_PLAYER_INFO_CHANGE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerInfoChange grsPlayerInfoChange = (UEGSS2CPlayerInfoChange)gsCmd;

        UEPlayer pPlayer = UEGlobal.GetPlayer(grsPlayerInfoChange.roleId);
        if (pPlayer != null)
        {
            // The faction value is stored as the player's camp mask after a uint cast.
            pPlayer.CampMask = (uint)grsPlayerInfoChange.faction;
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 角色分配阵营
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //OnCampWarSelfInfoReceived(int camp_index);
    private static int On_GSCmd_CAMP_WAR_SELF_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CCampWarSelfInfo grsCampWarSelfInfo = (UEGSS2CCampWarSelfInfo)gsCmd;

        UECampBattleMan.CAMP_ENUM camp = UECampBattleMan.CAMP_ENUM.NONE_CAMP;
        // camp_index 0 maps to CAMP_A, 1 to CAMP_B, and any other value leaves NONE_CAMP.
        if (grsCampWarSelfInfo.camp_index == 0)
        {
            camp = UECampBattleMan.CAMP_ENUM.CAMP_A;
        }
        if (grsCampWarSelfInfo.camp_index == 1)
        {
            camp = UECampBattleMan.CAMP_ENUM.CAMP_B;
        }

        // The host's camp is set before any dialog swap.
        UECampBattleMan.SetHostCamp(UEGlobal.GetHostPlayer(), camp);
        // With no camp, an open camp dialog is replaced by the join dialog; with a camp, an open
        // join dialog is replaced by the camp dialog. Nothing opens if the other dialog was not
        // present.
        if (UECampBattleMan.CAMP_ENUM.NONE_CAMP == camp)
        {
            var joinCampDlg = UEGlobal.GetUIMan().GetDialog<DlgTheCamp>();
            if (joinCampDlg != null)
            {
                UEGlobal.GetUIMan().CloseDialog<DlgTheCamp>();
                UEGlobal.GetUIMan().OpenDialog<DlgJoinTheCamp>(false);
            }
        }
        else
        {
            var campDlg = UEGlobal.GetUIMan().GetDialog<DlgJoinTheCamp>();
            if (campDlg != null)
            {
                UEGlobal.GetUIMan().CloseDialog<DlgJoinTheCamp>();
                UEGlobal.GetUIMan().OpenDialog<DlgTheCamp>(false);
            }
        }
        
        
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 玩家切换武学返回
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x14f
    private static int On_GSCmd_SWITCH_PROF_RE(UEGSCmd gsCmd)
    {
        // The reply is accepted without reading it.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }
    /// <summary>
    /// 心魔转换
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    //0x153
    private static int On_GSCmd_GEM_CONVERT_RE(UEGSCmd gsCmd)
    {
        // The reply is accepted without reading it.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }
    /// <summary>
    /// 玩家军衔变化通知
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_MILITARY_TITLE_CHANGE(UEGSCmd gsCmd)//0x016f
    {
        UEGSS2CMilitaryTitleChange msg = (UEGSS2CMilitaryTitleChange)gsCmd;
        UEPlayer player = UEGlobal.GetPlayer(msg.playerID);
        if (player != null)
        {
            // Both rank levels are stored on any loaded player; no UI is refreshed.
            player.MilitaryTitleBigLevel = msg.military_big_level;
            player.MilitaryTitleSmallLevel = msg.military_small_level;
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 玩家装备详细属性
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    private static int On_GSCmd_Send_Detail_FightValue(UEGSCmd gsCmd)//0x017c
    {
        UEGSS2CSendDetailFightValue grs = (UEGSS2CSendDetailFightValue)gsCmd;
        // The detailed fight values are the third observe part; the dialog opens only once all
        // parts have arrived.
        UEObserveMan.Get().setFightValue(grs);
        if (UEObserveMan.Get().is_getAllInfo())
        {
            DlgObserveMain mDlgMain = UEGlobal.GetUIMan().OpenDialog<DlgObserveMain>(false);
        }

        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// 玩家基本属性基础值
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    private static int On_GSCmd_Self_Base_Prop(UEGSCmd gsCmd)//0x017d
    {
        UEGSS2CSelfBaseProp grs = (UEGSS2CSelfBaseProp)gsCmd;
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer != null)
        {
            // Base properties apply only to the host, and only when it exists.
            hostPlayer.SetBaseProp(grs);
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// Binds each command id to its handler. Private handlers can be registered because this method
    /// is inside the class. A null handler makes this a no-op.
    /// </summary>
    public static void RegistGSCmdPlayer(UEGSCmdHandler handler)
    {
        if (null == handler)
        {
            return;
        }
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_DIED, UEGSCmdPlayer.On_GSCmd_PLAYER_DIED);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_REVIVE, UEGSCmdPlayer.On_GSCmd_PLAYER_REVIVE);
        handler.RegisterCmdHandler((uint)GNET_CMD.LEVEL_UP, UEGSCmdPlayer.On_GSCmd_LEVEL_UP);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_CURE_START, UEGSCmdPlayer.On_GSCmd_PLAYER_CURE_START);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_CURE_STOP, UEGSCmdPlayer.On_GSCmd_PLAYER_CURE_STOP);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_ENTER_SPEC_STATE, UEGSCmdPlayer.On_GSCmd_PLAYER_ENTER_SPEC_STATE);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_LEAVE_SPEC_STATE, UEGSCmdPlayer.On_GSCmd_PLAYER_LEAVE_SPEC_STATE);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_GATHER_OP_START, UEGSCmdPlayer.On_GSCmd_PLAYER_GATHER_OP_START);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_GATHER_OP_STOP, UEGSCmdPlayer.On_GSCmd_PLAYER_GATHER_OP_STOP);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_GATHER_END, UEGSCmdPlayer.On_GSCmd_PLAYER_GATHER_END);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_SWITCH_SKIN_RE, UEGSCmdPlayer.On_GSCmd_PLAYER_SWITCH_SKIN_RE);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_PATHMOVE_START, UEGSCmdPlayer.On_GSCmd_PLAYER_PATHMOVE_START);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_PATHMOVE_SEGMENT_END, UEGSCmdPlayer.On_GSCmd_PLAYER_PATHMOVE_SEGMENT_END);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_PATHMOVE_CORRECT, UEGSCmdPlayer.On_GSCmd_PLAYER_PATHMOVE_CORRECT);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_RENAME ,  UEGSCmdPlayer.On_GSCmd_PLAYER_RENAME);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_ACHIEVEMENTPOINT, UEGSCmdPlayer.On_GSCmd_PLAYER_ACHIEVEMENTPOINT);//0x89
        handler.RegisterCmdHandler((uint)GNET_CMD.SELF_POWER, UEGSCmdPlayer.On_GSCmd_SELF_POWER);
        handler.RegisterCmdHandler((uint)GNET_CMD.BROAD_FIGHT_VALUE, UEGSCmdPlayer.On_GSCmd_BROAD_FIGHT_VALUE);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_INVADER_STATE, UEGSCmdPlayer.On_GSCmd_PLAYER_INVADER_STATE);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_UNLOCK_EFFECT_LV, UEGSCmdPlayer.On_GSCmd_PLAYER_UNLOCK_EFFECT_LV);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_SWITCH_EFFECT_LV, UEGSCmdPlayer.On_GSCmd_PLAYER_SWITCH_EFFECT_LV);
        handler.RegisterCmdHandler((uint)GNET_CMD.PK_Level_Notify, UEGSCmdPlayer.On_GSCmd_PK_Level_Notify);//0x83
        handler.RegisterCmdHandler((uint)GNET_CMD.PK_Value_Notify, UEGSCmdPlayer.On_GSCmd_PK_Value_Notify); //0x84
        handler.RegisterCmdHandler((uint)GNET_CMD.League_info_Notify, UEGSCmdPlayer.On_GSCmd_League_info_Notify);//0xF2
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_PROP, UEGSCmdPlayer.On_GSCmd_Player_Prop);//0xFB
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_OB_INFO, UEGSCmdPlayer.On_GSCmd_Player_ObserveInfo);//0xFC 
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_TITLE_LIST, UEGSCmdPlayer.On_GSCmd_PLAYER_TITLE_LIST);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_ADD_TITLE, UEGSCmdPlayer.On_GSCmd_PLAYER_ADD_TITLE);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_DEL_TITLE, UEGSCmdPlayer.On_GSCmd_PLAYER_DEL_TITLE);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_CHANGE_TITLE, UEGSCmdPlayer.On_GSCmd_PLAYER_CHANGE_TITLE);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_CRUISE_START, UEGSCmdPlayer.On_GSCmd_Player_Cruise_Start);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_CRUISE_POS, UEGSCmdPlayer.On_GSCmd_Player_Cruise_Pos);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_CRUISE_END, UEGSCmdPlayer.On_GSCmd_Player_Cruise_End);
        handler.RegisterCmdHandler((uint)GNET_CMD.RANDOM_STORE_DATA, UEGSCmdPlayer.On_GSCmd_RANDOM_STORE_DATA);
        handler.RegisterCmdHandler((uint)GNET_CMD.BROAD_BECOME_COUPLE, UEGSCmdPlayer.On_GSCmd_BROAD_BECOME_COUPLE);
        handler.RegisterCmdHandler((uint)GNET_CMD.PLAYER_INFO_CHANGE, UEGSCmdPlayer.On_GSCmd_PLAYER_INFO_CHANGE);
        handler.RegisterCmdHandler((uint)GNET_CMD.CAMP_WAR_SELF_INFO, UEGSCmdPlayer.On_GSCmd_CAMP_WAR_SELF_INFO);
        handler.RegisterCmdHandler((uint)GNET_CMD.SWITCH_PROF_RE, UEGSCmdPlayer.On_GSCmd_SWITCH_PROF_RE);
        handler.RegisterCmdHandler((uint)GNET_CMD.GEM_CONVERT_RE, UEGSCmdPlayer.On_GSCmd_GEM_CONVERT_RE);
        handler.RegisterCmdHandler((uint)GNET_CMD.MILITARY_TITLE_CHANGE, UEGSCmdPlayer.On_GSCmd_MILITARY_TITLE_CHANGE);
        handler.RegisterCmdHandler((uint)GNET_CMD.Send_Detail_FightValue, UEGSCmdPlayer.On_GSCmd_Send_Detail_FightValue);
        handler.RegisterCmdHandler((uint)GNET_CMD.Self_Base_Prop, UEGSCmdPlayer.On_GSCmd_Self_Base_Prop);
    }		
}
