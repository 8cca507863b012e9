
/// <summary>
/// Handles four game-server replies about skills, runes and branches. Each one casts the generic
/// command with as, updates the skill-rune manager or host player if present, and then refreshes
/// any open dialog. RegistGSCmdSkillRune binds them to their command ids on a UEGSCmdHandler. All
/// return 0, except a failed branch switch, which returns 1.
/// </summary>
public class UEGSCmdSkillRune
{
    public static int On_GSCmd_BATCH_LEARN_SKILL_RE(UEGSCmd gsCmd)
    {
        UEGSS2CBatchLearnSkillRe cmd = gsCmd as UEGSS2CBatchLearnSkillRe;

        UESkillRune.UESkillRuneMan huwenManager = UEGlobal.GetSkillRuneMan();
        if (huwenManager != null)
        {
            // Pairs are applied in array order; an empty array learns nothing, but the dialog
            // below is still refreshed.
            for (int i = 0; i < cmd.learn_pair.Length; i++)
            {
                huwenManager.LearnSkill(cmd.learn_pair[i].skill_id, cmd.learn_pair[i].base_level);
            }
        }

        // The dialog refresh runs even when the manager is null.
        DlgSkillActive dialog = UEGlobal.GetUIMan().GetDialog<DlgSkillActive>();
        if (dialog != null)
        {
            dialog.UpdateShow();
        }

        return 0;
    }

    public static int On_GSCmd_ACTIVATE_RUNE_SKILL_RE(UEGSCmd gsCmd)
    {
        UEGSS2CActivateRuneSkillRe cmd = gsCmd as UEGSS2CActivateRuneSkillRe;

        UESkillRune.UESkillRuneMan huwenManager = UEGlobal.GetSkillRuneMan();
        if (huwenManager != null)
        {
            huwenManager.ActivateRuneSkill(cmd.skill_type, cmd.skill_id);
        }

        DlgSkillActive dialog = UEGlobal.GetUIMan().GetDialog<DlgSkillActive>();
        if (dialog != null)
        {
            // The tween starts before UpdateShow redraws the dialog.
            dialog.PlayActiveRuneTween();
            dialog.UpdateShow();
        }

        // The slot index is skill_type + 1, so a skill_type of 2 creates shortcut slot 3.
        UEShortcutMan.Get().CreateNormalSkillShortcut(cmd.skill_type + 1); //增加一个快捷栏位置

        return 0;
    }

    public static int On_GSCmd_SWITCH_BRANCH_RE(UEGSCmd gsCmd)
    {
        UEGSS2CSwitchBranchRe cmd = gsCmd as UEGSS2CSwitchBranchRe;

        // Returning here leaves the host's branch and the effect and dialog state unchanged.
        if (cmd.ret != 0)  // 失败
        {
            return 1;
        }

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // Branch is stored before InitResData, so the dialog is built with the new branch
            // value.
            host.Branch = cmd.branch;

            //技能音效放开
            if (BelraVex.BelraVexRoot.EffectMan != null)
            {
                // Effects are released on every successful branch switch, whether or not a dialog
                // is open.
                BelraVex.BelraVexRoot.EffectMan.Release();
            }

            DlgElementPowerShow dialog = UEGlobal.GetUIMan().GetDialog<DlgElementPowerShow>();
            if (dialog != null)
            {
                dialog.InitResData(host.Profession, host.Branch);
            }
        }

        return 0;
    }

    public static int On_GSCmd_BRANCH_DATA(UEGSCmd gsCmd)
    {
        UEGSS2CBranchData cmd = gsCmd as UEGSS2CBranchData;

        if (UEGlobal.GetSkillRuneMan() != null)
        {
            UEGlobal.GetSkillRuneMan().OnCmdBranchData(cmd);
        }

        //新增快捷栏位置      
        for (int i = 0; i < 6; i++)
        {
            UEShortcutMan.Get().CreateNormalSkillShortcut(i);
        }

        //选大天赋标签
        DlgSkillActive dialog = UEGlobal.GetUIMan().GetDialog<DlgSkillActive>();
        if (dialog != null)
        {
            dialog.SelectCurBranch();
        }

        return 0;
    }

    public static void RegistGSCmdSkillRune(UEGSCmdHandler handler)
    {
        // A null handler registers nothing and returns quietly.
        if (null == handler)
            return;

        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.BATCH_LEARN_SKILL_RE, On_GSCmd_BATCH_LEARN_SKILL_RE);
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.ACTIVATE_RUNE_SKILL_RE, On_GSCmd_ACTIVATE_RUNE_SKILL_RE);
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.SWITCH_BRANCH_RE, On_GSCmd_SWITCH_BRANCH_RE);
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.BRANCH_DATA, On_GSCmd_BRANCH_DATA);
    }
}
