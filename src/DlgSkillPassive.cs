/*
 * Shows passive skills in a grid and lets the player unlock them, or upgrade them with money or
 * with league contribution. OnInit caches the host user's PassiveSkillMan, wires the buttons and
 * initializes the grid. The grid's OnInitSkill callback records each cell in mSkillCells by index,
 * and OnSelectSkill fills the detail labels. OnShow rebuilds mSkillCells from the grid's cell
 * list, and UpdateShow binds cell i to the manager's skill at index i. OnShow then selects cell 0
 * so the details show the first skill. The button handlers check what they can on the client, show
 * a notice when a check fails, and otherwise send UEC2SCmd.CmdLearnSkill with flags that tell
 * unlock, money upgrade and contribution upgrade apart. PlayUpgradeEffect finds a cell by skill id
 * and attaches the _effectPath effect under that cell.
 */
using UnityEngine;
using System.Collections.Generic;
using GamePlayCommonStruct;


public class DlgSkillPassive : DlgPanel
{
    /// <summary>
    /// Size of mSkillCells. OnShow writes one slot per grid cell, so a grid with more than 12 cells
    /// would throw an IndexOutOfRangeException there.
    /// </summary>
    public const int SKILL_CELL_COUNT = 12;

    public DlgSimpleGridView _gridViewSkill;

    public UILabel _desc;
    public UILabel _compDesc;
    public UILabel _name;
    public UILabel _lv;

    public DlgButton _upgradeBtn;			// 升级按钮
    public DlgButton _unlockSkillBtn;
    public UILabel _upgradeCostMoney;
    public UILabel _unlockLevel;

    public string _effectPath;              // 解锁 或 升级成功后要播放的特效

    public DlgButton _contributeUpgradeBtn;     // 通过贡献度 提架技能

    public UILabel _contributeNum;              // 贡献度数量

    public GameObject TipFullObj;

    /// <summary>
    /// Slot i holds the grid cell bound to the PassiveSkillMan skill at index i, as set by
    /// UpdateShow.
    /// </summary>
    private DlgPassiveSkillCell[] mSkillCells;
    private UEPassiveSkillMan passiveSkillMan;

    public override void OnInit()
    {
        base.OnInit();

        // Without a host user or a passive skill manager, OnInit stops early. The buttons stay
        // unwired, mSkillCells stays null until OnShow allocates it, and the methods that check
        // passiveSkillMan do nothing.
        if (UEGlobal.GetHostUser() == null)
        {
            return;
        }

        passiveSkillMan = UEGlobal.GetHostUser().PassiveSkillMan;
        if (passiveSkillMan == null)
        {
            return;
        }

        // 技能升级按钮
        if (_upgradeBtn != null)
        {
            _upgradeBtn.SetOnClickCallback(OnUpgradeBtnClick);
        }

        // 通过贡献度 提架技能
        if (_contributeUpgradeBtn != null)
        {
            _contributeUpgradeBtn.SetOnClickCallback(OnContributeUpgradeBtnClick);
        }

        // 解锁 按钮
        if (_unlockSkillBtn != null)
        {
            _unlockSkillBtn.SetOnClickCallback(OnUnlockBtnClick);
        }

        // init passive skill cell.
        mSkillCells = new DlgPassiveSkillCell[SKILL_CELL_COUNT];

        // grid view
        if (_gridViewSkill != null)
        {
            _gridViewSkill.Init(OnInitSkill, OnSelectSkill);
            _gridViewSkill.UpdateView();
        }
    }

    /// <summary>
    /// Linear scan that returns the first cell whose bound skill has the given id. Empty slots and
    /// cells with no skill are skipped, and null is returned when nothing matches.
    /// </summary>
    public DlgPassiveSkillCell GetSkillCell(int skillId)
    {
        for (int i = 0; i < mSkillCells.Length; i++)
        {
            if (mSkillCells[i] != null && mSkillCells[i].SkillData != null && mSkillCells[i].SkillData.GetSkillID() == skillId)
            {
                return mSkillCells[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Rebinds every non-null slot to the manager's skill at the same index, then redraws the grid
    /// so the cells show the new data.
    /// </summary>
    public void UpdateShow()
    {
        if (passiveSkillMan == null)
        {
            return;
        }

        if (mSkillCells != null)
        {
            for (int i = 0; i < mSkillCells.Length; i++)
            {
                if (mSkillCells[i] != null)
                {
                    mSkillCells[i].Init(passiveSkillMan.GetSkillByIndex(i));
                }
            }
        }

        if (_gridViewSkill != null)
        {
            _gridViewSkill.UpdateView();
        }
    }

    /// <summary>
    /// Grid setup callback. A cell that isn't a DlgPassiveSkillCell is stored as null, and
    /// GetSkillCell and UpdateShow later skip that slot.
    /// </summary>
    public void OnInitSkill(DlgGridCell cell, int index)
    {
        mSkillCells[index] = cell as DlgPassiveSkillCell;
    }

    /// <summary>
    /// select skill..
    /// </summary>
    private void OnSelectSkill(DlgGridCell cell, int index)
    {
        // Writes "Error" into the description only when the selected cell is the wrong type. A
        // missing skill, a skill id of 0 or less, or a missing manager returns before any label
        // changes, so the previous selection's text stays on screen.
        DlgPassiveSkillCell passiveCell = cell as DlgPassiveSkillCell;
        if (passiveCell == null)
        {
            if (_desc != null)
            {
                _desc.text = "Error";
            }
            return;
        }

        UESkillPassive skill = passiveCell.SkillData;
        if (skill == null)
        {
            return;
        }

        if (skill.GetSkillID() <= 0)
        {
            return;
        }

        if (passiveSkillMan == null)
        {
            return;
        }

        // 技能升级 需要花费的金钱
        if (_upgradeCostMoney != null && UEGlobal.GetHostTreasure() != null)
        {
            _upgradeCostMoney.text = skill.GetUpgradeCostMoney().ToString();
            // Red marks an upgrade the player can't afford. For example, a cost of 500 with 300
            // money shows "500" in red.
            _upgradeCostMoney.color = UEGlobal.GetHostTreasure().CheckMoney(skill.GetUpgradeCostMoney(), false) ? Color.white : Color.red;
        }

        // 贡献度 需要花费的贡献度
        if (_contributeNum != null)
        {
            _contributeNum.text = skill.GetUpgradeCostLeagueContribute().ToString();
            // Red marks too little contribution. For example, a cost of 30 with 20 held shows "30"
            // in red, the same comparison OnContributeUpgradeBtnClick uses.
            _contributeNum.color = skill.GetUpgradeCostLeagueContribute() <= UEGlobal.GetHostUsingContribute() ? Color.white : Color.red;
        }

        // 获得 描述信息
        string baseDesc;
        string compareDesc;
        string name;
        string level;
        string nextLvExtractEffect;
        string nextLvCompareEffect;
        bool nextLvCompareEffectFlag;
        string skillIconName;
        skill.GetDesc(out baseDesc, out compareDesc, out name, out level, out nextLvExtractEffect, out nextLvCompareEffect, out nextLvCompareEffectFlag, out skillIconName);

        if (_desc != null)
        {
            _desc.text = baseDesc;
        }

        if (_compDesc != null)
        {
            _compDesc.text = compareDesc;
        }

        if (_name != null)
        {
            _name.text = name;
            UIUtility.AppendDebugID(_name, skill.GetSkillID());
        }

        if (TipFullObj != null)
        {
            // The full-level tip is hidden first, and the branches below turn it back on when it
            // applies.
            TipFullObj.SetActive(false);
        }

        if (_lv != null)
        {
            _lv.text = UIUtility.GetLevelText(skill.GetSkillLevel());
        }

        // Three cases. An inherent skill hides all three buttons, clears the level text and shows
        // the tip. A locked skill shows only the unlock button and an unlock hint. Any other skill
        // shows both upgrade buttons, plus the tip when its money cost is 0. The inherent and
        // upgradeable cases act only while the grid has a selected passive cell.
        if (skill.IsInHerentSkills())
        {
            DlgPassiveSkillCell curSkillCell = _gridViewSkill.GetSelectedCell() as DlgPassiveSkillCell;
            if (curSkillCell != null)
            {
                if(curSkillCell.SkillData != null)
                {
                    TipFullObj.SetActive(true);
                }

                if (_unlockSkillBtn != null)
                {
                    _unlockSkillBtn.Show(false);
                }

                if (_upgradeBtn != null)
                {
                    _upgradeBtn.Show(false);
                }

                if(_contributeUpgradeBtn != null)
                {
                    _contributeUpgradeBtn.Show(false);
                }

                if (_lv != null)
                {
                    _lv.text = string.Empty;
                }
            }
        }
        else if (skill.IsLocked())
        {
            if (_unlockLevel != null)
            {
                // When the unlock level exceeds the skill's max level limit, the hint is formatted
                // with the unlock level. For example, an unlock level of 40 against a limit of 30
                // fills the string with "40". Otherwise the plain hint string is used.
                if (skill.GetUnlockLevel() > skill.GetMaxLevelLimit())
                {
                    _unlockLevel.text = string.Format(UEGlobal.GetString("UNLOCK_PASSIVE_SKILL_LIMIT"), skill.GetUnlockLevel().ToString());
                }
                else
                {
                    _unlockLevel.text = UEGlobal.GetString("UNLOCK_PASSIVE_SKILL");
                }
            }

            if (_unlockSkillBtn != null)
            {
                _unlockSkillBtn.Show(true);
            }

            if (_upgradeBtn != null)
            {
                _upgradeBtn.Show(false);
            }

            if (_contributeUpgradeBtn != null)
            {
                _contributeUpgradeBtn.Show(false);
            }
        }
        else
        {
            DlgPassiveSkillCell curSkillCell = _gridViewSkill.GetSelectedCell() as DlgPassiveSkillCell;
            if (curSkillCell != null)
            {
                
                // A money upgrade cost of 0 is the condition for showing the tip. The upgrade
                // buttons are still shown below.
                if (curSkillCell.SkillData != null && curSkillCell.SkillData.GetUpgradeCostMoney() == 0)
                {
                    TipFullObj.SetActive(true);
                }

                if (_unlockSkillBtn != null)
                {
                    _unlockSkillBtn.Show(false);
                }

                if (_upgradeBtn != null)
                {
                    _upgradeBtn.Show(true);
                }

                if (_contributeUpgradeBtn != null)
                {
                    _contributeUpgradeBtn.Show(true);
                }
            }
        }
    }

    /// <summary>
    /// Runs its checks in order: manager, selected cell, treasure and skill, inherent skill, money,
    /// player level cap, then the skill's own max level. It sends CmdLearnSkill with false, the
    /// same flag the contribution upgrade passes as its second argument.
    /// </summary>
    void OnUpgradeBtnClick()
    {
        if (passiveSkillMan == null)
        {
            return;
        }

        DlgPassiveSkillCell cell = _gridViewSkill.GetSelectedCell() as DlgPassiveSkillCell;
        if (cell == null)
        {
            return;
        }

        UESkillPassive skill = cell.SkillData;
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();

        if (treasure == null || skill == null)
        {
            return;
        }

        if (skill.IsInHerentSkills())
        {
            return;
        }

        if (!treasure.CheckMoney(skill.GetUpgradeCostMoney()))
        {
            return;
        }

        // A skill can't go past the host player's level. For example, a level 20 player with a
        // level 20 skill gets the SKILL_ACHIVE_MAX_LIMIT error.
        if (skill.GetSkillLevel() >= UEGlobal.GetHostPlayer().Level)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("SKILL_ACHIVE_MAX_LIMIT"), DlgTipMan.MessageType.ERROR);
            return;
        }

        if (skill.GetMaxLevelLimit() <= skill.GetSkillLevel())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("RELEATED_SKILL_LIMIT"), DlgTipMan.MessageType.SUCCES);
            return;
        }

        UEC2SCmd.CmdLearnSkill(skill.GetSkillID(), false);
    }

    /// <summary>
    /// Same level checks as the money upgrade, but the cost is league contribution. The request
    /// adds a third argument, true, to CmdLearnSkill.
    /// </summary>
    void OnContributeUpgradeBtnClick()
    {
		DlgPassiveSkillCell cell = _gridViewSkill.GetSelectedCell() as DlgPassiveSkillCell;
		if (cell != null && cell.SkillData != null)
        {
            UESkillPassive skill = cell.SkillData;
            if (skill == null)
            {
                return;
            }

            if (skill.IsInHerentSkills())
            {
                return;
            }

            // 检查代价（贡献度）
            if (UEGlobal.GetHostUsingContribute() < cell.SkillData.GetUpgradeCostLeagueContribute())
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_CONTRIBUTE_NOT_ENOUGH"), DlgTipMan.MessageType.ERROR);
                return;
            }

			// 检查 是否可以提升了
			if (skill.GetSkillLevel() >= UEGlobal.GetHostPlayer().Level)
			{
                UEGlobal.ShowNotify(UEGlobal.GetString("SKILL_ACHIVE_MAX_LIMIT"), DlgTipMan.MessageType.ERROR);
				return;
			}

			if (skill.GetMaxLevelLimit() <= skill.GetSkillLevel())
			{
                UEGlobal.ShowNotify(UEGlobal.GetString("RELEATED_SKILL_LIMIT"), DlgTipMan.MessageType.SUCCES);
                return;
			}

			UEC2SCmd.CmdLearnSkill(skill.GetSkillID(), false, true);
		}
	}

    /// <summary>
    /// Unlocking requires the prerequisite skill to reach the needed level. For example, needing 5
    /// with 3 shows the notice formatted with 5. The request passes true as the second
    /// CmdLearnSkill argument.
    /// </summary>
    void OnUnlockBtnClick()
    {
        DlgPassiveSkillCell cell = _gridViewSkill.GetSelectedCell() as DlgPassiveSkillCell;
        if (cell != null && cell.SkillData != null)
        {
            if (cell.SkillData.IsInHerentSkills())
            {
                return;
            }


            if (cell.SkillData.GetNeedPreSkillLevel() > cell.SkillData.GetPreSkillLevel())
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("NOT_ENOUGH_PREMISE_LEVEL"), cell.SkillData.GetNeedPreSkillLevel()), DlgTipMan.MessageType.SUCCES);
                return;
            }

            UEC2SCmd.CmdLearnSkill(cell.SkillData.GetSkillID(), true);
        }
    }

    /// <summary>
    /// mSkillCells is allocated here too, because OnInit may have returned before creating it.
    /// Cells are copied from the grid before UpdateShow binds them, and selecting cell 0 afterwards
    /// fills the detail labels through OnSelectSkill.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();

        if (mSkillCells == null)
        {
            mSkillCells = new DlgPassiveSkillCell[SKILL_CELL_COUNT];
        }

        List<DlgGridCell> cellList = _gridViewSkill.GetCellList();
        for (int i = 0; i < cellList.Count; i++)
        {
            mSkillCells[i] = cellList[i] as DlgPassiveSkillCell;
        }

        UpdateShow();

        if (_gridViewSkill != null)
        {
            _gridViewSkill.SelectCell(0, true);
        }
    }

    /// <summary>
    /// Nothing plays if no cell has this skill id, the cell has no "EffectNode" child, or
    /// _effectPath is empty.
    /// </summary>
    public void PlayUpgradeEffect(int skillID)
    {
        DlgPassiveSkillCell skillCell = GetSkillCell(skillID);
        if (skillCell != null)
        {
			Transform trans = skillCell.transform.Find("EffectNode");
			if (trans != null && !string.IsNullOrEmpty(_effectPath))
            {
                UEGlobal.AddUIEffect(_effectPath, trans);
            }
        }
    }
	
    /// <summary>
    /// Plays the unlock-skill tween event on this panel's game object.
    /// </summary>
    public void playUnlockSound()
    {
        UEUITools.PlayTween(gameObject, (int)EGamePlayTweenEvent.TweenEvent_UnlockSkill, true);
    }
	
	/// <summary>
	/// Plays the skill level-up tween event on this panel's game object.
	/// </summary>
	public void playLevelUpSound()
    {
        UEUITools.PlayTween(gameObject, (int)EGamePlayTweenEvent.TweenEvent_SkillLevelUp, true);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Drops the cell references on destroy.
        mSkillCells = null;
    }
}
