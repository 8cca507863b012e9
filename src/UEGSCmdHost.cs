/*
 * Server-to-client game commands about the local host player are handled here. Each handler takes
 * a UEGSCmd and casts it to its concrete message type. It writes the carried values into host-side
 * managers reached through UEGlobal, such as player, treasure, mount, wing, skill, cooldown and
 * military-title state, and then refreshes whichever dialogs are currently open. RegistGSCmdHost
 * at the end binds the handlers to their S2C protocol ids on a UEGSCmdHandler, and that is how the
 * private handlers become reachable. Handlers return 0 on the normal path, and a few return 1, 2
 * or ERR_REQUEST_TRY when a manager is absent, the message targets another instance, or a sender's
 * name is not yet known.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using War.Item;

/// <summary>
/// Static container for the handlers. It keeps no state of its own: each handler reads and writes
/// shared state through UEGlobal, so it only has an effect when the relevant host objects and
/// dialogs already exist.
/// </summary>
public class UEGSCmdHost
{
    #region gsCmdCallback
    /// <summary>
    /// Forwards the host position notice to the running game, and for a reason of 0 also reports a
    /// field-play map-enter event to Growthy. The report uses the host level for both ULV and ULVS,
    /// and the instance id as the played stage.
    /// </summary>
    public static int On_GSCmd_NOTIFY_HOST_POS(UEGSCmd gsCmd)
    {
        UEGSS2CNotifyHostPos notifyHostPos = gsCmd as UEGSS2CNotifyHostPos;

        // The whole handler, including the Growthy report, is skipped when no game run is active,
        // so no analytics event is sent outside a running game.
        SyraTixRun game = UEGlobal.GetGameRun();
        if (game != null)
        {
            game.OnCmdHstGoto(notifyHostPos);


            // The comparison boxes a byte 0, so only a reason that is itself a byte with value 0
            // matches. Any non-zero reason moves the host without sending the play-end event.
            if (notifyHostPos.reason.Equals((Byte)0))
            {
                UEPlayEndParam param = new UEPlayEndParam();
                param.ULV = UEGlobal.GetHostPlayerLevel().ToString();
                param.ULVS = UEGlobal.GetHostPlayerLevel().ToString();
                param.PlayedStage = notifyHostPos.inst_id.ToString();
                param.LTG = GROWTHY_PLAYEND_TAG.MAP_ENTER.ToString();
                param.Mod = GROWTHY_PLAYEND_GMOD.FIELD_PLAY;
                UEGrowthyMan.SendGrowthyPlayEndEvent(param);
            }
        }

        return 0;
    }
    /// <summary>
    /// The command is cast but not used, so this message has no effect beyond returning 0.
    /// </summary>
    public static int On_GSCmd_NOTIFY_HOST_STOP_ATTACK(UEGSCmd gsCmd)
    {
        UEGSS2CHostStopAttack cmd = gsCmd as UEGSS2CHostStopAttack;
        return 0;
    }
    /// <summary>
    /// Marks the host as killed and, when the server will not revive the host automatically, opens
    /// the revive dialog labelled with the killer's name.
    /// </summary>
    public static int On_GSCmd_NOTIFY_HOST_DIED(UEGSCmd gsCmd)
    {
        UEGSS2CHostDied item = gsCmd as UEGSS2CHostDied;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // Killed receives both the killer id and the auto-revive flag, so the host object
            // learns of the death even when the revive dialog is not shown.
            host.Killed(item.idKiller, item.autoRevive);
        }

        if (!item.autoRevive)
        {
            string killer = string.Empty;
            // The killer id is looked up as an NPC first and as a player only if no NPC matches.
            // If neither exists locally, the dialog receives an empty name rather than null.
            UENPC npc = UEGlobal.GetNPCMan().GetNPC(item.idKiller, 0);

            if (npc != null)
            {
                killer = npc.Name;
            }
            else
            {
                UEPlayer player = UEGlobal.GetPlayerMan().GetPlayer(item.idKiller, 0);
                if (player != null)
                {
                    killer = player.Name;
                }
            }

            DlgRevive dlgRevive = UEGlobal.GetUIMan().OpenDialog<DlgRevive>();
            if (dlgRevive != null)
            {
                dlgRevive.SetName(killer);
            }
        }

        return 0;
    }
    /// <summary>
    /// Applies an experience gain. Reason-specific side effects run first, then the experience
    /// popup and the progress bar, and finally the stored total is increased according to expType.
    /// </summary>
    public static int On_GSCmd_RECEIVE_EXP(UEGSCmd gsCmd)
    {
        UEGSS2CReceiveExp item = gsCmd as UEGSS2CReceiveExp;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        // Task experience is passed on to the league activity manager together with the message's
        // param. Compensation experience instead triggers GetCompensation, and both checks are
        // independent ifs.
        if (item.reason == (int)UEGSCmd.ReceiveExpReason.TASK_EXP)
        {
            if (UEGlobal.GetLeagueActivityMan() != null)
            {
                UEGlobal.GetLeagueActivityMan().OnReceiveTaskExp(item.exp, item.param);
            }
        }

        if (item.reason == (int)UEGSCmd.ReceiveExpReason.COMPENSATE)
        {
            UEExpCompensationMan comspen = UEGlobal.GetExpCompensation();
            if (comspen != null)
            {
                comspen.GetCompensation();
            }
        }

        DlgCommonExp pop = UEGlobal.GetUIMan().OpenDialog<DlgCommonExp>();
        if (pop != null && host != null && host.ExtProp != null)
        {
            // The popup receives host.ExtProp.exp before the addition further down, so it sees the
            // pre-gain total. Moving the switch above this call would make the popup count the
            // gain twice.
            pop.ReceiveExp(item, host.ExtProp.exp, host.Level);
        }

        DlgExpProgress dlgExp = UEGlobal.GetUIMan().GetDialog<DlgExpProgress>();
        if (dlgExp != null)
        {
            // The progress bar is forced visible only when it is hidden and the popup's large-exp
            // animation is playing. Once is set so it is treated as a one-time show.
            if (!dlgExp.IsShow() && pop != null && pop._largeExp != null && pop._largeExp.IsPlaying)
            {
                dlgExp.Show();
                dlgExp.Once = true;
            }

            DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
            // The label in the main view is hidden whenever DlgMain is missing or not shown, even
            // if the progress bar itself was just made visible.
            if (dlgMain == null || !dlgMain.IsShow())
            {
                dlgExp.ShowLabelInMain(false);
            }
        }

        if (host != null && host.ExtProp != null)
        {
            // expType 0 adds to the host's live experience and expType 1 adds to StoreExp. Type 2,
            // or any other value, changes neither.
            switch (item.expType)
            {
                case 0:
                    // At or above the level cap, experience fills toward an exchange threshold. If
                    // the current amount is still below expMax and this gain reaches it, the
                    // full-exchange red point is raised. For example, 900 of 1000 plus 150 gives
                    // 1050, which is at least 1000, so the point appears. A host already at 900 of
                    // 1000 that gains 50 gets no red point.
                    if (host.Level >= UEGlobal.GetPlayerMaxLevelLimit())
                    {
                        long expCurrAdd;
                        long expMax;
                        UEPlayerUtil.GetExp(out expCurrAdd, out expMax);
                        if (expCurrAdd < expMax)
                        {
                            if (expCurrAdd + item.exp >= expMax)
                            {
                                UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.FullExpExchange, true);
                            }
                        }
                    }
                    host.ExtProp.exp += item.exp;
                    break;
                case 1:
                    host.StoreExp += item.exp;
                    break;
                case 2:
                    break;
            }
        }

        return 0;
    }
    /// <summary>
    /// Clears the host's selection by setting the selected target to id 0. The message's fields are
    /// not read.
    /// </summary>
    public static int On_GSCmd_UNSELECT(UEGSCmd gsCmd)
    {
        UEGSS2CUnselect item = gsCmd as UEGSS2CUnselect;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            host.SetSelTarget(0);
        }

        return 0;
    }
    /// <summary>
    /// Replaces the host's selected target with the id the server sent.
    /// </summary>
    public static int On_GSCmd_SELECT_TARGET(UEGSCmd gsCmd)
    {
        UEGSS2CSelectTarget item = gsCmd as UEGSS2CSelectTarget;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            host.SetSelTarget(item.idTarget);
        }

        return 0;
    }
    /// <summary>
    /// Applies a full snapshot of the host's extended properties. It first shows increase tips,
    /// then stores the new values, then updates revive state and the blood-arena death dialog.
    /// </summary>
    public static int On_GSCmd_Own_Ext_Prop(UEGSCmd gsCmd)
    {

        UEGSS2COwnExtProp item = gsCmd as UEGSS2COwnExtProp;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (null != host)
        {
            // This must run before OnMsgSetExtentProp, because it compares the host's current
            // values with the message. Once the snapshot is stored, every difference would be zero
            // and no tip would appear.
            HandlePlayerPropInc(item);
            host.OnMsgSetExtentProp(item);

            host.ShowRevive();

            UEBloodArenaMan ctrl = UEGlobal.GetBloodArenaMan();
            // Inside a blood-arena instance, a dead host always ends with the death dialog
            // visible. It is opened if it does not exist yet, or shown again if it exists but is
            // hidden.
            if (ctrl != null && ctrl.IsInBloodArenaInstance())
            {
                if (host.IsDead())
                {
                    DlgVision3V3Death dialogOb = UIManager.Instance.GetDialog<DlgVision3V3Death>();
                    if (dialogOb == null)
                    {
                        UIManager.Instance.OpenDialog<DlgVision3V3Death>(false);
                    }
                    else if (!dialogOb.IsShow())
                    {
                        dialogOb.Show();
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Builds the list of properties that rose between the stored host values and the incoming
    /// snapshot, and hands the list to the tip tween manager as one Prop tween.
    /// </summary>
    static void HandlePlayerPropInc(UEGSS2COwnExtProp cmd)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null || cmd == null)
        {
            return;
        }
        // While ExtProp is not yet initialised, the stored values are not a real baseline. No tips
        // are produced in that case, and diffTip of 0 suppresses them as well.
        if (!host.ExtProp.IsInited)
        {
            return;
        }
        if (cmd.diffTip == 0)
        {
            return;
        }

        // The AddProp calls run in a fixed order, and that order is the order in which the rising
        // properties appear in the tip list.
        List<DlgTipProp.PlayerPropInc> incList = new List<DlgTipProp.PlayerPropInc>();
        AddProp(incList, host.MaxHP, cmd.maxHp, "HOST_PROP_MAX_HP", true);
        // Damage is shown as two derived values, not as the raw low and high. The spread (high
        // minus low) goes under the HOST_PROP_DMG_HIGH key and the midpoint under
        // HOST_PROP_DMG_LOW. For example, 100–140 to 110–160 gives a spread rise of 10 (40 to 50)
        // and a midpoint rise of 15 (120 to 135).
        AddProp(incList, host.ExtProp.dmgHigh - host.ExtProp.dmgLow, cmd.dmgHigh - cmd.dmgLow, "HOST_PROP_DMG_HIGH", true);
        AddProp(incList, (host.ExtProp.dmgHigh + host.ExtProp.dmgLow) * 0.5f, (cmd.dmgHigh + cmd.dmgLow) * 0.5f, "HOST_PROP_DMG_LOW", true);
        // Indices 0 to 4 of the elemental damage, mastery and resistance arrays are paired with
        // the water, fire, wind, bright and dark keys, in that order.
        AddProp(incList, host.ExtProp.propDmg[0], cmd.propDmg[0], "HOST_PROP_DMG_WATER", true);
        AddProp(incList, host.ExtProp.propDmg[1], cmd.propDmg[1], "HOST_PROP_DMG_FIRE", true);
        AddProp(incList, host.ExtProp.propDmg[2], cmd.propDmg[2], "HOST_PROP_DMG_WIND", true);
        AddProp(incList, host.ExtProp.propDmg[3], cmd.propDmg[3], "HOST_PROP_DMG_BRIGHT", true);
        AddProp(incList, host.ExtProp.propDmg[4], cmd.propDmg[4], "HOST_PROP_DMG_DARK", true);
        AddProp(incList, host.ExtProp.def, cmd.def, "HOST_PROP_DEF", true);
        AddProp(incList, host.ExtProp.attack, cmd.attack, "HOST_PROP_ATTACK", true);
        AddProp(incList, host.ExtProp.armor, cmd.armor, "HOST_PROP_ARMOR", true);
        AddProp(incList, host.ExtProp.luckDmgRate, cmd.luckDmgRate, "HOST_PROP_LUCK_DMG_RATE", true);
        AddProp(incList, host.ExtProp.critRate, cmd.critRate, "HOST_PROP_CRIT_RATE", true);
        AddProp(incList, host.ExtProp.impairCritRate, cmd.impairCritRate, "HOST_PROP_IMPAIR_CRIT_RATE", true);
        AddProp(incList, host.ExtProp.critDmgRatio, cmd.critDmgRatio, "HOST_PROP_CRIT_DMG_RATIO", true);
        AddProp(incList, host.ExtProp.impairCritDmgRatio, cmd.impairCritDmgRatio, "HOST_PROP_IMPAIR_CRIT_DMG_RATIO", true);
        // The two regeneration entries are added with isSpeed true, index 1 before index 0, so the
        // tip list shows them in that order.
        AddProp(incList, host.ExtProp.hpGen[1], cmd.hpGen[1], "HOST_PROP_HP_GEN1", true, true);
        AddProp(incList, host.ExtProp.hpGen[0], cmd.hpGen[0], "HOST_PROP_HP_GEN0", true, true);
        // Mastery, resistance and the two attack mastery and resist values pass isInt false, so
        // AddProp marks them as percentages. The other entries are shown as plain numbers.
        AddProp(incList, host.ExtProp.master[0], cmd.master[0], "HOST_PROP_MATSTER_WATER", false);
        AddProp(incList, host.ExtProp.master[1], cmd.master[1], "HOST_PROP_MATSTER_FIRE", false);
        AddProp(incList, host.ExtProp.master[2], cmd.master[2], "HOST_PROP_MATSTER_WIND", false);
        AddProp(incList, host.ExtProp.master[3], cmd.master[3], "HOST_PROP_MATSTER_BRIGHT", false);
        AddProp(incList, host.ExtProp.master[4], cmd.master[4], "HOST_PROP_MATSTER_DARK", false);
        AddProp(incList, host.ExtProp.resist[0], cmd.resist[0], "HOST_PROP_RESIST_WATER", false);
        AddProp(incList, host.ExtProp.resist[1], cmd.resist[1], "HOST_PROP_RESIST_FIRE", false);
        AddProp(incList, host.ExtProp.resist[2], cmd.resist[2], "HOST_PROP_RESIST_WIND", false);
        AddProp(incList, host.ExtProp.resist[3], cmd.resist[3], "HOST_PROP_RESIST_BRIGHT", false);
        AddProp(incList, host.ExtProp.resist[4], cmd.resist[4], "HOST_PROP_RESIST_DARK", false);
        AddProp(incList, host.ExtProp.rout, cmd.rout, "HOST_PROP_ROUT", true);
        AddProp(incList, host.ExtProp.block, cmd.block, "HOST_PROP_BLOCK", true);
        AddProp(incList, host.ExtProp.impale, cmd.impale, "HOST_PROP_IMPALE", true);
        AddProp(incList, host.ExtProp.fortitude, cmd.fortitude, "HOST_PROP_FORTITUDE", true);
        AddProp(incList, host.ExtProp.strength, cmd.strength, "HOST_PROP_STRENGTH", true);
        AddProp(incList, host.ExtProp.agility, cmd.agility, "HOST_PROP_AGILITY", true);
        AddProp(incList, host.ExtProp.intelligence, cmd.intelligence, "HOST_PROP_INTELLIGENCE", true);
        AddProp(incList, host.ExtProp.belief, cmd.belief, "HOST_PROP_BELIEF", true);
        AddProp(incList, host.ExtProp.constitution, cmd.constitution, "HOST_PROP_CONSTITUTION", true);
        AddProp(incList, host.ExtProp.attack_master, cmd.attack_master, "HOST_PROP_ATTACK_MASTER", false);
        AddProp(incList, host.ExtProp.attack_resist, cmd.attack_resist, "HOST_PROP_ATTACK_RESISTER", false);
        // The list is created above and is never null. Only an empty list, meaning nothing rose,
        // skips the tween.
        if (incList == null || incList.Count <= 0)
        {
            return;
        }

        if (UEGlobal.GetTipTweenMan() != null)
        {
            UEGlobal.GetTipTweenMan().AddTween(UETipTweenMan.TipTweenType.Prop, incList);
        }
    }

    /// <summary>
    /// Appends one tip entry when newValue exceeds oldValue. The entry holds the difference, the
    /// localized name looked up from the key, a percent flag that is the inverse of isInt, and the
    /// speed flag. Equal or lower values add nothing, so a drop in a property never produces a tip.
    /// Comparison is done in float, so integer properties are converted before subtraction.
    /// </summary>
    public static void AddProp(List<DlgTipProp.PlayerPropInc> incList, float oldValue, float newValue, string name, bool isInt, bool isSpeed = false)
    {
        float inc = newValue - oldValue;
        if (inc <= 0)
        {
            return;
        }
        DlgTipProp.PlayerPropInc info = new DlgTipProp.PlayerPropInc();
        info.num = inc;
        info.name = UEGlobal.GetString(name);
        info.isPercent = !isInt;
        info.isSpeed = isSpeed;
        incList.Add(info);

    }


    /// <summary>
    /// Feeds the same skill data list to the user skill manager and to the passive, blood and
    /// league skill managers. Each is checked for null separately, so a missing manager does not
    /// stop the others from being initialised.
    /// </summary>
    public static int On_GSCmd_Host_Skill_Data(UEGSCmd gsCmd)
    {
        UEGSS2CHostSkillData item = gsCmd as UEGSS2CHostSkillData;

        UEHostUser host = UEGlobal.GetHostUser();
        if (host != null)
        {
            host.UserSkillMan.InitSkillMap(item.skillData);
        }

        UEPassiveSkillMan passiveMan = UEGlobal.GetPassiveSkillMan();
        if (passiveMan != null)
        {
            passiveMan.InitSkillMap(item.skillData);
        }
		
		UESkillBloodMan bloodMan = UEGlobal.GetSkillBloodMan();
		if (bloodMan != null)
		{
			bloodMan.InitSkillMap(item.skillData);
		}

        UESkillLeagueMan leagueMan = UEGlobal.GetSkillLeagueMan();
        if (leagueMan != null)
        {
            leagueMan.InitSkillMap(item.skillData);
        }

        return 0;
    }
    /// <summary>
    /// Handles the reply to a skill-learn request. Nothing happens unless ret is 0. On success it
    /// reports a Growthy item event, updates the skill tree, and then refreshes the passive-type or
    /// active-type skill views.
    /// </summary>
    public static int On_GSCmd_Host_Learn_Skill(UEGSCmd gsCmd)
    {
        UEGSS2CHostLearnSkill item = gsCmd as UEGSS2CHostLearnSkill;
        if (item.ret == 0)
        {
            UEHostUser host = UEGlobal.GetHostUser();

            if (host != null)
            {
                UEItemParam info;
                info = new UEItemParam();
                info.TAG = GROWTHY_ITEM_TAG.CHANGE;
                info.CAT = GROWTHY_ITEM_ICAT.SKILL;
                info.RSLT = GROWTHY_ITEM_RSLT.SUCCESS;
                info.RSN = GROWTHY_ITEM_RSN.G_UNLOCK_SKILL_TREE;
                info.ITEM_ID = item.skill_id.ToString();
                // The event counts one skill unlock. ILV is the level the server reports and ILV_S
                // is the skill's base level as the client knew it.
                info.ITEM_C = 1;
                info.ITEM_NM = "SKILL";
                info.ILV = item.real_level.ToString();
                // GetSkill is called before OnHostLearnSkill, so ILV_S holds the base level from
                // before this learn. A skill the host did not have yet reports "0".
                UESkill skill = host.UserSkillMan.GetSkill(item.skill_id);
                if (null != skill)
                {
                    info.ILV_S = skill.GetBaseLevel().ToString();
                }
                else
                {
                    info.ILV_S = "0";
                }
                UEGrowthyMan.SendGrowthyItemEvent(info);

                //update skill tree
                host.UserSkillMan.OnHostLearnSkill(item.skill_id, item.base_level);
            }

            SkillsMan skillMan = UEGlobal.GetSkillMan();
            if (skillMan != null)
            {
                // Each passive, blood and league manager's LearnSkillRe runs only inside its
                // dialog's null check. If a dialog does not exist, that manager is not told about
                // the learn by this handler.
                if (skillMan.IsPassiveSkill(item.skill_id))
                {
                    DlgSkillPassive dlgPassive = UEGlobal.GetUIMan().GetDialog<DlgSkillPassive>();
                    if (dlgPassive != null)
                    {
                        UEPassiveSkillMan passiveMan = UEGlobal.GetPassiveSkillMan();
                        if (passiveMan != null)
                        {
                            passiveMan.LearnSkillRe(item.skill_id, item.base_level);
                        }
                        dlgPassive.PlayUpgradeEffect(item.skill_id);
                        dlgPassive.UpdateShow();
                    }

                    DlgSkillBlood dlgBlood = UEGlobal.GetUIMan().GetDialog<DlgSkillBlood>();
                    if (dlgBlood != null)
                    {
                        UESkillBloodMan bloodMan = UEGlobal.GetSkillBloodMan();
                        if (bloodMan != null)
                        {
                            bloodMan.LearnSkillRe(item.skill_id, item.base_level);
                        }
                        dlgBlood.PlayUpgradeEffect(item.skill_id);
                        dlgBlood.UpdateShow();
                    }

                    DlgLeagueSkill dlgLeague = UEGlobal.GetUIMan().GetDialog<DlgLeagueSkill>();
                    if (null != dlgLeague)
                    {
                        UESkillLeagueMan leagueMan = UEGlobal.GetSkillLeagueMan();
                        if (null != leagueMan)
                        {
                            leagueMan.LearnSkillRe(item.skill_id, item.base_level);
                        }
                        dlgLeague.PlayUpgradeEffect(item.skill_id);
                        dlgLeague.UpdateShow(false);
                    }
                }
                else
                {
                    // Non-passive skills update the rune manager. The skill guide hint is set only
                    // when a skill is learned at base level 1 and the hint manager allows skill
                    // guidance.
                    UESkillRuneMan runeMan = UEGlobal.GetSkillRuneMan();
                    if (runeMan != null)
                    {
                        runeMan.LearnSkill(item.skill_id, item.base_level);
                    }
                    if (item.base_level == 1)
                    {
                        if (UEGlobal.GetHelpHintMan() != null && UEGlobal.GetHelpHintMan().CanGuideSkill)
                        {
                            UEGlobal.GetHelpHintMan().SetGuideSkill(item.skill_id);
                        }
                    }
                }

                // The active skill dialog is refreshed for both passive and non-passive skills, as
                // long as the skill manager exists.
                DlgSkillActive dlgActive = UEGlobal.GetUIMan().GetDialog<DlgSkillActive>();
                if (dlgActive != null)
                {
                    dlgActive.PlayUpgradeEffect(item.skill_id);
                    dlgActive.UpdateShow();
                }

            }
        }
        return 0;
    }
    /// <summary>
    /// Routes a stop-skill notice by the kind of object id. The host's own id is checked first,
    /// then ids that UENetDef classes as player ids go to other players, and NPC ids go to NPCs.
    /// Ids that match none are ignored.
    /// </summary>
    public static int On_GSCmd_Stop_Skill(UEGSCmd gsCmd)
    {
        UEGSS2CStopSkill item = gsCmd as UEGSS2CStopSkill;

        if (item.who == UEGlobal.GetHostPlayerID())
        {
            UEHostPlayer player = UEGlobal.GetHostPlayer();

            if (player != null)
            {
                player.OnGSCmdStopSkill(item);
            }
        }
        else if (UENetDef.IsPlayerID(item.who))
        {
            // The final false argument is passed to the lookup for both other players and NPCs,
            // and a null result simply drops the notice.
            UEElsePlayer player = UEGlobal.GetElsePlayer(item.who, 0, false);

            if (player != null)
            {
                player.OnGSCmdStopSkill(item);
            }
        }
        else if (UENetDef.IsNPCID(item.who))
        {
            UENPC npc = UEGlobal.GetNPC(item.who, 0, false);

            if (npc != null)
            {
                npc.OnGSCmdStopSkill(item);
            }
        }

        return 0;
    }
    /// <summary>
    /// Loads a batch of cooldowns. Entries 0 to count-1 of itemList are applied in order, each with
    /// its own remaining and maximum time. It returns 1 without applying anything when there is no
    /// host user or cooldown manager.
    /// </summary>
    public static int On_GSCmd_CoolDown_Data(UEGSCmd gsCmd)
    {
        UEGSS2CCoolDownData item = gsCmd as UEGSS2CCoolDownData;

        UEHostUser host = UEGlobal.GetHostUser();
        UEHostCoolTime coolTimeMan = (host != null) ? host.CoolTimeMan : null;
        if (coolTimeMan == null)
        {
            return 1;
        }
        for (int i = 0; i < item.count; i++)
        {
            UEGSS2CCoolDownData.item cooItem = item.itemList[i];
            coolTimeMan.SetCoolTime(cooItem.idx, cooItem.cdTime, cooItem.maxCDTime);
        }
        return 0;
    }
    /// <summary>
    /// Sets a single cooldown slot. The one cdTime value is passed as both the current and the
    /// maximum time, so the cooldown starts full. For example, cdTime 5000 yields 5000 of 5000.
    /// Returns 1 when no cooldown manager exists.
    /// </summary>
    public static int On_GSCmd_Set_CoolDown(UEGSCmd gsCmd)
    {
        UEGSS2CSetCoolDown item = gsCmd as UEGSS2CSetCoolDown;

        UEHostUser host = UEGlobal.GetHostUser();
        UEHostCoolTime coolTimeMan = (host != null) ? host.CoolTimeMan : null;
        if (coolTimeMan == null)
        {
            return 1;
        }
        coolTimeMan.SetCoolTime(item.idx, item.cdTime, item.cdTime);
        return 0;
    }
    /// <summary>
    /// Replaces the host's state flags with the server's set, then puts the host's state machine
    /// into its controlled state when the lock or seal flag is present.
    /// </summary>
    public static int On_GSCmd_Notify_Seal(UEGSCmd gsCmd)
    {
        UEGSS2CHostNotifySeal item = gsCmd as UEGSS2CHostNotifySeal;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // The flags are assigned wholesale, not OR-ed in, so any flag the server omits is
            // cleared locally.
            host.States = item.hostStateFlag;
            if (host.DoHaveState((UInt32)HostStateConstants.PLAYER_STATE_LOCK) ||
                host.DoHaveState((UInt32)HostStateConstants.PLAYER_STATE_SEAL))
            {
                UEHostStateControlled state = host.FSM.GetCurStateAs_Controlled();
                // The controlled event is raised only when the current state is not already a
                // controlled one. A repeated seal notice therefore does not re-enter that state.
                if (state == null)
                {
                    host.FSM.OnEvent(EVENT_ID.EVENT_CONTROLLED);
                }
            }
        }

        return 0;
    }
    /// <summary>
    /// Overwrites the host's state flags. Unlike the seal handler, it raises no state-machine
    /// event, so leaving the controlled state is left to the state machine itself.
    /// </summary>
    public static int On_GSCmd_Dispel_Seal(UEGSCmd gsCmd)
    {
        UEGSS2CHostDispelSeal item = gsCmd as UEGSS2CHostDispelSeal;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            host.States = item.hostStateFlag;
        }

        return 0;
    }
    /// <summary>
    /// Copies the run, mount and fly speeds from the server into the host's extended properties. It
    /// is skipped entirely when the host or its ExtProp is missing.
    /// </summary>
    public static int On_GSCmd_Update_Self_Speed(UEGSCmd gsCmd)
    {
        UEGSS2CUpdateSelfSpeed item = gsCmd as UEGSS2CUpdateSelfSpeed;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && host.ExtProp != null)
        {
            host.ExtProp.runSpeed = item.speed;
            host.ExtProp.mountSpeed = item.mount_speed;
            host.ExtProp.flySpeed = item.fly_speed;
        }

        return 0;
    }
    public static int On_GSCmd_PLAYER_QTE_NOTIFY(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerQTENotify item = gsCmd as UEGSS2CPlayerQTENotify;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // The QTE notice is handed to the host object unchanged; no other state is touched
            // here.
            host.OnCmdQteNotify(item);
        }
        return 0;
    }

    /// <summary>
    /// Stores the skin data and then calls OnAllDataReady on the host and sends the user info to
    /// Growthy. This message therefore marks the point where the host is treated as fully loaded.
    /// Unlike most handlers here it uses a direct cast, so a mismatched command type throws instead
    /// of yielding null.
    /// </summary>
    public static int On_GSCmd_Player_Skin_Data(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerSkinData item = (UEGSS2CPlayerSkinData)gsCmd;
        UEHostUserSkin man = UEGlobal.GetUserSkin();
        if (man != null)
        {
            man.SetSkinData(item);
        }
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            host.OnAllDataReady();
            UEGrowthyMan.SendUserInfo();
        }
        return 0;
    }

    public static int On_GSCmd_Player_Unlock_Skin(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerUnlockSkin item = (UEGSS2CPlayerUnlockSkin)gsCmd;
        UEHostUserSkin man = UEGlobal.GetUserSkin();
        if (man != null)
        {
            // The unlock records the skin id with its end time, and the skin dialog redraws
            // afterwards so the newly unlocked skin is visible if the dialog exists.
            man.OnMsgUnlockSkin(item.skin_id, item.end_time);
        }

        DlgSkin dialog = UEGlobal.GetUIMan().GetDialog<DlgSkin>();
        if (dialog != null)
        {
            dialog.UpdateView();
        }

        return 0;
    }
    #region mount
    public static int On_GSCmd_Mount_Info(UEGSCmd gsCmd)
    {
        UEGSS2CMountInfo item = (UEGSS2CMountInfo)gsCmd;
        UEHostMount man = UEGlobal.GetHostMount();
        if (man != null)
        {
            // A positive switch_tid becomes the active mount before the manager processes the rest
            // of the message, so OnMsgMountInfo already sees the new active mount. Zero or
            // negative values leave the active mount unchanged.
            if (item.switch_tid > 0)
            {
                man.ActiveMount = (uint)item.switch_tid;
            }
            man.OnMsgMountInfo(item);
        }
        return 0;
    }

    //坐骑解锁返回
    public static int On_GsCmd_Mount_Unlock(UEGSCmd gsCmd)
    {
        UEGSS2CMountUnlock item = (UEGSS2CMountUnlock)gsCmd;
        UEHostMount man = UEGlobal.GetHostMount();
        if (man != null)
        {
            if (item.switch_tid > 0)
            {
                man.ActiveMount = (uint)item.switch_tid;
            }
            man.OnMsgMountUnlock(item);
            // The Growthy ownership event is sent only if the manager now lists the mount id as
            // unlocked. The mount level is read after OnMsgMountUnlock has applied the message.
            if (man.GetUnlockMountInfo(item.tid) != null)
            {
                UEGrowthyMan.SendUserItemInfo(GROWTHY_USERITEM_CLASS.RIDING, GROWTHY_USERITEM_STATETYPE.OWN, item.tid.ToString(),
                    man.GetUnlockMountInfo(item.tid).MountLevel.ToString());
            }
        }
        return 0;
    }

    //坐骑装备坐骑返回
    public static int On_GsCmd_Mount_Equip(UEGSCmd gsCmd)
    {
        // The mount equip handlers from here on are thin wrappers: each casts its message and
        // passes it to the host mount manager when one exists.
        UEGSS2CMountEquipResult item = (UEGSS2CMountEquipResult)gsCmd;
        UEHostMount man = UEGlobal.GetHostMount();
        if (man != null)
        {
            man.OnMsgMountEquip(item);
        }
        return 0;
    }

    //坐骑卸载坐骑返回
    public static int On_GsCmd_Mount_Unload_Equip(UEGSCmd gsCmd)
    {
        UEGSS2CMountUnloadEquipResult item = (UEGSS2CMountUnloadEquipResult)gsCmd;
        UEHostMount man = UEGlobal.GetHostMount();
        if (man != null)
        {
            man.OnMsgMountUnloadEquip(item);
        }
        return 0;
    }

    //坐骑装备信息列表
    public static int On_GsCmd_Mount_Equip_Info(UEGSCmd gsCmd)
    {
        UEGSS2CMountEquipAllInfo item = (UEGSS2CMountEquipAllInfo)gsCmd;
        UEHostMount man = UEGlobal.GetHostMount();
        if (man != null)
        {
            man.OnMsgMountEquipAllInfo(item);
        }
        return 0;
    }

    //坐骑装备强化返回
    public static int On_GsCmd_Mount_Equip_Empower_Re(UEGSCmd gsCmd)
    {
        UEGSS2CMountEquipEmpowerResult item = (UEGSS2CMountEquipEmpowerResult)gsCmd;
        UEHostMount man = UEGlobal.GetHostMount();
        if (man != null)
        {
            man.OnMsgMountEquipEmpower(item);
        }
        return 0;
    }

    //坐骑装备升级返回
    public static int On_GsCmd_Mount_Equip_Upgrade_Re(UEGSCmd gsCmd)
    {
        UEGSS2CMountEquipUpgradeResult item = (UEGSS2CMountEquipUpgradeResult)gsCmd;
        UEHostMount man = UEGlobal.GetHostMount();
        if (man != null)
        {
            man.OnMsgMountEquipUpgrade(item);
        }
        return 0;
    }

    public static int On_GSCmd_Mount_Time_Limit_Active(UEGSCmd gsCmd)
    {

        UEGSS2CMount_Time_Limit_Active item = (UEGSS2CMount_Time_Limit_Active)gsCmd;

        UEHostUser host = UEGlobal.GetHostUser();
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        // Both the host user and the host player must exist, although only the user's HostMount
        // receives the time-limit info.
        if (host != null && hostPlayer != null)
        {
            host.HostMount.OnMsgMountTimeLimitActiveInfo(item);
        }
        return 0;
    }
    public static int On_GSCmd_Mount_Upgrade(UEGSCmd gsCmd)
    {
        UEGSS2CMountUpgrade item = (UEGSS2CMountUpgrade)gsCmd;
        UEHostUser host = UEGlobal.GetHostUser();
        if (host != null)
        {
            host.HostMount.OnMsgMountUpgrade(item);
        }
        return 0;
    }
    public static int On_GSCmd_Mount_Break(UEGSCmd gsCmd)
    {
        UEGSS2CMountBreak item = (UEGSS2CMountBreak)gsCmd;
        UEHostUser host = UEGlobal.GetHostUser();
        if (host != null)
        {
            host.HostMount.OnMsgMountBreak(item);
        }
        return 0;
    }
    /// <summary>
    /// Applies a ride change for any player whose id is item.tid. Type 0 dismounts and type 1
    /// mounts. For the host, dismounting also clears multi-mount membership and fires a skill that
    /// was held back during the ride.
    /// </summary>
    public static int On_GSCmd_Mount_Ride(UEGSCmd gsCmd)
    {
        UEGSS2CMountRide item = (UEGSS2CMountRide)gsCmd;

        UEPlayer target = UEGlobal.GetPlayer(item.tid, 0);
        if (target != null)
        {
            if (0 == item.type)//下马
            {
                // Mount id 0 with active false is how a dismount is expressed to MountPet.
                target.MountPet(0, false);

                //若是主控玩家,允许发送技能施放(上马取消原有抉择，上马施放新的抉择)
                if (target.IsHostPlayer())
                {
                    target.MultiMountLeader = 0;
                    target.MultiMountPos = 0;
                    UEHostPlayer player = target as UEHostPlayer;
                    // A positive skillToCast is a skill queued while riding. It is cast once after
                    // dismounting and then reset to 0, so it is not cast again on a later
                    // dismount.
                    if (player != null && player.skillToCast > 0)
                    {
                        player.skillHandeler.CastSkill(player.skillToCast, false, 0, true);
                        player.skillToCast = 0;
                    }
                }
                // When item.tid matches an unlocked mount in the host mount manager, a Growthy
                // riding event is sent with that mount's level. The dismount branch uses the EQUIP
                // state type.
                if (UEGlobal.GetHostMount() != null)
                {
                    if (UEGlobal.GetHostMount().GetUnlockMountInfo((int)item.tid) != null)
                    {
                        UEGrowthyMan.SendUserItemInfo(GROWTHY_USERITEM_CLASS.RIDING, GROWTHY_USERITEM_STATETYPE.EQUIP
                            , item.tid.ToString(), UEGlobal.GetHostMount().GetUnlockMountInfo((int)item.tid).MountLevel.ToString());
                    }
                }
            }
            else if (1 == item.type)//上马
            {
                if (target.IsHostPlayer())
                {
                    UEHostPlayer playerHost = target as UEHostPlayer;
                    UEHostUser userHost = UEGlobal.GetHostUser();
                    if (playerHost != null && userHost != null)
                    {
                        //主控玩家主动撒手则由坐骑作上马请求
                        if (playerHost.PrepareFighting)
                        {
                            userHost.HostMount.RequestMount(0, item.mountID);
                        }
                        else
                        {
                            playerHost.MountPet((uint)item.mountID, item.active > 0);
                        }
                    }
                }
                else
                {
                    target.MountPet((uint)item.mountID, item.active > 0);
                }
                // The mount branch sends the same Growthy riding report but with the DELETE state
                // type, looked up with item.tid as well.
                if (UEGlobal.GetHostMount() != null)
                {
                    if (UEGlobal.GetHostMount().GetUnlockMountInfo((int)item.tid) != null)
                    {
                        UEGrowthyMan.SendUserItemInfo(GROWTHY_USERITEM_CLASS.RIDING, GROWTHY_USERITEM_STATETYPE.DELETE
                                , item.tid.ToString(), UEGlobal.GetHostMount().GetUnlockMountInfo((int)item.tid).MountLevel.ToString());
                    }
                }
            }
        }

        return 0;
    }
    /// <summary>
    /// Handles an invitation to share a mount. The invite is auto-accepted for team members when
    /// the autoAgreeLeaderInvite setting is on. Otherwise it is queued in the message center with
    /// MultiMountInviteCallback as the answer hook.
    /// </summary>
    public static int On_GSCmd_Mount_Ride_Invite(UEGSCmd gsCmd)
    {
        UEGSS2CPlyaerBindRideInvite item = (UEGSS2CPlyaerBindRideInvite)gsCmd;

        string InviterName = UEGlobal.GetPlayerName(item.who, false);
        // Without a known inviter name the invite cannot be shown. The handler asks the session
        // for the player's brief info and returns ERR_REQUEST_TRY instead of 0.
        if (string.IsNullOrEmpty(InviterName))
        {
            UEGlobal.GetSession().RequestPlayerBriefInfo(item.who);
            return (int)GNET.GS_ERROR.ERR_REQUEST_TRY;
        }

        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player != null)
        {
            if (player.Team != null && player.Team.GetMemberById(item.who) != null && UEGlobal.GetConfig().GameSet.autoAgreeLeaderInvite)
            {
                // The reply argument 0 accepts. The callback below uses the same 0 for accept and
                // 1 for refuse.
                UEC2SCmd.MountMultiInviteReply(item.who, 0);
            }
            else
            {
                UEMessageCenterMan messageMan = UEGlobal.GetMessageCenter();
                if (messageMan != null)
                {
                    string content = string.Format(UEGlobal.GetString("MOUNT_MULTI_OTHER_INVITE_SEND"), InviterName);
                    UEMessageCenterMan.InviteInfo info = new UEMessageCenterMan.InviteInfo();
                    info.Roleid = item.who;
                    info.Name = InviterName;
                    info.Desc = content;
                    info.time = UETimeUtil.GetTime();
                    info.InvType = UEMessageCenterMan.InviteType.MultiInvite;
                    // Level and profession are filled only when the inviter is present in the
                    // local player list; otherwise those fields keep their defaults.
                    UEPlayer InviterPlayer = UEGlobal.GetPlayer(item.who, 0);
                    if (InviterPlayer != null)
                    {
                        info.Level = InviterPlayer.Level;
                        info.Profession = InviterPlayer.Profession;
                    }
                    messageMan.AddMessage(content, UEMessageCenterMan.MessageType.Invite, MultiMountInviteCallback, info);
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Answers a queued multi-mount invite. A true answer sends 0 and a false answer sends 1. An
    /// object that is not an InviteInfo is ignored without sending a reply.
    /// </summary>
    public static void MultiMountInviteCallback(bool b, object obj)
    {
        UEMessageCenterMan.InviteInfo info = obj as UEMessageCenterMan.InviteInfo;
        if (info != null)
        {
            int param = (b) ? 0 : 1;

            UEC2SCmd.MountMultiInviteReply(info.Roleid, param);
        }
    }

    /// <summary>
    /// Shows the result of an invite the host sent. param 0 uses the agree text and any other value
    /// the refused text. Both are shown with the ERROR message type.
    /// </summary>
    public static int On_GSCmd_Mount_Ride_Ride_InviteReply(UEGSCmd gsCmd)
    {
        UEGSS2CPlyaerBindRideInviteReply item = (UEGSS2CPlyaerBindRideInviteReply)gsCmd;

        if (item.param == 0)
        {
            //玩家同意你发出的多人骑乘邀请
            string content = string.Format(UEGlobal.GetString("MOUNT_MULTI_OTHER_INVITE_AGREE"), UEGlobal.GetPlayerName(item.who, true));
            UEGlobal.ShowNotify(content, DlgTipMan.MessageType.ERROR, false);
        }
        else
        {
            //玩家拒绝你发出的多人骑乘邀请
            string content = string.Format(UEGlobal.GetString("MOUNT_MULTI_OTHER_INVITE_REFUSED"), UEGlobal.GetPlayerName(item.who, true));
            UEGlobal.ShowNotify(content, DlgTipMan.MessageType.ERROR, false);
        }
        return 0;
    }

    /// <summary>
    /// Join and leave notices carry the leader, the member and the bind position, and are passed
    /// unchanged to the host mount manager.
    /// </summary>
    public static int On_GSCmd_Mount_Ride_Join(UEGSCmd gsCmd)
    {
        UEGSS2CPlyaerBindRideJoin item = (UEGSS2CPlyaerBindRideJoin)gsCmd;
        UEHostMount man = UEGlobal.GetHostMount();
        if (man != null)
        {
            man.OnMsgMultiMountJoinRecieve(item.leader, item.member_id, item.bind_pos);
        }
        return 0;
    }
    /// <summary>
    /// Mirrors the invite handler for ride applications. Requests from team members are accepted
    /// with reply 0 without checking the auto-agree setting. Other requests go to the message
    /// center with MultiMountApplyCallback.
    /// </summary>
    public static int On_GSCmd_Mount_Ride_Apply(UEGSCmd gsCmd)
    {
        UEGSS2CPlyaerBindRideApply item = (UEGSS2CPlyaerBindRideApply)gsCmd;

        string ApplierName = UEGlobal.GetPlayerName(item.who, false);
        if (string.IsNullOrEmpty(ApplierName))
        {
            UEGlobal.GetSession().RequestPlayerBriefInfo(item.who);
            return (int)GNET.GS_ERROR.ERR_REQUEST_TRY;
        }

        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player != null)
        {
            if (player.Team != null && player.Team.GetMemberById(item.who) != null)
            {
                UEC2SCmd.MountMultiApplyReply(item.who, 0);
            }
            else
            {
                UEMessageCenterMan messageMan = UEGlobal.GetMessageCenter();
                if (messageMan != null)
                {
                    string content = string.Format(UEGlobal.GetString("MOUNT_MULTI_OTHER_REQUEST_SEND"), ApplierName);
                    UEMessageCenterMan.InviteInfo info = new UEMessageCenterMan.InviteInfo();
                    info.Roleid = item.who;
                    info.Name = ApplierName;
                    info.Desc = content;
                    info.time = UETimeUtil.GetTime();
                    info.InvType = UEMessageCenterMan.InviteType.MultiReQuest;
                    UEPlayer ApplierPlayer = UEGlobal.GetPlayer(item.who, 0);
                    if (ApplierPlayer != null)
                    {
                        info.Level = ApplierPlayer.Level;
                        info.Profession = ApplierPlayer.Profession;
                    }
                    messageMan.AddMessage(content, UEMessageCenterMan.MessageType.Invite, MultiMountApplyCallback, info);
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Same mapping as the invite callback, true to 0 and false to 1, but it answers through
    /// MountMultiApplyReply.
    /// </summary>
    public static void MultiMountApplyCallback(bool b, object obj)
    {
        UEMessageCenterMan.InviteInfo info = obj as UEMessageCenterMan.InviteInfo;
        if (info != null)
        {
            int param = (b) ? 0 : 1;

            UEC2SCmd.MountMultiApplyReply(info.Roleid, param);
        }
    }
    /// <summary>
    /// Reports the outcome of an application the host sent: param 0 is agreement, anything else
    /// refusal.
    /// </summary>
    public static int On_GSCmd_Mount_Ride_Ride_ApplyReply(UEGSCmd gsCmd)
    {
        UEGSS2CPlyaerBindRideApplyReply item = (UEGSS2CPlyaerBindRideApplyReply)gsCmd;
        if (item.param == 0)
        {
            //玩家同意你发出的多人骑乘申请
            string content = string.Format(UEGlobal.GetString("MOUNT_MULTI_OTHER_REQUEST_AGREE"), UEGlobal.GetPlayerName(item.who, true));
            UEGlobal.ShowNotify(content, DlgTipMan.MessageType.ERROR, false);
        }
        else
        {
            //玩家拒绝你发出的多人骑乘申请
            string content = string.Format(UEGlobal.GetString("MOUNT_MULTI_OTHER_REQUEST_REFUSED"), UEGlobal.GetPlayerName(item.who, true));
            UEGlobal.ShowNotify(content, DlgTipMan.MessageType.ERROR, false);
        }
        return 0;
    }

    public static int On_GSCmd_Mount_Ride_Cancle(UEGSCmd gsCmd)
    {
        UEGSS2CPlyaerBindRideLeave item = (UEGSS2CPlyaerBindRideLeave)gsCmd;
        UEHostMount man = UEGlobal.GetHostMount();
        if (man != null)
        {
            man.OnMsgMultiMountCancle(item.leader, item.member_id, item.bind_pos);
        }
        return 0;
    }
    #endregion
    /// <summary>
    /// Replaces the host's whole reputation array and flag with the server's values; no tips are
    /// shown for this full update.
    /// </summary>
    public static int On_GSCmd_Player_Reputation(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerReputation item = (UEGSS2CPlayerReputation)gsCmd;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            host.Reputation = item.reputation;
            host.ReputationFlag = item.flag;
        }
        return 0;
    }
    /// <summary>
    /// Updates one reputation entry. When the new value is higher than the stored one, it shows a
    /// tip with the gain before storing the new value.
    /// </summary>
    public static int On_GSCmd_Player_Reputation_Change(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerReputationChange item = (UEGSS2CPlayerReputationChange)gsCmd;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            //Know Tip
            if (item.new_reputation - host.Reputation[item.index] > 0)
            {
                REPUTATION_CONFIG config = UEDataUtil.GetReputationConfig();
                if (config != null)
                {
                    REPUTATION_CONFIG.ReputaionData reputation = config.reputation_data[item.index];
                    // The tip also requires the config entry for this index to have tips enabled
                    // and an icon that resolves to a non-empty name.
                    if (reputation.repu_isopen_tip)
                    {
                        string icon = UIUtility.GetIconName(reputation.repu_icon);
                        if (!string.IsNullOrEmpty(icon))
                        {
                            //icon
                            DlgTipMan dlgtip = UEGlobal.GetUIMan().OpenDialog<DlgTipMan>();
                            if (dlgtip != null)
                            {
                                dlgtip.ShowReputationTip(item.new_reputation - host.Reputation[item.index], icon);
                            }
                        }
                    }
                }
            }

            host.Reputation[item.index] = item.new_reputation;
        }

        // This check runs even when there is no host. Reaching the exact finishing value on that
        // school reputation index opens the profession-switch dialog with its tip.
        if (item.index == (UInt32)REPUTATION_DEFINE.REPUTATION_SCHOOL_SHENGSHUIGUANGUANG)
        {
            if (item.new_reputation == (UInt32)REPUTATION_DEFINE.FINISH_SHENGSHUIGUANGUANG)
            {
                DlgSwitchProf dlg = UEGlobal.GetUIMan().OpenDialog<DlgSwitchProf>();
                if (dlg != null)
                {
                    dlg.ShowTip();
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Marks the host as inside a sanctuary, and shows a notice only to hosts at level 30 or above
    /// when no loading screen is visible.
    /// </summary>
    public static int On_GSCmd_HOST_ENTER_SANCTUARY(UEGSCmd gsCmd)
    {
        UEGSS2CHostEnterSanctuary item = (UEGSS2CHostEnterSanctuary)gsCmd;
        if (UEGlobal.GetCurWorld() != null)
        {
            // A message for an instance other than the current world's returns 2 before any host
            // state changes. When no world exists, this check is skipped.
            if (item.instancesId != UEGlobal.GetCurWorld().InstanceID)
            {
                return 2;
            }
        }

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // The flag is set before the loading checks, so the state is correct even when the
            // notice is suppressed by a loading or scene-open screen and the handler returns 2.
            host.InSanctuary = true;

            DlgLoading loadingDlg = UEGlobal.GetUIMan().GetDialog<DlgLoading>();
            if (loadingDlg != null && loadingDlg.IsShow())
            {
                return 2;
            }

            DlgSceneOpen sceneLoadinDlg = UEGlobal.GetUIMan().GetDialog<DlgSceneOpen>();
            if (sceneLoadinDlg != null && sceneLoadinDlg.IsShow())
            {
                return 2;
            }

            if (host.Level >= 30)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("HOST_IN_SANCTUARY"), DlgTipMan.MessageType.ERROR, false);
            }
        }

        return 0;
    }
    /// <summary>
    /// Clears the sanctuary flag with the same loading-screen and level-30 rules as entering. The
    /// shown notice is replaced by the free-PVP text while InFreePVP is set.
    /// </summary>
    public static int On_GSCmd_HOST_LEAVE_SANCTUARY(UEGSCmd gsCmd)
    {
        UEGSS2CHostLeaveSanctuary item = (UEGSS2CHostLeaveSanctuary)gsCmd;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            host.InSanctuary = false;

            DlgLoading loadingDlg = UEGlobal.GetUIMan().GetDialog<DlgLoading>();
            if (loadingDlg != null && loadingDlg.IsShow())
            {
                return 2;
            }

            DlgSceneOpen sceneLoadinDlg = UEGlobal.GetUIMan().GetDialog<DlgSceneOpen>();
            if (sceneLoadinDlg != null && sceneLoadinDlg.IsShow())
            {
                return 2;
            }

            if (host.Level >= 30)
            {
                if (host.InFreePVP)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("IN_PVP_MODEL_FREE"), DlgTipMan.MessageType.ERROR, false);
                }
                else
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("HOST_OUT_SANCTUARY"), DlgTipMan.MessageType.ERROR, false);
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Updates the host's vital points and the number of purchases made today. Returns 1 without
    /// changes when no treasure object exists.
    /// </summary>
    public static int On_GSCmd_VITAL_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CVitalInfo item = gsCmd as UEGSS2CVitalInfo;

        UEHostTreasure host = UEGlobal.GetHostTreasure();
        if (host == null)
        {
            return 1;
        }

        // 清除疲劳
        if (item.reason == 6)
        {
            string str = string.Format(UEGlobal.GetString("CLEAR_FATIGUE_SUCCESS"), host.CurVital - item.vital);
            UEGlobal.ShowNotify(str, DlgTipMan.MessageType.ERROR, false);
            UEGlobal.AddChatMessage(str, UENetDef.ChatChannel.SYSTEM);
        }

        // 家园互动恢复体力
        if (item.reason == 7)
        {
            string str = string.Format(UEGlobal.GetString("HOME_INTERACTION_GET_VITAL"), item.vital - host.CurVital);
            UEGlobal.ShowNotify(str, DlgTipMan.MessageType.ERROR, false);
            UEGlobal.AddChatMessage(str, UENetDef.ChatChannel.SYSTEM);
            DlgFurnitureExit dialog = UEGlobal.GetUIMan().OpenDialog<DlgFurnitureExit>();
            if (dialog != null)
            {
                dialog.PlayAddVitalAction();
            }
        }

        host.CurVital = item.vital;
        host.VitalBuyTimes = item.times_today;

        DlgStrengthPoint dlg = UEGlobal.GetUIMan().GetDialog<DlgStrengthPoint>();
        // The strength dialog gets the delta and reason only while it is shown. The dungeon and
        // Midas dialogs are refreshed whenever they exist.
        if (dlg != null && dlg.IsShow())
        {
            dlg.SetVital(item.vital, item.times_today, item.delta, (int)item.reason);
        }

        DlgDungeon dlgDungeon = UEGlobal.GetUIMan().GetDialog<DlgDungeon>();
        if (dlgDungeon != null)
        {
            dlgDungeon._vitalLabel.text = UEGlobal.GetHostTreasure().GetVitalStr(false);
        }

        DlgMidas dlgMidas = UEGlobal.GetUIMan().GetDialog<DlgMidas>();
        if (dlgMidas != null)
        {
            dlgMidas.DisplayVital();
        }

        return 0;
    }
    /// <summary>
    /// Both bind-cash messages go through _HOST_BIND_CASH. The second casts its bind_cash field to
    /// int first.
    /// </summary>
    public static int On_GSCmd_HOST_BIND_CASH(UEGSCmd gsCmd)
    {
        UEGSS2CHostBindCash item = gsCmd as UEGSS2CHostBindCash;
        return _HOST_BIND_CASH(item.amount);
    }
    public static int On_GSCmd_GET_OWN_BIND_CASH(UEGSCmd gsCmd)
    {
        UEGSS2CGetOwnbindCash item = gsCmd as UEGSS2CGetOwnbindCash;
        return _HOST_BIND_CASH((int)item.bind_cash);
    }
    /// <summary>
    /// Stores a new bind-cash amount and shows a tip for a positive gain. Returns 2 when no
    /// treasure object exists.
    /// </summary>
    private static int _HOST_BIND_CASH(int bindCash)
    {
        long change = 0;

        UEHostTreasure host = UEGlobal.GetHostTreasure();
        if (host == null)
        {
            return 2;
        }

        //计算差值
        if (host.BindCash >= 0)
        {
            change = bindCash - host.BindCash;
        }

        host.BindCash = bindCash;

        if (change > 0)
        {
            DlgTipMan dlgtip = UEGlobal.GetUIMan().OpenDialog<DlgTipMan>();
            if (dlgtip != null)
            {
                dlgtip.ShowBindCashTip(change);
            }
        }

        return 0;
    }

    /// <summary>
    /// Same rule as bind cash, applied to Cash: only a rise from a non-negative stored value shows
    /// the cash tip.
    /// </summary>
    public static int On_GSCmd_HOST_CASH(UEGSCmd gsCmd)
    {
        UEGSS2CHostCash item = gsCmd as UEGSS2CHostCash;
        long change = 0;

        UEHostTreasure host = UEGlobal.GetHostTreasure();
        if (host == null)
        {
            return 2;
        }

        //计算差值
        if (host.Cash >= 0)
        {
            change = item.amount - host.Cash;
        }

        host.Cash = item.amount;

        if (change > 0)
        {
            DlgTipMan dlgtip = UEGlobal.GetUIMan().OpenDialog<DlgTipMan>();
            if (dlgtip != null)
            {
                dlgtip.ShowCashTip(change);
            }
        }

        return 0;
    }

    /// <summary>
    /// The account reputation snapshot is cast but not used; only the change message below updates
    /// state.
    /// </summary>
    public static int On_GSCmd_PLAYER_ACCOUNT_REPUTATION(UEGSCmd gsCmd)
    {
        UEGSS2CAccountReputation item = gsCmd as UEGSS2CAccountReputation;
        return 0;
    }
    public static int On_GSCmd_PLAYER_CHANGE_ACCOUNT_REPUTATION(UEGSCmd gsCmd)
    {
        UEGSS2CAccountReputationChange item = gsCmd as UEGSS2CAccountReputationChange;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // Account reputation changes are written into the same host.Reputation array as player
            // reputation, with no tip and no range check on index.
            host.Reputation[item.index] = item.new_reputation;
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_SET_FORCE_ATTACK_RE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerSetForceAttackRe item = gsCmd as UEGSS2CPlayerSetForceAttackRe;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // The force-attack setting becomes the host's PK mask. The host info dialog refreshes
            // its PVP mode display only while shown.
            host.SetPkMask(item.froce_attack);
        }

        DlgHostInfo dialog = UEGlobal.GetUIMan().GetDialog<DlgHostInfo>();
        if (dialog != null && dialog.IsShow())
        {
            dialog.RefreshPVPModel();
        }
        return 0;
    }
    public static int On_GSCmd_Host_Resurrect_Info(UEGSCmd gsCmd)
    {
        UEGSS2CHostResurrectInfo item = gsCmd as UEGSS2CHostResurrectInfo;


        // OpenDialog is used, so the revive dialog is created or brought up before the death
        // count, resurrect delay and instance reborn times are set.
        DlgRevive dlg = UEGlobal.GetUIMan().OpenDialog<DlgRevive>();
        if (dlg != null)
        {
            dlg.SetTimes((int)item.dead_count, (int)item.resurrect_delay, (int)item.instance_reborn_times);
        }

        return 0;
    }

    public static int On_GSCmd_HOST_OFFLINE_ARENA_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CPvpLadderChallengeData item = gsCmd as UEGSS2CPvpLadderChallengeData;

        DlgArenaOffLine dlg = UEGlobal.GetUIMan().GetDialog<DlgArenaOffLine>();
        if (dlg != null)
        {
            // Available challenges, charge count and challenge count are shown only if the offline
            // arena dialog already exists.
            dlg.RefreshChallengeTimes(item.challenge_avaible, item.charge_count, item.challenge_count);
        }

        return 0;
    }

    public static int On_GSCmd_HOST_OFFLINE_ARENA_OPEN(UEGSCmd gsCmd)
    {
        UEGSS2CPvpladderCombatOpen item = gsCmd as UEGSS2CPvpladderCombatOpen;

        UEDungeon dungeon = UEGlobal.GetDungeon();
        if (dungeon != null)
        {
            // The dungeon countdown takes the open duration cast to uint, and the start dialog is
            // closed whether or not a dungeon exists.
            dungeon.CountDownTime = (uint)item.open_duration;
        }

        DlgArenaStart dlg = UEGlobal.GetUIMan().GetDialog<DlgArenaStart>();
        if (dlg != null)
        {
            dlg.Close();
        }

        return 0;
    }

    public static int On_GSCmd_Enable_Free_Pvp_Model(UEGSCmd gsCmd)
    {
        UEGSS2CENABLE_FREE_PVP_MODE item = gsCmd as UEGSS2CENABLE_FREE_PVP_MODE;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // This flag decides which notice the host sees when leaving a sanctuary.
            host.InFreePVP = item.isFreePvp;
        }
        return 0;
    }

    public static int On_GSCmd_INSTANCE_EVA_TIMEOUT(UEGSCmd gsCmd)
    {
        DlgInstanceTime dlg = UEGlobal.GetUIMan().GetDialog<DlgInstanceTime>();
        if (dlg != null)
        {
            dlg.FastTimeout();
        }

        return 0;
    }

    public static int On_GSCmd_FAST_SHOPPING_RE(UEGSCmd gsCmd)
    {
        DlgGeneralItemBuy dlg = UEGlobal.GetUIMan().GetDialog<DlgGeneralItemBuy>();
        if (dlg != null)
        {
            dlg.BuySucceed();
        }
        return 0;
    }

    /// <summary>
    /// Applies a sale of an item for money. The host's money is changed through MoneyDeal, then a
    /// success notice is formatted with the item name, count and money received.
    /// </summary>
    public static int On_GSCmd_ITEM_TO_MONEY(UEGSCmd gsCmd)
    {
        UEGSS2CItemToMoney item = gsCmd as UEGSS2CItemToMoney;

        if (item != null)
        {
            UEHostTreasure host = UEGlobal.GetHostTreasure();
            if (host != null)
            {
                host.MoneyDeal(item.money);
            }

            string notifyStr = string.Format(UEGlobal.GetString("ITEM_HOVER_SELL_RESULT"),
                                                UEDataUtil.GetItemName(item.tid), item.count, item.money);
            UEGlobal.ShowNotify(notifyStr, DlgTipMan.MessageType.SUCCES, false);
        }
        return 0;
    }

    #region 翅膀
    /// <summary>
    /// Applies the host's wing info. SetWing reuses the current ChangedShapeConf so an active shape
    /// change is kept, and then the wing manager stores the full info.
    /// </summary>
    public static int On_GSCmd_WING_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CWingInfo item = (UEGSS2CWingInfo)gsCmd;
        UEHostUser host = UEGlobal.GetHostUser();
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (host != null && player != null)
        {
            player.SetWing((uint)item.wingID, player.ChangedShapeConf);
            host.HostWing.SetWingInfo(item);
        }
        return 0;
    }

    public static int On_GSCmd_WING_TRAIN_RE(UEGSCmd gsCmd)
    {

        UEGSS2CWingTrain_Re item = (UEGSS2CWingTrain_Re)gsCmd;
        UEHostUser host = UEGlobal.GetHostUser();
        if (host != null)
        {
            host.HostWing.SetUpgradeInfo(item);
        }
        return 0;
    }

    public static int On_GSCmd_WING_UPGRADE_RE(UEGSCmd gsCmd)
    {

        UEGSS2CWingUpgrade_Re item = (UEGSS2CWingUpgrade_Re)gsCmd;
        UEHostUser host = UEGlobal.GetHostUser();
        if (host != null)
        {
            host.HostWing.SetBreakInfo(item);
        }
        return 0;
    }

    /// <summary>
    /// Wing changes for any player are looked up by tid. The two wing dialogs refresh their left
    /// lists after any player's wing changes, not only the host's.
    /// </summary>
    public static int On_GSCmd_PLAYER_WING(UEGSCmd gsCmd)
    {

        UEGSS2CPlayerWing item = (UEGSS2CPlayerWing)gsCmd;
        UEPlayer target = UEGlobal.GetPlayer(item.tid, 0);
        if (target != null)
        {
            target.SetWing((uint)item.wingID, target.ChangedShapeConf);
            DlgWing dlg = UEGlobal.GetUIMan().GetDialog<DlgWing>();
            if (dlg != null)
            {
                dlg.UpdateLeftScroll();
            }
            DlgWingRefinement refinementDlg = UEGlobal.GetUIMan().GetDialog<DlgWingRefinement>();
            if (refinementDlg != null)
            {
                refinementDlg.UpdateLeftScroll();
            }
        }
        return 0;
    }

    public static int On_GSCmd_WING_TIME_LIMIT_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CWing_Time_Limit_Active item = (UEGSS2CWing_Time_Limit_Active)gsCmd;
        UEHostUser host = UEGlobal.GetHostUser();
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (host != null && player != null)
        {
            host.HostWing.SetWingTimeLimitActiveInfo(item);
        }
        return 0;
    }

    /// <summary>
    /// A success value of 2 means a quench result that is not yet saved; it is kept on the host
    /// wing until confirmed. Any other value goes straight to the refinement dialog.
    /// </summary>
    public static int On_GsCmd_WINGQUENCH_RE(UEGSCmd gsCmd)
    {
        UEGSS2CWingQuenchRe item = gsCmd as UEGSS2CWingQuenchRe;
        if (item != null)
        {
            if (item.success == 2)
            {
                UEHostWing wing = UEGlobal.GetHostUser().HostWing;
                if (wing != null)
                {
                    wing.SetUnSavedQuenchingResult(item);
                }
            }
            else
            {
                DlgWingRefinement dlg = UIManager.Instance.GetDialog<DlgWingRefinement>();
                if (dlg != null)
                {
                    dlg.OnWingQuenchReCmd(item);
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// The confirm reply updates the wing manager first, then the refinement dialog, so the dialog
    /// reads already-confirmed data.
    /// </summary>
    public static int On_GsCmd_WINGQUENCH_RESULT_CONFIRM_RE(UEGSCmd gsCmd)
    {
        UEGSS2CWingQuenchResultConfirmRe item = gsCmd as UEGSS2CWingQuenchResultConfirmRe;
        if (item != null)
        {
            UEHostWing wing = UEGlobal.GetHostUser().HostWing;
            if (wing != null)
            {
                wing.OnConfirmResult(item);
            }

            DlgWingRefinement dlg = UIManager.Instance.GetDialog<DlgWingRefinement>();
            if (dlg != null)
            {
                dlg.OnWingQuenchResultConfirmCmd(item);
            }
        }

        return 0;
    }
    #endregion

    /// <summary>
    /// Loads long cooldown data into the cooldown manager and refreshes the random exchange dialog,
    /// whose contents depend on those cooldowns.
    /// </summary>
    private static int On_GSCmd_LONG_COOLDONW_DATA(UEGSCmd gsCmd)
    {
        UEGSS2CLongCoolDown item = gsCmd as UEGSS2CLongCoolDown;

        UEHostCoolTime coolTime = UEGlobal.GetCoolTimeMan();
        if (coolTime != null)
        {
            coolTime.MsgLongCoolDownData(item);
        }
        DlgExchangeRandom exchange = UEGlobal.GetUIMan().GetDialog<DlgExchangeRandom>();
        if (exchange != null)
        {
            exchange.Refresh(true);
        }

        return 0;
    }

    /// <summary>
    /// Sets one long cooldown and refreshes both exchange dialogs that exist. The random one
    /// refreshes with true, as in the load handler above.
    /// </summary>
    private static int On_GSCmd_SET_LONG_COOLDOWN(UEGSCmd gsCmd)
    {
        UEGSS2CSetLongCoolDown item = gsCmd as UEGSS2CSetLongCoolDown;

        UEHostCoolTime coolTime = UEGlobal.GetCoolTimeMan();
        if (coolTime != null)
        {
            coolTime.SetLongCoolDown(item);
        }

        DlgExchange exchange = UEGlobal.GetUIMan().GetDialog<DlgExchange>();
        if (exchange != null)
        {
            exchange.Refresh();
        }

        DlgExchangeRandom exchange1 = UEGlobal.GetUIMan().GetDialog<DlgExchangeRandom>();
        if (exchange1 != null)
        {
            exchange1.Refresh(true);
        }

        return 0;
    }

    /// <summary>
    /// Stores fatigue and the number of clears used. When the robot is running with auto-clear on
    /// and fatigue has reached the ONESECOND level, it may request a fatigue clear automatically.
    /// Returns 2 when no host exists.
    /// </summary>
    private static int On_GSCmd_FATIGUE_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CFatigueInfo item = gsCmd as UEGSS2CFatigueInfo;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
        {
            return 2;
        }
        host.Fatigue = item.fatigue;
        host.FatigueClearTimes = item.clear_times;

        UERobot robot = UEGlobal.GetRobot();
        if (robot != null && UEGlobal.GetConfig().GameSet.autoFatigueClear && robot.IsRunning() && UEPlayerUtil.GetFatigueLevel(host.Fatigue) >= (int)UENetDef.PlayerFatigueLevel.ONESECOND)
        {
            VIP_CONFIG vipConfig = UEDataUtil.GetVipConfig();
            FATIGUE_CONFIG fatigueConf = UEDataUtil.GetFatigueConfig();
            if (vipConfig == null || fatigueConf == null)
            {
                return 0;
            }

            int host_vip_level = UEGlobal.GetVipInfo() != null ? (int)UEGlobal.GetVipInfo().VipLevel : 0;

            // Auto-clear needs a VIP level of at least 6 and fewer clears than the VIP level
            // allows. The next clear's cost is read from the config at the current clear count.
            // For example, after 2 clears, index 2 is used.
            if (host_vip_level >= 6 && host.FatigueClearTimes < vipConfig.level_conf[host_vip_level].max_fatigue_clear_times)
            {
                int needVital = fatigueConf.clear_times_cost_vital[host.FatigueClearTimes];
                UEHostTreasure host_vital = UEGlobal.GetHostTreasure();
                if (host_vital == null)
                {
                    return 0;
                }

                // The request is sent only when current vital is strictly greater than the cost,
                // so a host with exactly the cost keeps its vital.
                if (host_vital.CurVital > needVital)
                {
                    UEC2SCmd.CmdClearFatigue();
                }

            }
        }
        return 0;
    }

    /// <summary>
    /// Each gem result handler follows the same pattern. A non-success code is shown as the
    /// server's error text and the handler returns 0 without touching the dialog. Only success
    /// reaches the dialog.
    /// </summary>
    private static int On_GSCmd_INLAY_GEM_RESULT(UEGSCmd gsCmd)
    {
        UEGSS2CGemInlayResult item = gsCmd as UEGSS2CGemInlayResult;
        if (item.result != (int)GNET.GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)item.result), DlgTipMan.MessageType.ERROR, false);
            return 0;
        }

        DlgGemInlay gemInlay = UEGlobal.GetUIMan().GetDialog<DlgGemInlay>();
        if (gemInlay != null)
        {
            gemInlay.InlayResult((int)item.index, (int)item.gem_Index, item.slot);
        }

        return 0;
    }

    private static int On_GSCmd_REMOVE_GEM_REUSLT(UEGSCmd gsCmd)
    {
        UEGSS2CGemRemoveResult item = gsCmd as UEGSS2CGemRemoveResult;
        if (item.result != (int)GNET.GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)item.result), DlgTipMan.MessageType.ERROR, false);
            return 0;
        }

        DlgGemInlay gemInlay = UEGlobal.GetUIMan().GetDialog<DlgGemInlay>();
        if (gemInlay != null)
        {
            gemInlay.UnlayResult((int)item.index, (int)item.slot, (int)item.packSlot);
        }
        return 0;
    }

    private static int On_GSCmd_COMPOSE_GEM_RESULT(UEGSCmd gsCmd)
    {
        UEGSS2CGemComposeResult item = gsCmd as UEGSS2CGemComposeResult;
        if (item.result != (int)GNET.GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)item.result), DlgTipMan.MessageType.ERROR, false);
            return 0;
        }

        DlgGemCompose gemCompose = UEGlobal.GetUIMan().GetDialog<DlgGemCompose>();
        if (gemCompose != null)
        {
            gemCompose.ComposeResult();
        }
        return 0;
    }

    /// <summary>
    /// A successful refine updates the slot refine and equip polish dialogs, but only those
    /// currently shown.
    /// </summary>
    private static int On_GSCmd_REFINE_RESULT(UEGSCmd gsCmd)
    {
        UEGSS2CRefineResult item = gsCmd as UEGSS2CRefineResult;

        if (item.result != (int)GNET.GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)item.result), DlgTipMan.MessageType.ERROR, false);
            return 0;
        }

        DlgGemSlotRefine refine = UEGlobal.GetUIMan().GetDialog<DlgGemSlotRefine>();
        if (refine != null && refine.IsShow())
        {
            refine.RefineResult(item);
        }

        DlgEquipPolish dlg = UEGlobal.GetUIMan().GetDialog<DlgEquipPolish>();
        if (dlg != null && dlg.IsShow())
        {
            dlg.RefineResult(item);
        }
        return 0;
    }

    /// <summary>
    /// The host records the heal with the healer's id and the amount of life restored.
    /// </summary>
    private static int On_GSCmd_Player_Be_Healed(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerBeHealed item = gsCmd as UEGSS2CPlayerBeHealed;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            host.Healed(item.healer, item.heal_life);
        }
        return 0;
    }

    /// <summary>
    /// The notice names the healed player. The heal is recorded on that other player with the
    /// host's id as healer.
    /// </summary>
    private static int On_GSCmd_Notify_Healer(UEGSCmd gsCmd)
    {
        UEGSS2CNotifyHealer item = gsCmd as UEGSS2CNotifyHealer;

        UEElsePlayer target = UEGlobal.GetElsePlayer(item.who, 0, false);
        long hostPlayerId = UEGlobal.GetHostPlayerID();
        if (target != null)
        {
            target.Healed(hostPlayerId, item.heal_life);
        }

        return 0;
    }

    private static int On_GSCmd_Object_Is_Invalid(UEGSCmd gsCmd)
    {
        UEGSS2CObjectIsInvalid item = gsCmd as UEGSS2CObjectIsInvalid;

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        // The host's selection is dropped only when it is the object the server reports as
        // invalid; other selections are kept.
        if (host != null && host.GetSelTarget() == item.target)
        {
            host.UNSelectTarget();
        }
        return 0;
    }

    /// <summary>
    /// Merges scene variables into the current world's dictionary and refreshes the task and camp
    /// dialogs when anything changed.
    /// </summary>
    private static int On_GSCmd_Scene_Var_Update(UEGSCmd gsCmd)
    {
        UEGSS2CSceneVarUpdate cmd = gsCmd as UEGSS2CSceneVarUpdate;
        if (cmd != null)
        {
            UEWorld world = UEGlobal.GetCurWorld();
            if (world != null)
            {
                bool isUpdate = false;
                var enumerator = cmd.data.GetEnumerator();
                var lastInfo = enumerator.Current;
                // New keys are added and existing keys are overwritten only if the value differs.
                // Keys missing from the message keep their old values, and isUpdate stays false
                // when every value matches.
                while (enumerator.MoveNext())
                {
                    var info = enumerator.Current;
                    lastInfo = info;
                    if (world.sceneVarInfo.ContainsKey(info.Key))
                    {
                        if (world.sceneVarInfo[info.Key] != info.Value)
                        {
                            isUpdate = true;
                            world.sceneVarInfo[info.Key] = info.Value;
                        }
                    }
                    else
                    {
                        isUpdate = true;
                        world.sceneVarInfo.Add(info.Key, info.Value);
                    }
                }
                if (isUpdate)
                {
                    DlgMainTask dialog = UEGlobal.GetUIMan().GetDialog<DlgMainTask>();
                    if (dialog != null)
                    {
                        dialog.RefreshSceneVarData();
                    }
                    // In a chaos-war dungeon, the value of the last pair enumerated from the
                    // message is passed to SetSaveArean.
                    if (null != UEGlobal.GetDungeon() && UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.CHAOS_WAR && null != UEGlobal.GetChaorsWarMan())
                    {
                        UEGlobal.GetChaorsWarMan().SetSaveArean(lastInfo.Value);
                    }
                    DlgCampSituation campDialg = UEGlobal.GetUIMan().GetDialog<DlgCampSituation>();
                    if (campDialg != null)
                    {
                        campDialg.RefreshSceneVarData();
                    }
                }
            }
        }
        return 0;
    }

    private static int On_GSCmd_Receive_Flowers(UEGSCmd gsCmd)
    {
        UEGSS2CReceiveFlowers item = gsCmd as UEGSS2CReceiveFlowers;
        if (item != null)
        {
            if (UEGlobal.GetHostPlayer() != null)
            {
                // The total flower count is replaced with the server's total, and the dialog and
                // tip show only this delivery's count and sender.
                UEGlobal.GetHostPlayer().Flowers = (uint)item.total_flowers;
            }

            DlgFlowerReceive dlg = UEGlobal.GetUIMan().OpenDialog<DlgFlowerReceive>();
            if (dlg != null)
            {
                dlg.SetData(item.recv_flowers, item.sender_name);
                dlg.ShowTip(true);
                dlg.PlayEffect(item.recv_flowers);
            }

            DlgTipMan dlgtip = UEGlobal.GetUIMan().OpenDialog<DlgTipMan>();
            if (dlgtip != null)
            {
                dlgtip.ShowFlowerTip(string.Format(UEGlobal.GetString("SEND_FLOWER_RECEIVE_SUCCESS"), item.sender_name, item.recv_flowers));
            }
        }
        return 0;
    }

    private static int On_GSCmd_Compensate_Exp_Info(UEGSCmd gsCmd)
    {
        UEGSS2CCompensateExpInfo item = (UEGSCmd)gsCmd as UEGSS2CCompensateExpInfo;
        if (item != null)
        {
            UEExpCompensationMan expMan = UEGlobal.GetExpCompensation();
            if (expMan != null)
            {
                // The compensation manager receives the full message and decides what to offer.
                expMan.ExpCompensationComming(item);
            }
        }

        return 0;
    }

    private static int On_GSCmd_Spare_Blood_Skills(UEGSCmd gsCmd)
    {
        UEGSS2CSpareBloodSkills item = (UEGSCmd)gsCmd as UEGSS2CSpareBloodSkills;
        if (item != null)
        {
            UESkillBloodMan man = UEGlobal.GetSkillBloodMan();
            if (man != null)
            {
                // The spare blood skills are loaded into the blood skill manager before the blood
                // skill dialog redraws.
                man.InitSpareSkill(item.data);
            }
            DlgSkillBlood dlg = UEGlobal.GetUIMan().GetDialog<DlgSkillBlood>();
            if (dlg != null)
            {
                dlg.UpdateShow();
            }
        }

        return 0;
    }

    /// <summary>
    /// Only a failure code has a visible effect, shown as a server error notice. A success code
    /// returns without changes.
    /// </summary>
    private static int On_GsCmd_GAIN_LEAGUE_SKILL_ITEM_RE(UEGSCmd gsCmd)
    {
        UEGSS2CGainLeagueSkillItemRe item = (UEGSCmd)gsCmd as UEGSS2CGainLeagueSkillItemRe;
        if (item != null)
        {
            GNET.GS_ERROR error = (GNET.GS_ERROR)item.res;
            if (error != GNET.GS_ERROR.ERR_SUCCESS)
            {
                UEGlobal.NotifyGSError(error);

                return 0;
            }
        }
        return 0;
    }

    private static int On_GsCmd_GET_LEAGUE_SKILL_ITEM_INFO_RE(UEGSCmd gsCmd)
    {
        UEGSS2CGetLeagueSkillItemInfoRe item = (UEGSCmd)gsCmd as UEGSS2CGetLeagueSkillItemInfoRe;
        if (item != null)
        {
            //获取联盟技能道具信息回应
            if (UEGlobal.GetSkillLeagueMan() != null)
            {
                // A non-zero res is stored as the league award having been taken. The castes and
                // today's league id are stored before the welfare dialog refreshes.
                UEGlobal.GetSkillLeagueMan().HasGetLeagueAward = (item.res == 0) ? false : true;
                UEGlobal.GetSkillLeagueMan().GetAwardLeagueCaste = (LEAGUE_CASTES)item.caste;
                UEGlobal.GetSkillLeagueMan().GetCurDayLeagueCaste = (LEAGUE_CASTES)item.caste_cur_day;
                UEGlobal.GetSkillLeagueMan().GetCurDayLeagueId = item.league_cur_day;
                DlgLeagueWelfare dlg = UEGlobal.GetUIMan().GetDialog<DlgLeagueWelfare>();
                if (dlg != null)
                {
                    dlg.Refresh();
                }
            }
        }
        return 0;
    }

    private static int On_GsCmd_OFFLINE_ROBOT_RE(UEGSCmd gsCmd)
    {
        UEGSS2COfflineRobot item = (UEGSCmd)gsCmd as UEGSS2COfflineRobot;
        if (item != null)
        {
            // A non-zero retcode is shown as an error and the host stays in game. A zero retcode
            // logs the host fully out.
            if (item.retcode != 0)
            {
                UEGlobal.ShowNotify((UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)item.retcode)), DlgTipMan.MessageType.ERROR, false);
                return 0;
            }
            UEGlobal.LogOut(UENetDef.LOGOUT_TYPE.LOGOUT_FULL, true);
        }

        return 0;
    }

    private static int On_GsCmd_EXCHANGE_LIMIT_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CExchangeLimitItemInfo item = (UEGSCmd)gsCmd as UEGSS2CExchangeLimitItemInfo;
        UEHostUser host = UEGlobal.GetHostUser();
        // The daily exchange limits are forwarded only when the message, host user and exchange
        // limit manager all exist.
        if (item != null && host != null && host.ExchangeLimitMan != null)
        {
            host.ExchangeLimitMan.On_GSCmd_Daily_Exchange_Limit_DATA(item);
        }

        return 0;
    }

    private static int On_GsCmd_MountEquipSlotCultivate_RE(UEGSCmd gsCmd)
    {
        UEGSS2CMountEquipSlotCultivateRe item = (UEGSCmd)gsCmd as UEGSS2CMountEquipSlotCultivateRe;
        UEHostMount host = UEGlobal.GetHostMount();
        if (item != null && host != null)
        {
            // The mount manager interprets the slot upgrade first. Its result, together with the
            // raw message, is then passed to the seal upgrade dialog.
            DlgMountSealUpgrade.SlotUpgradeResult result = host.OnMsgMountSlotUpgrade(item);
            DlgMountSealUpgrade dlg = UIManager.Instance.GetDialog<DlgMountSealUpgrade>();
            if (dlg != null)
            {
                dlg.OnSlotUpgradeMsg(result, item, true);
            }
        }

        return 0;
    }

    private static int On_GsCmd_AwakeInfo_RE(UEGSCmd gscmd)
    {
        UEGSS2CAwakeInfo_Re item = (UEGSCmd)gscmd as UEGSS2CAwakeInfo_Re;
        UEHostLuckyAwake man = UEGlobal.GetHostUser().LuckyAwakeMan;
        if (man != null)
        {
            // The list is cleared before adding the item.size entries, so this message replaces
            // the host's awake info instead of merging into it.
            man.AwakeInfoList().Clear();
            for (int i = 0; i < item.size; ++i)
            {
                man.AddAwakeInfo(item.infos[i].lucky_id, item.infos[i].star, item.infos[i].advance);
            }
        }
        return 0;
    }

    private static int On_GsCmd_AwakeLucky_RE(UEGSCmd gscmd)
    {
        UEGSS2CAwakeLucky_Re item = (UEGSCmd)gscmd as UEGSS2CAwakeLucky_Re;
        GNET.GS_ERROR res = (GNET.GS_ERROR)item.retCode;
        if (res != GNET.GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyGSError(res);
            return 0;
        }

        UEHostLuckyAwake man = UEGlobal.GetHostUser().LuckyAwakeMan;
        if (man != null)
        {
            // A newly awakened entry starts with star 0 and advance 1. The success notice is shown
            // only when the awake info dialog exists.
            man.AddAwakeInfo(item.luckyID, 0, 1);
        }

        //更新UI
        DlgAwakeInfo dlg = UEGlobal.GetUIMan().GetDialog<DlgAwakeInfo>();
        if (dlg != null)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("LUCKY_AWAKE_SUCCESS"), DlgTipMan.MessageType.SPECIAL, false);
            dlg.UpdateView();
        }

        return 0;
    }

    private static int On_GsCmd_AwakeStar_RE(UEGSCmd gscmd)
    {
        UEGSS2CAwakeStar_Re item = (UEGSCmd)gscmd as UEGSS2CAwakeStar_Re;
        GNET.GS_ERROR res = (GNET.GS_ERROR)item.retCode;
        if (res != GNET.GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyGSError(res);
            return 0;
        }

        UEHostLuckyAwake man = UEGlobal.GetHostUser().LuckyAwakeMan;
        if (man != null)
        {
            // Errors end the handler before any state changes. On success the star is set and the
            // notice appears only if the star dialog exists.
            man.StarUp(item.luckyID, item.star);
        }

        //刷新UI
        DlgAwakeStar dlg = UEGlobal.GetUIMan().GetDialog<DlgAwakeStar>();
        if (dlg != null)
        {
            dlg.UpdateView();
            UEGlobal.ShowNotify(UEGlobal.GetString("AWAKE_STAR_SUCCESS"), DlgTipMan.MessageType.SUCCES, false);
        }

        return 0;
    }

    private static int On_GsCmd_AwakeAdvance_RE(UEGSCmd gscmd)
    {
        UEGSS2CAwakeAdvance_Re item = (UEGSCmd)gscmd as UEGSS2CAwakeAdvance_Re;
        GNET.GS_ERROR res = (GNET.GS_ERROR)item.retCode;
        if (res != GNET.GS_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyGSError(res);
            return 0;
        }

        UEHostLuckyAwake man = UEGlobal.GetHostUser().LuckyAwakeMan;
        if (man != null)
        {
            // The advance dialog is closed after a successful advance, and the notice is shown
            // only when that dialog exists.
            man.Advance(item.luckyID, item.advance);
        }

        DlgAwakeAdvance dlg = UEGlobal.GetUIMan().GetDialog<DlgAwakeAdvance>();
        if (dlg != null)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("LUCKY_ADVANCE_SUCCESS"), DlgTipMan.MessageType.SPECIAL, false);
            dlg.Close();
        }

        return 0;
    }

    private static int On_GsCmd_HostSwitchProf_RE(UEGSCmd gsCmd)
    {
        UEGSS2CSwitchProf_Re item = gsCmd as UEGSS2CSwitchProf_Re;
        if (item != null)
        {
            // Profession switch and gem convert replies are passed whole to their dialogs; nothing
            // is stored when the dialog does not exist.
            DlgChangeProfession dlg = UEGlobal.GetUIMan().GetDialog<DlgChangeProfession>();
            if (dlg != null)
            {
                dlg.OnChangeProfCmdRe(item);
            }
        }
        return 0;
    }

    private static int On_GsCmd_GemConvert_RE(UEGSCmd gsCmd)
    {
        UEGSS2CGemConvert_Re item = gsCmd as UEGSS2CGemConvert_Re;
        if (item != null)
        {
            DlgGemChange dlg = UEGlobal.GetUIMan().GetDialog<DlgGemChange>();
            if (dlg != null)
            {
                dlg.OnGemChangeCmdRe(item);
            }
        }
        return 0;
    }

    private static int On_GsCmd_HorcruxLatticeInfo_RE(UEGSCmd gsCmd)
    {
        UEGSS2CHorcruxLatticeInfo item = gsCmd as UEGSS2CHorcruxLatticeInfo;
        if (item != null)
        {
            UEHostHorcruxLattice horcruxlatticeMan = UEGlobal.GetHostHorcruxLatticeMan();
            if (horcruxlatticeMan != null)
            {
                horcruxlatticeMan.HorcruxLatticeInfoRe(item);
            }
        }
        return 0;
    }

    /// <summary>
    /// Dispatches by op_type: 1 unlocks a node, 2 powers it up, and 3 washes an edge. Each updates
    /// the lattice manager and then plays the matching tween on the lattice dialog if it exists.
    /// </summary>
    private static int On_GsCmd_HorcruxLattice_RE(UEGSCmd gsCmd)
    {
        UEGSS2CHorcruxLattice_Re item = gsCmd as UEGSS2CHorcruxLattice_Re;
        GNET.GS_ERROR retcode = (GNET.GS_ERROR)item.retcode;
        UEHostHorcruxLattice horcruxlatticeMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (horcruxlatticeMan != null)
        {
            if (item.op_type == 1)      //解锁
            {
                horcruxlatticeMan.HorcruxLatticeRe_unlock(item);

                UIManager uiMan = UEGlobal.GetUIMan();
                if (uiMan != null)
                {
                    DlgHorcruxLattice dlgHorcruxLattice = uiMan.GetDialog<DlgHorcruxLattice>();
                    if (dlgHorcruxLattice != null)
                    {
                        dlgHorcruxLattice.play_node_unlock_tween(item.node_id);
                    }
                }

                UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_LATTICE_NODE_UNLOCK_SUCCESS"), DlgTipMan.MessageType.SPECIAL, false);
            }
            else if (item.op_type == 2) //强化
            {
                // For power-up, only retcode 0 plays the upgrade tween. On failure the failure
                // notice is shown, but the manager still receives the message through
                // HorcruxLatticeRe_powerup.
                if (item.retcode == 0)
                {
                    horcruxlatticeMan.HorcruxLatticeRe_powerup(item);

                    UIManager uiMan = UEGlobal.GetUIMan();
                    if (uiMan != null)
                    {
                        DlgHorcruxLattice dlgHorcruxLattice = uiMan.GetDialog<DlgHorcruxLattice>();
                        if (dlgHorcruxLattice != null)
                        {
                            dlgHorcruxLattice.play_node_upgrade_tween(item.node_id);
                        }
                    }
                }
                else
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_LATTICE_NODE_UPGRADE_FAILED"), DlgTipMan.MessageType.ERROR, false);
                    horcruxlatticeMan.HorcruxLatticeRe_powerup(item);
                }
            }
            else if (item.op_type == 3) //洗点
            {
                horcruxlatticeMan.HorcruxLatticeRe_washedge(item);

                UIManager uiMan = UEGlobal.GetUIMan();
                if (uiMan != null)
                {
                    DlgHorcruxLattice dlgHorcruxLattice = uiMan.GetDialog<DlgHorcruxLattice>();
                    if (dlgHorcruxLattice != null)
                    {
                        dlgHorcruxLattice.play_wash_edge_tween(item.node_id);
                    }
                }
            }
        }
        return 0;
    }

    public static int On_GSCmd_HOST_MEDAL_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CGetHostMedalInfo item = gsCmd as UEGSS2CGetHostMedalInfo;

        UEMilitaryTitleMan man = UEGlobal.GetMilitaryTitleMan();
        if (man != null)
        {
            // Medal info is stored through the military title manager with the big and small title
            // levels and the medal data.
            man.OnMsgHostMedalInfo(item.title_big_level, item.title_small_level, item.hostMedalInfo);
        }

        return 0;
    }

    //军衔升级返回
    public static int On_GSCmd_MILITARY_TITLE_UPGRADE_RE(UEGSCmd gsCmd)
    {
        UEGSS2CMilitaryTitleUpgradeRe item = gsCmd as UEGSS2CMilitaryTitleUpgradeRe;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && item != null)
        {
            // The title levels are stored before the dialogs react. The level dialog is refreshed
            // with -1, while the advance handler passes the new big level.
            host.MilitaryTitleBigLevel = item.title_big_level;
            host.MilitaryTitleSmallLevel = item.title_small_level;
        }
        //提示
        UEGlobal.ShowNotify(UEGlobal.GetString("MILITARY_UPGRADE_SUCCESS"), DlgTipMan.MessageType.SPECIAL, false);

        DlgMilitaryUpgrade dlgUpgrade = UEGlobal.GetUIMan().GetDialog<DlgMilitaryUpgrade>();
        // The upgrade dialog is closed only when it is in upgrade mode. In the advance handler
        // below it closes only in advance mode.
        if (dlgUpgrade != null && dlgUpgrade.IsUpgrade())
        {
            dlgUpgrade.Close();
        }
        DlgMilitaryTitleLevel dlgLvl = UEGlobal.GetUIMan().GetDialog<DlgMilitaryTitleLevel>();
        if (dlgLvl != null)
        {
            dlgLvl.RefreshAllView(-1);
        }
        return 0;
    }

    //军衔进阶返回
    public static int On_GSCmd_MILITARY_TITLE_ADVANCE_RE(UEGSCmd gsCmd)
    {
        UEGSS2CMilitaryTitleAdvanceRe item = gsCmd as UEGSS2CMilitaryTitleAdvanceRe;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && item != null)
        {
            host.MilitaryTitleBigLevel = item.title_big_level;
            host.MilitaryTitleSmallLevel = item.title_small_level;
        }
        //提示
        UEGlobal.ShowNotify(UEGlobal.GetString("MILITARY_ADVANCE_SUCCESS"), DlgTipMan.MessageType.SPECIAL, false);

        DlgMilitaryUpgrade dlgUpgrade = UEGlobal.GetUIMan().GetDialog<DlgMilitaryUpgrade>();
        if (dlgUpgrade != null && dlgUpgrade.IsAdvance())
        {
            dlgUpgrade.Close();
        }
        DlgMilitaryTitleLevel dlgLvl = UEGlobal.GetUIMan().GetDialog<DlgMilitaryTitleLevel>();
        if (dlgLvl != null)
        {
            dlgLvl.RefreshAllView(host.MilitaryTitleBigLevel);
        }
        return 0;
    }

    //解锁勋章槽返回
    public static int On_GSCmd_MILITARY_TITLE_UNLOCK_MEDAL_RE(UEGSCmd gsCmd)
    {
        UEGSS2CMilitaryTitleUnlockMedalRe item = gsCmd as UEGSS2CMilitaryTitleUnlockMedalRe;
        UEMilitaryTitleMan man = UEGlobal.GetMilitaryTitleMan();
        if (man != null && item != null)
        {
            man.OnMsgUnlockMedal(item.title_big_level, item.medal_slot);
            DlgMilitaryTitleLevel dlgLvl = UEGlobal.GetUIMan().GetDialog<DlgMilitaryTitleLevel>();
            if (dlgLvl != null)
            {
                dlgLvl.RefreshMedalSlot(item.title_big_level, item.medal_slot);
            }
        }
        return 0;
    }

    //装备勋章返回
    public static int On_GSCmd_MILITARY_TITLE_INLAY_MEDAL_RE(UEGSCmd gsCmd)
    {
        UEGSS2CMilitaryTitleInlayMedalRe item = gsCmd as UEGSS2CMilitaryTitleInlayMedalRe;
        UEMilitaryTitleMan man = UEGlobal.GetMilitaryTitleMan();
        if (man != null && item != null)
        {
            // The medal item is rebuilt from its id and content before the slot is filled, and
            // InlayMedalRe then receives the inventory index it came from.
            UEIvtrMedal medal = UEIvtrItem.CreateItem((uint)item.medal_id, 0, 1, item.content) as UEIvtrMedal;
            man.OnMsgMedalSlotInfo(item.military_big_level, item.medal_slot, medal);

            man.InlayMedalRe(item.military_big_level, item.medal_slot, (int)item.item_index);
        }
        return 0;
    }

    //卸下勋章返回
    public static int On_GSCmd_MILITARY_TITLE_UNLAY_MEDAL_RE(UEGSCmd gsCmd)
    {
        UEGSS2CMilitaryTitleUnlayMedalRe item = gsCmd as UEGSS2CMilitaryTitleUnlayMedalRe;
        UEMilitaryTitleMan man = UEGlobal.GetMilitaryTitleMan();
        if (man != null && item != null)
        {
            // The slot is cleared by storing null before UnlayMedalRe runs.
            man.OnMsgMedalSlotInfo(item.military_big_level, item.medal_slot, null);
            man.UnlayMedalRe(item.military_big_level, item.medal_slot);
        }
        return 0;
    }

    //军衔勋章升级返回
    public static int On_GSCmd_MILITARY_MEDAL_UPGRADE_RE(UEGSCmd gsCmd)
    {
        UEGSS2CMilitaryMedalUpgradeRe item = gsCmd as UEGSS2CMilitaryMedalUpgradeRe;
        UEMilitaryTitleMan man = UEGlobal.GetMilitaryTitleMan();
        if (man != null && item != null)
        {
            man.UpgradeMedalRe(item.big_level, item.index, item.medal_tid, item.medal_level);
        }
        return 0;
    }

    //军衔勋章分解返回
    public static int On_GSCmd_MILITARY_MEDAL_DECOMPOSE_RE(UEGSCmd gsCmd)
    {
        UEGSS2CMilitaryMedalDecomposeRe item = gsCmd as UEGSS2CMilitaryMedalDecomposeRe;
        UEMilitaryTitleMan man = UEGlobal.GetMilitaryTitleMan();
        if (man != null && item != null)
        {
            man.DecomposeMedalRe();
        }
        return 0;
    }


    public static int On_GSCmd_GENERAL_GROWTH_OP_RE(UEGSCmd gsCmd)
    {
        UEGSS2CGeneralGrowthOpRe item = gsCmd as UEGSS2CGeneralGrowthOpRe;
        UECommonCultivateMan man = UEGlobal.GetCommonCultivateMan();
        if (man != null)
        {
            // The manager stores library, pack, level, blessing and train values first. The dialog
            // then reacts by op_type: 1 unlock, 2 upgrade with the train index, 3 break, which
            // counts as a success when upgrade_suc is 0.
            man.OnReceiveServerInfo(item.lib_id, item.pack_id, item.level, item.blessing, item.train);
        }

        DlgCommonCultivate dlg = UEGlobal.GetUIMan().GetDialog<DlgCommonCultivate>();
        if (dlg != null)
        {
            if (item.op_type == 1)
            {
                dlg.UnlockRe(item.lib_id, item.pack_id);
            }
            if (item.op_type == 2)
            {
                dlg.UpgradeRe(item.lib_id, item.pack_id, item.train_index);
            }
            if (item.op_type == 3)
            {
                dlg.BreakRe(item.upgrade_suc == 0, item.lib_id, item.pack_id);
            }
            
        }
        return 0;
    }

    public static int On_GSCmd_GENERAL_GROWTH_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CGeneralGrowthInfo item = gsCmd as UEGSS2CGeneralGrowthInfo;
        UECommonCultivateMan man = UEGlobal.GetCommonCultivateMan();
        if (man != null)
        {
            man.OnReceiveServerInfo(item);
        }
        return 0;
    }

    public static int On_GSCmd_ACTIVE_GENERAL_GROWTH_RE(UEGSCmd gsCmd)
    {
        UEGSS2CActiveGeneralGrowthRe item = gsCmd as UEGSS2CActiveGeneralGrowthRe;
        UECommonCultivateMan man = UEGlobal.GetCommonCultivateMan();
        if (man != null)
        {
            // Activation is reported to both the manager and the dialog with a flag that is true
            // only when type is 1.
            man.OnReceiveActiveCultivate(item.general_growth_lib, item.general_growth_pack, item.type == 1);
        }

        DlgCommonCultivate dlg = UEGlobal.GetUIMan().GetDialog<DlgCommonCultivate>();
        if (dlg != null)
        {
            dlg.ActiveRe(item.general_growth_lib, item.general_growth_pack, item.type == 1);
        }
        return 0;
    }
    #endregion

    /// <summary>
    /// Registers the handlers with the dispatcher under their S2C protocol ids. A null handler
    /// makes this a no-op. Several handlers are private and are reachable only through the
    /// delegates passed here.
    /// </summary>
    public static void RegistGSCmdHost(UEGSCmdHandler handler)
    {
        if (handler == null)
        {
            return;
        }

        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_NOTIFY_HOST_POS, On_GSCmd_NOTIFY_HOST_POS);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_NOTIFY_HOST_STOP_ATTACK, On_GSCmd_NOTIFY_HOST_STOP_ATTACK);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_NOTIFY_HOST_DIED, On_GSCmd_NOTIFY_HOST_DIED);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_RECEIVE_EXP, On_GSCmd_RECEIVE_EXP);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_UNSELECT, On_GSCmd_UNSELECT);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_SELECT_TARGET, On_GSCmd_SELECT_TARGET);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_OWN_EXT_PROP, On_GSCmd_Own_Ext_Prop);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_HOST_SKILL_DATA, On_GSCmd_Host_Skill_Data);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_HOST_LEARN_SKILL, On_GSCmd_Host_Learn_Skill);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_STOP_SKILL, On_GSCmd_Stop_Skill);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_COOLDOWN_DATA, On_GSCmd_CoolDown_Data);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_SET_COOLDOWN, On_GSCmd_Set_CoolDown);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_NOTIFY_SEAL, On_GSCmd_Notify_Seal);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_DISPEL_SEAL, On_GSCmd_Dispel_Seal);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_UPDATE_SELF_SPEED, On_GSCmd_Update_Self_Speed);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_PLAYER_QTE_NOTIFY, On_GSCmd_PLAYER_QTE_NOTIFY);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_PLAYER_SKIN_DATA, On_GSCmd_Player_Skin_Data);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_PLAYER_UNLOCK_SKIN, On_GSCmd_Player_Unlock_Skin);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_INFO, On_GSCmd_Mount_Info);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_UPGRADE, On_GSCmd_Mount_Upgrade);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_BREAK, On_GSCmd_Mount_Break);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_RIDE, On_GSCmd_Mount_Ride);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_RIDE_INVITE, On_GSCmd_Mount_Ride_Invite);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_RIDE_INVITE_REPLY, On_GSCmd_Mount_Ride_Ride_InviteReply);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_RIDE_JOIN, On_GSCmd_Mount_Ride_Join);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_RIDE_APPLY, On_GSCmd_Mount_Ride_Apply);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_RIDE_APPLY_REPLY, On_GSCmd_Mount_Ride_Ride_ApplyReply);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_RIDE_LEAVE, On_GSCmd_Mount_Ride_Cancle);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_TIME_LIMIT_INFO, On_GSCmd_Mount_Time_Limit_Active);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_UNLOCK, On_GsCmd_Mount_Unlock);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_EQUIP, On_GsCmd_Mount_Equip);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_UNEQUIP, On_GsCmd_Mount_Unload_Equip);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_EQUIP_INFO, On_GsCmd_Mount_Equip_Info);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_EQUIP_EMPOWER, On_GsCmd_Mount_Equip_Empower_Re);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_EQUIP_UPGRADE, On_GsCmd_Mount_Equip_Upgrade_Re);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_PLAYER_REPUTATION, On_GSCmd_Player_Reputation);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_PLAYER_CHANGE_REPUTATION, On_GSCmd_Player_Reputation_Change);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_HOST_ENTER_SANCTUARY, On_GSCmd_HOST_ENTER_SANCTUARY);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_HOST_LEAVE_SANCTUARY, On_GSCmd_HOST_LEAVE_SANCTUARY);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_VITAL_INFO, On_GSCmd_VITAL_INFO);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_HOST_BIND_CASH, On_GSCmd_HOST_BIND_CASH);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_GET_OWNBIND_CASH, On_GSCmd_GET_OWN_BIND_CASH);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_HOST_CASH, On_GSCmd_HOST_CASH);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_PLAYER_ACCOUNT_REPUTATION, On_GSCmd_PLAYER_ACCOUNT_REPUTATION);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_PLAYER_CHANGE_ACCOUNT_REPUTATION, On_GSCmd_PLAYER_CHANGE_ACCOUNT_REPUTATION);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_PLAYER_SET_FORCE_ATTACK_RE, On_GSCmd_PLAYER_SET_FORCE_ATTACK_RE);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_HOST_RESURRECT_INFO, On_GSCmd_Host_Resurrect_Info);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_HOST_OFFLINE_ARENA_INFO, On_GSCmd_HOST_OFFLINE_ARENA_INFO);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_HOST_OFFLINE_ARENA_OPEN, On_GSCmd_HOST_OFFLINE_ARENA_OPEN);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_ENABLE_FREE_PVP_MODE, On_GSCmd_Enable_Free_Pvp_Model);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_INSTANCE_EVA_TIMEOUT, On_GSCmd_INSTANCE_EVA_TIMEOUT);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_FAST_SHOPPING_RE, On_GSCmd_FAST_SHOPPING_RE);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_ITEM_TO_MONEY, On_GSCmd_ITEM_TO_MONEY);

        //翅膀
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_WING_INFO, On_GSCmd_WING_INFO);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_WING_TRAIN_RE, On_GSCmd_WING_TRAIN_RE);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_WING_UPGRADE_RE, On_GSCmd_WING_UPGRADE_RE);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_PLAYER_WING, On_GSCmd_PLAYER_WING);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_WING_TIME_LIMIT_INFO, On_GSCmd_WING_TIME_LIMIT_INFO);

        //翅膀洗练
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_WINGQUENCH_RE, On_GsCmd_WINGQUENCH_RE);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_WINGQUENCH_RESULT_CONFIRM_RE, On_GsCmd_WINGQUENCH_RESULT_CONFIRM_RE);

        //公共天数cd
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_LONG_COOLDOWN, On_GSCmd_LONG_COOLDONW_DATA);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_SET_LONG_COOLDOWN, On_GSCmd_SET_LONG_COOLDOWN);


        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_FATIGUE_INFO, On_GSCmd_FATIGUE_INFO);

        //宝石有关的
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_GEM_INLAY_RESULT, On_GSCmd_INLAY_GEM_RESULT);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_GEM_REMOVE_RESULT, On_GSCmd_REMOVE_GEM_REUSLT);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_GEM_COMPOSE_RESULT, On_GSCmd_COMPOSE_GEM_RESULT);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_REFINE_RESULT, On_GSCmd_REFINE_RESULT);

        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_PLAYER_BE_HEALED, On_GSCmd_Player_Be_Healed);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_NOTIFY_HEALER, On_GSCmd_Notify_Healer);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_OBJECT_IS_INVALID, On_GSCmd_Object_Is_Invalid);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_SCENE_VAR_UPDATE, On_GSCmd_Scene_Var_Update);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_RECEIVE_FLOWERS, On_GSCmd_Receive_Flowers);

        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_COMPENSATE_EXP_INFO, On_GSCmd_Compensate_Exp_Info);

        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_SPARE_BLOOD_SKILLS, On_GSCmd_Spare_Blood_Skills);

        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_GET_LEAGUE_SKILL_ITEM_INFO_RE, On_GsCmd_GET_LEAGUE_SKILL_ITEM_INFO_RE);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_GAIN_LEAGUE_SKILL_ITEM_RE, On_GsCmd_GAIN_LEAGUE_SKILL_ITEM_RE);

        //挂机免费时间点
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_OFFLINE_ROBOT_RE, On_GsCmd_OFFLINE_ROBOT_RE);

        // 日常交易限购
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_EXCHANGE_LIMIT_INFO, On_GsCmd_EXCHANGE_LIMIT_INFO);

        //坐骑洗练返回
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MOUNT_EQUIP_SLOT_CULIVATE_RE, On_GsCmd_MountEquipSlotCultivate_RE);

        //觉醒系统返回
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_AWAKE_INFO_RE, On_GsCmd_AwakeInfo_RE);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_AWAKE_LUCKY_RE, On_GsCmd_AwakeLucky_RE);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_AWAKE_STAR_RE, On_GsCmd_AwakeStar_RE);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_AWAKE_ADVANCE_RE, On_GsCmd_AwakeAdvance_RE);

        //切换转职
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_SWITCH_PROF_RE, On_GsCmd_HostSwitchProf_RE);

        //宝石转换
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_GEM_CONVERT_RE, On_GsCmd_GemConvert_RE);

        //特戒
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_HORCRUX_LATTICE_INFO_RE, On_GsCmd_HorcruxLatticeInfo_RE);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_HORCRUX_LATTICE_RE, On_GsCmd_HorcruxLattice_RE);

        //军衔
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_HOST_MEDAL_INFO, On_GSCmd_HOST_MEDAL_INFO);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MILITARY_TITLE_UPGRADE_RE, On_GSCmd_MILITARY_TITLE_UPGRADE_RE);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MILITARY_TITLE_ADVANCE_RE, On_GSCmd_MILITARY_TITLE_ADVANCE_RE);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MILITARY_TITLE_UNLOCK_MEDAL_RE, On_GSCmd_MILITARY_TITLE_UNLOCK_MEDAL_RE);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MILITARY_TITLE_INLAY_MEDAL_RE, On_GSCmd_MILITARY_TITLE_INLAY_MEDAL_RE);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MILITARY_TITLE_UNLAY_MEDAL_RE, On_GSCmd_MILITARY_TITLE_UNLAY_MEDAL_RE);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MILITARY_MEDAL_DECOMPOSE_RE, On_GSCmd_MILITARY_MEDAL_DECOMPOSE_RE);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_MILITARY_MEDAL_UPGRADE_RE, On_GSCmd_MILITARY_MEDAL_UPGRADE_RE);

        //通用修炼
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_GENERAL_GROWTH_OP_RE, On_GSCmd_GENERAL_GROWTH_OP_RE);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_GENERAL_GROWTH_INFO, On_GSCmd_GENERAL_GROWTH_INFO);
        handler.RegisterCmdHandler((UInt32)UENetDef.S2CProtocol.S2C_CMD_ACTIVE_GENERAL_GROWTH_RE, On_GSCmd_ACTIVE_GENERAL_GROWTH_RE);
    }
}
