/*
 * Shows a short-lived kill notice. Refresh reads one of five server kill messages, fills the kill
 * and rank labels and both portraits, may post the text to a chat channel, then restarts the
 * timers and plays the open tween group. Tick drives two counters in turn: after playTime
 * milliseconds CloseStart plays the close tween and sets isCloseStart, and after a further
 * animationClosetime milliseconds the panel closes itself. Refresh resets both counters and clears
 * isCloseStart, so a new message that arrives while the notice is closing cancels the pending
 * close and restarts the full display period. OnInit must run before Refresh, which uses the
 * counters without a null check.
 */
using UnityEngine;
using System.Text;
using ProtoTable;

public class DlgChaosBattleKill : DlgPanel
{
    /// <summary>
    /// Receives the formatted kill sentence; every case that writes it also posts the same text to
    /// chat, except the blood arena case.
    /// </summary>
    public UILabel killLabel;
    
    /// <summary>
    /// Shown with the victim's rank only for chaos war messages; every other message type hides it.
    /// </summary>
    public UILabel rankLabel;

    /// <summary>
    /// Killer portrait; hidden when the message carries a zero killer role id.
    /// </summary>
    public UISprite killHead;

    public UISprite victimHead;

    /// <summary>
    /// Tween group ids passed to UEUITools. The open group plays on each Refresh and the close
    /// group plays when the display period ends, and each start resets both groups first so they
    /// never play together.
    /// </summary>
    public int openGroupID = 0;

    public int closeGroupID = 1;

    /// <summary>
    /// Format strings whose {0} receives a name. SetColor picks attackNameColor when its flag is
    /// true and defenceNameColor otherwise, and the NGUI color and bold tags end by switching back
    /// to white.
    /// </summary>
    public string attackNameColor = "[c50000][b]{0}[/b][ffffff]";

    public string defenceNameColor = "[52b1e7][b]{0}[/b][ffffff]";

    /// <summary>
    /// Milliseconds from CloseStart to Close, which gives the close tween time to play; read once
    /// in OnInit, so later changes do not reach the counter.
    /// </summary>
    public int animationClosetime = 400;

    /// <summary>
    /// Milliseconds the notice stays up before the close tween starts; also read only in OnInit.
    /// </summary>
    public int playTime = 3000;

    /// <summary>
    /// Set by CloseStart and cleared by Refresh; gates the second counter so Close is timed from
    /// the start of the close tween, not from Refresh.
    /// </summary>
    private bool isCloseStart = false;

    private UECounter mStillConter = null;
    private UECounter mCloseCounter = null;

    /// <summary>
    /// Builds the two counters from the inspector periods and resets them. For example, playTime
    /// 3000 and animationClosetime 400 give a notice that closes about 3.4 seconds after the last
    /// Refresh.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();
        mCloseCounter = new UECounter();
        mCloseCounter.period = (uint)this.animationClosetime;
        mCloseCounter.Reset(false);

        mStillConter = new UECounter();
        mStillConter.period = (uint)this.playTime;
        mStillConter.Reset(false);
    }
    
    public void CloseStart()
	{
        // Both groups are reset before the close group plays, so a still-running open tween cannot
        // overlap it.
        UEUITools.ResetTween(gameObject, openGroupID, true);
        UEUITools.ResetTween(gameObject, closeGroupID, true);
        UEUITools.PlayTween(gameObject, closeGroupID, true);

        isCloseStart = true;
	}

    /// <summary>
    /// Adds the tick time to the display counter on every tick; when that counter reports its
    /// period has elapsed, it is reset and the close tween starts.
    /// </summary>
    protected override void Tick()
    {
        base.Tick();
        if (mStillConter != null)
        {
            if (mStillConter.IncCounter(UEGlobal.GetTickTime()))
            {
                mStillConter.Reset(false);
                CloseStart();
            }
        }
        // Counting begins only after CloseStart, so Close happens animationClosetime after the
        // close tween begins.
        if (isCloseStart == true && this.mCloseCounter != null)
        {
            if (this.mCloseCounter.IncCounter(UEGlobal.GetTickTime()))
            {
                this.mCloseCounter.Reset(false);
                this.Close();
            }
        }
    }
    
    /// <summary>
    /// The killer portrait is shown only for a non-zero killid, so a death with no killer shows
    /// just the victim; the victim portrait is always shown when its sprite is assigned. Both icons
    /// come from profession and gender through UEPlayerUtil.
    /// </summary>
    public void SetHeadPic(long killid, byte killProf, byte killGender, byte victimProf, byte victimGender)
	{
        if (killHead != null)
        {
            if (killid != 0)
            {
                killHead.active = true;
                UEUITools.SetSpriteName(killHead, UEPlayerUtil.GetHeadIcon(killProf, killGender));
            }
            else
            {
                killHead.active = false;
            }
        }

	    if (this.victimHead != null)
	    {
            victimHead.active = true;
	        UEUITools.SetSpriteName(this.victimHead, UEPlayerUtil.GetHeadIcon(victimProf, victimGender));
	    }
	}
    
    /// <summary>
    /// Wraps a name in attackNameColor when isEmeny is true, else in defenceNameColor. Callers pass
    /// faction == 0 as the flag, so a faction 0 name comes out as "[c50000][b]Name[/b][ffffff]".
    /// </summary>
    public string SetColor(string name, bool isEmeny)
	{
        string temp = string.Empty;
        if (isEmeny)
        {
            temp = string.Format(attackNameColor, name);
        }
        else
        {
            temp = string.Format(defenceNameColor, name);
        }
        return temp;
	}
    
    /// <summary>
    /// Casts the command to the message type that matches its idCmd, copies killer and victim
    /// profession and gender for the portraits, and builds the sentence from a localized template.
    /// Every case applies one rule: a non-zero killer id that differs from the victim id, with a
    /// non-empty killer name, uses the two-name template; anything else uses the accident template
    /// with only the victim name. A failed cast or missing data returns early, before the
    /// portraits, timers and tweens are touched, so the previous notice keeps running unchanged.
    /// </summary>
    public void Refresh(UEGSCmd warInfo)
    {
        // These defaults apply when no case matches. An unknown idCmd leaves the labels as they
        // were and hides the killer portrait because killid stays 0, but it still restarts the
        // timers and the open tween.
        string temp = string.Empty;
        long killid = 0;
        byte killProf = 0;
        byte killGender = 0;
        byte victimProf = 0;
        byte victimGender = 0;
        switch (warInfo.idCmd)
        {
            case UENetCmdType.UEGS_CMD_CHAOS_WAR_INFO:
                {
                    UEGSS2CChaosWarInfo chaosWarInfo = warInfo as UEGSS2CChaosWarInfo;
                    // A missing side aborts the whole refresh, because every line below reads both
                    // sides.
                    if (chaosWarInfo == null
                        || chaosWarInfo.victimInfo == null
                        || chaosWarInfo.killerInfo == null)
                    {
                        return;
                    }
                    killid = chaosWarInfo.killerInfo.roleId;
                    killProf = chaosWarInfo.killerInfo.prof;
                    killGender = chaosWarInfo.killerInfo.gender;
                    victimProf = chaosWarInfo.victimInfo.prof;
                    victimGender = chaosWarInfo.victimInfo.gender;
                    // Self-kills (killer equals victim), a zero killer id and a blank killer name
                    // all fall to the accident wording.
                    if (chaosWarInfo.killerInfo.roleId != 0
                        && chaosWarInfo.killerInfo.roleId != chaosWarInfo.victimInfo.roleId
                        && !string.IsNullOrEmpty(chaosWarInfo.killerInfo.name))
                    {
                        temp = string.Format(UEGlobal.GetString("CHAOS_WAR_INFO_LOSE"), chaosWarInfo.killerInfo.name, chaosWarInfo.victimInfo.name);
                    }
                    else
                    {
                        temp = string.Format(UEGlobal.GetString("CHAOS_WAR_INFO_LOSE_ACCIDENT"), chaosWarInfo.victimInfo.name);
                    }
                    if (this.rankLabel != null)
                    {
                        // Only this message type shows the rank label. Its text names the victim
                        // and the victim's rank and goes to the world channel, while the kill
                        // sentence goes to the battle channel.
                        string rank = string.Format(UEGlobal.GetString("CHAOS_WAR_INFO_RANK"), chaosWarInfo.victimInfo.name, chaosWarInfo.victimInfo.rank);
                        this.rankLabel.active = true;
                        this.rankLabel.text = rank;
                        UEGlobal.AddChatMessage(rank, UENetDef.ChatChannel.WORLD, -1, null);
                    }
                    if (this.killLabel != null)
                    {
                        this.killLabel.text = temp;
                        UEGlobal.AddChatMessage(temp, UENetDef.ChatChannel.BATTLE, -1, null);
                    }
                }
                break;
            case UENetCmdType.UEGS_CMD_BATTLE_KILL_INFO:
                {
	                UEGSS2CBattleKillInfo battleKillInfo = warInfo as UEGSS2CBattleKillInfo;
	                if (battleKillInfo == null)
	                {
	                    return;
	                }
	                killid = battleKillInfo.killerInfo.roleId;
                    killProf = battleKillInfo.killerInfo.prof;
                    killGender = battleKillInfo.killerInfo.gender;
                    victimProf = battleKillInfo.victimInfo.prof;
                    victimGender = battleKillInfo.victimInfo.gender;
	                if (battleKillInfo.killerInfo.roleId != 0
	                    && battleKillInfo.killerInfo.roleId != battleKillInfo.victimInfo.roleId
	                    && !string.IsNullOrEmpty(battleKillInfo.killerInfo.name))
	                {
                        // Both names are colored by faction, so in the two-name form each side's
                        // name gets its own color.
                        temp = string.Format(UEGlobal.GetString("ARENA_INFO_LOSE"),
                            SetColor(battleKillInfo.killerInfo.name, (battleKillInfo.killerInfo.faction == 0)), 
                            SetColor(battleKillInfo.victimInfo.name, (battleKillInfo.victimInfo.faction == 0)));
	                }
	                else
	                {
                        // This case also colors the victim's name in the accident form; the arena
                        // case below leaves it plain.
                        temp = string.Format(UEGlobal.GetString("ARENA_INFO_LOSE_ACCIDENT"), SetColor(battleKillInfo.victimInfo.name, (battleKillInfo.victimInfo.faction == 0)));
	                }
	                if (this.rankLabel != null)
	                {
	                    this.rankLabel.active = false;
	                }
	                if (this.killLabel != null)
	                {
	                    this.killLabel.text = temp;
                        UEGlobal.AddChatMessage(temp, UENetDef.ChatChannel.WORLD, -1, null);
	                }
                }
                break;
            case UENetCmdType.UEGS_CMD_PLAYER_TRANSFORM_KILL_INFO:
                {
                    UEGSS2CPlayerTransformKillInfo transformKillInfo = warInfo as UEGSS2CPlayerTransformKillInfo;
                    if (transformKillInfo == null)
                    {
                        return;
                    }
                    killid = transformKillInfo.killer.roleId;
                    killProf = transformKillInfo.killer.prof;
                    killGender = transformKillInfo.killer.gender;
                    victimProf = transformKillInfo.victim.prof;
                    victimGender = transformKillInfo.victim.gender;
                    if (transformKillInfo.killer.roleId != 0
                        && transformKillInfo.killer.roleId != transformKillInfo.victim.roleId
                        && !string.IsNullOrEmpty(transformKillInfo.killer.name))
                    {
                        // Transform kills use the arena templates with uncolored names.
                        temp = string.Format(UEGlobal.GetString("ARENA_INFO_LOSE"), transformKillInfo.killer.name, transformKillInfo.victim.name);
                    }
                    else
                    {
                        temp = string.Format(UEGlobal.GetString("ARENA_INFO_LOSE_ACCIDENT"), transformKillInfo.victim.name);
                    }
                    if (this.rankLabel != null)
                    {
                        this.rankLabel.active = false;
                    }
                    if (this.killLabel != null)
                    {
                        this.killLabel.text = temp;
                        UEGlobal.AddChatMessage(temp, UENetDef.ChatChannel.WORLD, -1, null);
                    }
                }
                break;
            case UENetCmdType.UEGS_CMD_ARENA_KILL_INFO:
                {
                    UEGSS2CArenaKillInfo battleKillInfo = warInfo as UEGSS2CArenaKillInfo;
                    if (battleKillInfo == null)
                    {
                        return;
                    }
                    killid = battleKillInfo.killerInfo.roleId;
                    killProf = battleKillInfo.killerInfo.prof;
                    killGender = battleKillInfo.killerInfo.gender;
                    victimProf = battleKillInfo.victimInfo.prof;
                    victimGender = battleKillInfo.victimInfo.gender;
                    if (battleKillInfo.killerInfo.roleId != 0
                        && battleKillInfo.killerInfo.roleId != battleKillInfo.victimInfo.roleId
                        && !string.IsNullOrEmpty(battleKillInfo.killerInfo.name))
                    {
                        temp = string.Format(UEGlobal.GetString("ARENA_INFO_LOSE"),
                            SetColor(battleKillInfo.killerInfo.name, (battleKillInfo.killerInfo.faction == 0)),
                            SetColor(battleKillInfo.victimInfo.name, (battleKillInfo.victimInfo.faction == 0)));
                    }
                    else
                    {
                        // The accident form here passes the raw victim name without SetColor.
                        temp = string.Format(UEGlobal.GetString("ARENA_INFO_LOSE_ACCIDENT"), battleKillInfo.victimInfo.name);
                    }
                    if (this.rankLabel != null)
                    {
                        this.rankLabel.active = false;
                    }
                    if (this.killLabel != null)
                    {
                        this.killLabel.text = temp;
                        UEGlobal.AddChatMessage(temp, UENetDef.ChatChannel.WORLD, -1, null);
                    }
                }
                break;
            case UENetCmdType.UEGS_CMD_BLOODARENA_KILL_INFO:
                {
                    // Either side of a blood arena kill may be an NPC. For an NPC the name comes
                    // from the monster table, and profession and gender come either from the
                    // packet or from the PVP ladder row linked through the blood arena config, so
                    // the portraits still get values.
                    UEGSS2CBloodArenaKillInfo battleKillInfo = warInfo as UEGSS2CBloodArenaKillInfo;
                    if (battleKillInfo == null)
                    {
                        return;
                    }

                    BLOOD_ARENA_CONFIG _config = UEBloodArenaMan.GetBloodArenaConfig();
                    PVPLADDER_CONFIG _config_pvp = UEDataUtil.GetPVPLadderConfig();
                    // Missing configs abort before the portraits or timers change, even when
                    // neither side is an NPC.
                    if (_config == null || _config_pvp == null)
                        return;
                    int[] pl_npc = _config.pl_NPC_tid;
                    int[] blood_npc = _config.blood_NPC_tid;
                    if (pl_npc == null || blood_npc == null)
                        return;

                    // The 0 defaults remain for an NPC whose name_len is neither 0 nor 1, or whose
                    // id has no ladder match; killerName stays null if the monster lookup fails.
                    byte killProfInfo = 0;
                    int killGenderInfo = 0;
                    string killerName = null;

                    byte victimProfInfo = 0;
                    int victimGenderInfo = 0;
                    string victimName = null;

                    if (UENetDef.IsNPCID(battleKillInfo.killer.roleid))
                    {
                        // Clearing the bit in ~0x0100000000000000L and truncating to int gives the
                        // id used both for the MONSTER_CONFIG lookup and for the blood_NPC_tid
                        // match.
                        int _tid = unchecked((int)(battleKillInfo.killer.roleid & (~0x0100000000000000L)));
                        DATA_TYPE _dataType;
                        ProtoTable.MONSTER_CONFIG _mItem = UEGlobal.GetDataMan().GetData((uint)_tid, ID_SPACE.ID_SPACE_CONFIG, out _dataType) as ProtoTable.MONSTER_CONFIG;
                        if (_mItem != null)
                        {
                            killerName = _mItem.name;
                        }
                        // name_len selects where profession and gender come from: 1 takes them
                        // from the packet, 0 maps them through the configs, and any other value
                        // keeps the defaults.
                        if (battleKillInfo.killer.name_len == 1)
                        {
                            killProfInfo = battleKillInfo.killer.prof;
                            killGenderInfo = battleKillInfo.killer.gender;
                        }
                        else if (battleKillInfo.killer.name_len == 0)
                        {
                            // blood_NPC_tid and pl_NPC_tid are parallel arrays, so the index of
                            // the matching blood id picks the shadow id. For example, blood {501,
                            // 502}, pl {9001, 9002} and _tid 502 give i = 1 and shadow 9002, and
                            // the ladder row with shadow_id 9002 supplies prof and gender. Neither
                            // scan breaks, so the last matching row wins, and a blood index past
                            // the end of pl_NPC_tid is skipped.
                            for (int i = 0; i < blood_npc.Length; i++)
                            {
                                if (blood_npc[i] == _tid)
                                {
                                    if (i >= 0 && i < pl_npc.Length)
                                    {
                                        int pl_shadow_id = pl_npc[i];
                                        for (int j = 0; j < _config_pvp.dataArray.Length; j++)
                                        {
                                            if (_config_pvp.dataArray[j].shadow_id == pl_shadow_id)
                                            {
                                                killProfInfo = (byte)_config_pvp.dataArray[j].prof;
                                                killGenderInfo = _config_pvp.dataArray[j].gender;
                                            }
                                        }
                                    }
                                }
                            }
                            
                        }
                    }
                    else
                    {
                        killProfInfo = battleKillInfo.killer.prof;
                        killGenderInfo = battleKillInfo.killer.gender;
                        killerName = battleKillInfo.killer.name;
                    }

                    // The victim is resolved the same way, with its own template id.
                    if (UENetDef.IsNPCID(battleKillInfo.victimplayer.roleid))
                    {
                        int _v_tid = unchecked((int)(battleKillInfo.victimplayer.roleid & (~0x0100000000000000L)));
                        DATA_TYPE _v_dataType;
                        ProtoTable.MONSTER_CONFIG _v_Item = UEGlobal.GetDataMan().GetData((uint)_v_tid, ID_SPACE.ID_SPACE_CONFIG, out _v_dataType) as ProtoTable.MONSTER_CONFIG;
                        if (_v_Item != null)
                        {
                            victimName = _v_Item.name;
                        }
                        if (battleKillInfo.victimplayer.name_len == 1)
                        {
                            victimProfInfo = battleKillInfo.victimplayer.prof;
                            victimGenderInfo = battleKillInfo.victimplayer.gender;
                        }
                        else if (battleKillInfo.victimplayer.name_len == 0)
                        {
                            for (int i = 0; i < blood_npc.Length; i++)
                            {
                                if (blood_npc[i] == _v_tid)
                                {
                                    if (i >= 0 && i < pl_npc.Length)
                                    {
                                        int pl_shadow_id = pl_npc[i];
                                        for (int j = 0; j < _config_pvp.dataArray.Length; j++)
                                        {
                                            if (_config_pvp.dataArray[j].shadow_id == pl_shadow_id)
                                            {
                                                victimProfInfo = (byte)_config_pvp.dataArray[j].prof;
                                                victimGenderInfo = _config_pvp.dataArray[j].gender;
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        victimProfInfo = battleKillInfo.victimplayer.prof;
                        victimGenderInfo = battleKillInfo.victimplayer.gender;
                        victimName = battleKillInfo.victimplayer.name;
                    }

                   
                    // killid keeps the full role id, so an NPC killer still shows a portrait.
                    killid = battleKillInfo.killer.roleid;
                    killProf = killProfInfo;
                    killGender = (byte)killGenderInfo;
                    victimProf = victimProfInfo;
                    victimGender = (byte)victimGenderInfo;
                    // The two-name check uses the resolved killerName, so an NPC killer with no
                    // monster entry falls to the accident wording.
                    if (battleKillInfo.killer.roleid != 0
                        && battleKillInfo.killer.roleid != battleKillInfo.victimplayer.roleid
                        && !string.IsNullOrEmpty(killerName))
                    {
                        temp = string.Format(UEGlobal.GetString("ARENA_INFO_LOSE"),
                            SetColor(killerName, (battleKillInfo.killer.faction == 0)),
                            SetColor(victimName, (battleKillInfo.victimplayer.faction == 0)));
                    }
                    else
                    {
                        // victimName is null if an NPC victim had no monster entry, and
                        // string.Format renders null as an empty string.
                        temp = string.Format(UEGlobal.GetString("ARENA_INFO_LOSE_ACCIDENT"), victimName);
                    }
                    if (this.rankLabel != null)
                    {
                        this.rankLabel.active = false;
                    }
                    // This case writes the label but posts nothing to chat.
                    if (this.killLabel != null)
                    {
                        this.killLabel.text = temp;
                    }
                }
                break;
        }
        // Runs for every message that gets this far, including an unknown idCmd.
        SetHeadPic(killid, killProf, killGender, victimProf, victimGender);

        // Restarting both counters and clearing isCloseStart gives each message the full playTime,
        // even if the previous notice was already closing.
        this.mCloseCounter.Reset(false);
        mStillConter.Reset(false);
        isCloseStart = false;
        // The close group is reset first, so its half-played state is cleared before the open
        // group replays.
        UEUITools.ResetTween(gameObject, closeGroupID, true);
		UEUITools.ResetTween(gameObject, openGroupID, true);
		UEUITools.PlayTween(gameObject, openGroupID, true);

    }
}
