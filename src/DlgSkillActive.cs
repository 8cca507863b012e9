using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The active-skill tab of DlgSkillMain: the skill on one shortcut button of the host's branch
/// (the activated rune skill, else the button's default), its level and texts, and the button
/// that asks the server to raise it, or to raise the skills of all the buttons at once; rune button
/// r activates the button's rune r.
/// </summary>
public class DlgSkillActive : DlgPanel
{
    public UILabel _name;
    public UILabel _lv;
    public UILabel _desc;
    public UILabel _upgradeCostMoney;
    public DlgButton _upgradeBtn;
    public DlgButton _upgradeAllBtn;
    public DlgButton _nextSkillBtn;         // shows the skill of the next shortcut button
    public DlgButton[] _runeBtns;           // by rune position
    public string _effectPath;              // played on the panel after an upgrade
    public int _skillBtnCount = 5;          // shortcut buttons 1 .. count hold skills

    private int mBranch;
    private int mSelBtn = 1;

    public override void OnInit()
    {
        base.OnInit();

        if (_upgradeBtn != null)
        {
            _upgradeBtn.SetOnClickCallback(OnUpgradeBtnClick);
        }
        if (_upgradeAllBtn != null)
        {
            _upgradeAllBtn.SetOnClickCallback(OnUpgradeAllBtnClick);
        }
        if (_nextSkillBtn != null)
        {
            _nextSkillBtn.SetOnClickCallback(OnNextSkillBtnClick);
        }
        for (int i = 0; _runeBtns != null && i < _runeBtns.Length; i++)
        {
            int rune = i;
            if (_runeBtns[i] != null)
            {
                _runeBtns[i].SetOnClickCallback(() => OnRuneBtnClick(rune));
            }
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        SelectCurBranch();
    }

    /// <summary>
    /// The id of the skill shown; 0 when the button holds none.
    /// </summary>
    public int GetSelSkillID()
    {
        UESkillRuneMan runeMan = UEGlobal.GetSkillRuneMan();
        return runeMan != null ? runeMan.GetDefaultSkillID(mBranch, mSelBtn) : 0;
    }

    public void UpdateShow()
    {
        int skillId = GetSelSkillID();
        UEHostUserSkill userSkill = UEGlobal.GetHostUserSkill();
        int level = userSkill != null ? userSkill.GetSkillLevel(skillId) : 0;

        string desc, compare, name, levelText, nextDesc, nextCompare, icon;
        bool hasNext;
        UESkill.GetDesc(skillId, level, out desc, out compare, out name, out levelText, out nextDesc, out nextCompare, out hasNext, out icon);

        if (_name != null)
        {
            _name.text = name;
            UIUtility.AppendDebugID(_name, skillId);
        }
        if (_lv != null)
        {
            _lv.text = levelText;
        }
        if (_desc != null)
        {
            _desc.text = desc;
        }
        if (_upgradeCostMoney != null)
        {
            _upgradeCostMoney.text = GetUpgradeCostMoney(skillId, level).ToString();
        }
    }

    // the money the next level of a skill costs (its learn record); 0 past the last level
    static long GetUpgradeCostMoney(int skillId, int level)
    {
        SkillsMan skillMan = UEGlobal.GetSkillMan();
        SkillExpTypes.SKILL_ESSENCE essence = UESkill.GetEssence(skillId);
        SkillExpTypes.SKILL_LEARN learn = skillMan != null && essence != null ? skillMan.GetLearn(essence.learn_id) : null;
        return learn != null && learn.upgradeMoney != null && level >= 0 && level < learn.upgradeMoney.Length ? learn.upgradeMoney[level] : 0;
    }

    public void PlayActiveRuneTween()
    {
        UEUITools.PlayTween(gameObject, (int)GamePlayCommonStruct.EGamePlayTweenEvent.TweenEvent_UnlockSkill, true);
    }

    /// <summary>
    /// Shows the host's current branch (as the branch data or a switch left it).
    /// </summary>
    public void SelectCurBranch()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        mBranch = host != null ? host.Branch : 0;
        UpdateShow();
    }

    public void PlayUpgradeEffect(object skill_id)
    {
        if (skill_id != null && Convert.ToInt32(skill_id) == GetSelSkillID() && !string.IsNullOrEmpty(_effectPath))
        {
            UEGlobal.AddUIEffect(_effectPath, transform);
        }
    }

    void OnNextSkillBtnClick()
    {
        mSelBtn = mSelBtn % Math.Max(1, _skillBtnCount) + 1;
        UpdateShow();
    }

    /// <summary>
    /// Checks in order: a skill on the button, the skill's level under the player's level, the
    /// money; then the learn request goes out (the server's learn answer refreshes the tab).
    /// </summary>
    void OnUpgradeBtnClick()
    {
        int skillId = GetSelSkillID();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UEHostUserSkill userSkill = UEGlobal.GetHostUserSkill();
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        if (skillId <= 0 || host == null || userSkill == null || treasure == null)
        {
            return;
        }
        int level = userSkill.GetSkillLevel(skillId);
        if (level >= host.Level)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("SKILL_ACHIVE_MAX_LIMIT"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (!treasure.CheckMoney(GetUpgradeCostMoney(skillId, level), true))
        {
            return;
        }
        UEC2SCmd.CmdLearnSkill(skillId, false);
    }

    /// <summary>
    /// Asks the server to activate rune runePos of the shown button, when the button has that
    /// rune and it is not the skill the button casts now.
    /// </summary>
    void OnRuneBtnClick(int runePos)
    {
        SkillShortcutSet set = UESkillRuneMan.GetShortcutSet(mBranch);
        SkillMacro macro = set != null ? set.GetSkillMacro(mSelBtn) : null;
        RuneSkill rune = macro != null ? macro.GetRuneSkill(runePos) : null;
        if (rune == null || rune.defaultSkillId == GetSelSkillID())
        {
            return;
        }
        UEC2SCmd.ActivateRuneSkill(mSelBtn - 1, rune.defaultSkillId);
    }

    /// <summary>
    /// Asks the server to raise at once every learned skill of the buttons that is below the
    /// player's level; with none, the player is told the skills are at their limit.
    /// </summary>
    void OnUpgradeAllBtnClick()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UEHostUserSkill userSkill = UEGlobal.GetHostUserSkill();
        UESkillRuneMan runeMan = UEGlobal.GetSkillRuneMan();
        if (host == null || userSkill == null || runeMan == null)
        {
            return;
        }
        List<int> ids = new List<int>();
        for (int btn = 1; btn <= _skillBtnCount; btn++)
        {
            int id = runeMan.GetDefaultSkillID(mBranch, btn);
            int level = userSkill.GetSkillLevel(id);
            if (id > 0 && level > 0 && level < host.Level && !ids.Contains(id))
            {
                ids.Add(id);
            }
        }
        if (ids.Count == 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("SKILL_ACHIVE_MAX_LIMIT"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEC2SCmd.BatchLearnSkill(ids.ToArray());
    }
}
