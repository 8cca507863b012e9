/*
 * Lists the weapon flash effect levels for the host's profession and shows the requirements and
 * state of the selected level. OnInit loads the profession's settings and drops the levels the
 * host's player level has not reached. It caches the total equipment reinforce and gem levels,
 * wires the buttons, fills the scroll view, and selects the level the player is working toward.
 * Selecting a cell clears the detail panel and refills it from the config tables. The host's
 * MaxEffectLvl, MaxActiveEffectLvl and ServerEffectLvl then decide whether the use, unlock or
 * forge controls appear. The use and unlock buttons hide themselves and send a command with the
 * selected level. OnShow re-reads the cached levels and redraws the current selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgFlash : DlgPanel
{
    public static bool IsQuickAction = false;
    public DlgScrollView _scrollView;

    public UILabel _flashName;
    public UILabel _equipDes1;
    public UILabel _equipDes2;
    public GameObject GemConditionNode;
    public UILabel _gemDes1;
    public UILabel _gemDes2;

    public GameObject _equipCheckMark;
    public GameObject _gemCheckMark;

    public UILabel _progressEquip;
    public UISlider _equipSlider;

    public UILabel _progressGem;
    public UISlider _gemSlider;

    public DlgButton _enhanceEquipBtn;
    public DlgButton _enhanceGemBtn;
    public GameObject _forgeRoot;
    public DlgButton _unlockBtn;
    public DlgButton _useBtn;

    public GameObject _usingObj;

    public DlgWeaponPreivew _weaponPreview;

    /// <summary>
    /// Settings left after OnInit's trimming; position i here is scroll cell i and curIndex.
    /// </summary>
    private List<UEWeaponEnhanceConf.WeaponEnhanceSetting> _data;

    /// <summary>
    /// -1 means nothing selected yet; the click handlers only guard the upper bound.
    /// </summary>
    private int curIndex = -1;

    /// <summary>
    /// Cached total reinforce and gem levels across equipment, used as progress numerators;
    /// refreshed in OnInit and on every OnShow.
    /// </summary>
    private int curReinforceLv;
    private int curGemLv;

    public override void OnInit()
    {
        base.OnInit();

        // Clearing first leaves the detail panel blank if any of the early returns below fires.
        this.ResetContent();

        _data = UEGlobal.GetProfWeaponEnhanceSetting(UEGlobal.GetHostPlayer().Profession);
        if (_data == null || _data.Count < 1)
        {
            return;
        }

        SPECIAL_ID_CONFIG idConf = UEDataUtil.GetSpecialIDConfig();
        if (idConf == null)
        {
            return;
        }

        int lvl = UEGlobal.GetHostPlayerLevel();
        // Walking from the end keeps RemoveAt from shifting entries not yet checked. Entry i stays
        // only if the threshold array has a slot i and the host level reaches it. Example:
        // thresholds [1, 20, 40] with level 25 keep entries 0 and 1 and drop entry 2 and any entry
        // past the array.
        for (int i = _data.Count - 1; i >= 0; --i)
        {
            if (i >= idConf.unlock_effect_required_player_lvl.Length || lvl < idConf.unlock_effect_required_player_lvl[i])
            {
                _data.RemoveAt(i);
            }
        }

        curReinforceLv = GetCurEquipmentEnhanceLv();
        curGemLv = GetCurEquipmentGemLv();

        if (_enhanceEquipBtn != null)
        {
            _enhanceEquipBtn.SetOnClickCallback(OpenReinforceUI);
        }
        if (_enhanceGemBtn != null)
        {
            _enhanceGemBtn.SetOnClickCallback(OpenGemUI);
        }
        if (_useBtn != null)
        {
            _useBtn.SetOnClickCallback(OnClickUseBtn);
        }
        if (_unlockBtn != null)
        {
            _unlockBtn.SetOnClickCallback(OnClickUnlockBtn);
        }

        if (_scrollView != null)
        {
            _scrollView.Init(_data.Count, OnCreateScrollCell, OnSelectScrollCell);
        }

        // Picks the default selection. If every reached level is already active (MaxEffectLvl
        // equals MaxActiveEffectLvl), it targets the next level; otherwise it targets
        // MaxEffectLvl. Example: both at 3 targets lv 4, and if no entry has lv 4 it falls back to
        // the last entry. With no host player the index stays -1.
        int willLightIndex = -1;
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player != null)
        {
            int needLightLv = player.MaxEffectLvl;
            if (player.MaxEffectLvl == player.MaxActiveEffectLvl)
            {
                needLightLv++;
            }
            for (int i = 0; i < _data.Count; ++i)
            {
                if (_data[i].lv == needLightLv)
                {
                    willLightIndex = i;
                    break;
                }
            }
            if (willLightIndex == -1)
            {
                willLightIndex = _data.Count - 1;
            }
        }

        if (_scrollView != null)
        {
            _scrollView.UpdateView(willLightIndex);
            _scrollView.SelectAndScrollToCell(willLightIndex, false, true);
        }
    }

    /// <summary>
    /// Gates the gem panel on the gem-inlay level limit from the first red-point level entry. Below
    /// that level, it shows an error with the required level and opens nothing.
    /// </summary>
    private void OpenGemUI()
    {
        var limit = UIDataUtil.GetLstRedPointLevel();
        if (limit != null && limit.Count > 0)
        {
            var data1 = UIDataUtil.GetGeneralLimit(limit[0].gem_inlay);
            if (data1 != null)
            {
                if (UEGlobal.GetHostPlayerLevel() < data1.limitLv)
                {
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("WEAPON_FLASH_GEM_OPEN_LEVEL_HINT"), data1.limitLv),DlgTipMan.MessageType.ERROR);
                    return;
                }
            }
        }
        DlgEquipMain equipMain = UEGlobal.GetUIMan().OpenDialog<DlgEquipMain>();
        if (equipMain != null) equipMain.OpenChild(DlgEquipMain.ChildPanelEnum.gem);
    }

    private void OpenReinforceUI()
    {
        DlgEquipMain equipMain = UEGlobal.GetUIMan().OpenDialog<DlgEquipMain>();
        if (equipMain != null) equipMain.OpenChild(DlgEquipMain.ChildPanelEnum.reinfore);
    }

    /// <summary>
    /// The button is hidden before the command is sent, so a second press cannot resend while the
    /// panel still shows the old state.
    /// </summary>
    private void OnClickUnlockBtn()
    {
        if (_data == null || curIndex >= _data.Count)
        {
            return;
        }

        if (_unlockBtn != null)
        {
            _unlockBtn.Hide();
        }

        UEC2SCmd.CmdPlayerUnlockEffectLv(_data[curIndex].lv);
    }

    /// <summary>
    /// Treats lv as 1-based and selects cell lv - 1, which lines up only while the trimmed list
    /// runs from level 1 without gaps.
    /// </summary>
    public void FocusOnFlash(int lv)
    {
        if (_scrollView != null)
        {
            _scrollView.SelectAndScrollToCell(lv - 1, false, true);
        }
    }

    private void OnClickUseBtn()
    {
        if (_data == null || curIndex >= _data.Count)
        {
            return;
        }

        if (_useBtn != null)
        {
            _useBtn.Hide();
        }

        UEC2SCmd.CmdPlayerSwitchEffectLv(_data[curIndex].lv);
    }

    /// <summary>
    /// Redraws the detail panel for the current selection and does nothing before one exists.
    /// </summary>
    public void RefreshUI()
    {
        if (_data == null || curIndex < 0 || curIndex >= _data.Count)
        {
            return;
        }

        OnSelectScrollCell(null, curIndex);
    }

    /// <summary>
    /// Re-runs the per-cell lock, in-use and red point state for every cell the scroll view holds,
    /// for example after effect levels change.
    /// </summary>
    public void UpdateScrollCellState()
    {
        if (_scrollView == null)
        {
            return;
        }

        for (int i = 0; i < _scrollView.GetCellCount(); ++i)
        {
            UpdateScrollViewCell(_scrollView.GetCell(i), i);
        }
    }

    public void OnCreateScrollCell(DlgGridCell item, int index)
    {
        if (_data == null || item == null)
        {
            return;
        }

        UpdateScrollViewCell(item, index);
    }

    /// <summary>
    /// The name comes from the right weapon when present, otherwise from the left weapon. Levels up
    /// to MaxActiveEffectLvl show as unlocked. The level equal to ServerEffectLvl shows the in-use
    /// marker instead of the unlocked label. A red point marks levels above MaxActiveEffectLvl but
    /// not above MaxEffectLvl; for example, active 2 and max 4 mark levels 3 and 4.
    /// </summary>
    public void UpdateScrollViewCell(DlgGridCell item, int index)
    {
        var cell = item as DlgFlashCell;
        item.Index = index;
        if (cell._locked != null)
        {
            if (_data[index].RightWeapon != null)
            {
                cell._unLockFont.text = _data[index].RightWeapon.uiShowName;
                cell._lockedFont.text = _data[index].RightWeapon.uiShowName;
                cell._usingFont.text = _data[index].RightWeapon.uiShowName;
            }
            else if (_data[index].LeftWeapon != null)
            {
                cell._unLockFont.text = _data[index].LeftWeapon.uiShowName;
                cell._lockedFont.text = _data[index].LeftWeapon.uiShowName;
                cell._usingFont.text = _data[index].LeftWeapon.uiShowName;
            }

            // 刷新flash状态
            UEHostPlayer player = UEGlobal.GetHostPlayer();
            if (player != null)
            {
                if (player.MaxActiveEffectLvl >= _data[index].lv)
                {
                    cell._locked.SetActive(false);
                    cell._lockedFont.gameObject.SetActive(false);
                    cell._unLockFont.gameObject.SetActive(true);
                }
				else
				{
					cell._locked.SetActive(true);
					cell._lockedFont.gameObject.SetActive(true);
					cell._unLockFont.gameObject.SetActive(false);
				}

                // This only switches the in-use marker and the unlocked label; the locked label
                // and lock icon keep what the branch above set.
                if (player.ServerEffectLvl == _data[index].lv)
                {
                    if (cell != null)
                    {
                        cell._beingUsed.SetActive(true);
                        cell._unLockFont.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (cell != null)
                    {
                        cell._beingUsed.SetActive(false);
                    }
                }

                // 刷新红点
                cell.ShowRedPoint(_data[index].lv > player.MaxActiveEffectLvl && !(_data[index].lv > player.MaxEffectLvl), DlgButton.RedPointType.Yellow);
            }
        }
    }

    /// <summary>
    /// Only the upper bound of index is checked. The method clears the panel, records curIndex, and
    /// previews the level on the horcrux if the host has one, otherwise on the weapon. It then
    /// fills the name, the requirement texts and progress, and finally the state controls.
    /// </summary>
    public void OnSelectScrollCell(DlgGridCell item, int index)
    {
        if (_data == null)
        {
            return;
        }

        if (index < _data.Count)
        {
            ResetContent();
            curIndex = index;

            if (_weaponPreview != null)
            {
                if (UEGlobal.GetHostPlayer().HorcruxId != 0)
                {
                    _weaponPreview.RefreshUIByHorcrux(UEGlobal.GetHostPlayer().HorcruxId, _data[index].lv);
                }
                else
                {
                    _weaponPreview.RefreshUIByWeapon(UEGlobal.GetHostPlayer().GetWeaponID(), _data[index].lv);
                }
            }

            if (_flashName != null)
            {
                if (_data[index].RightWeapon != null)
                {
                    _flashName.text = _data[index].RightWeapon.uiShowName;
                }
                else if (_data[index].LeftWeapon != null)
                {
                    _flashName.text = _data[index].LeftWeapon.uiShowName;
                }
            }

            int gemlv = 0;
            SPECIAL_ID_CONFIG config = UEDataUtil.GetSpecialIDConfig();
            if (config != null)
            {
                // The requirement arrays are indexed by lv - 1, so level 1 reads slot 0. Example:
                // current reinforce 30 against a requirement of 50 shows "(30/50)" and a slider at
                // 0.6.
                int reinforcelv = config.effect_require_enhance_lvl[_data[index].lv - 1];
                if (_equipDes1 != null)
                {
                    _equipDes1.text = string.Format(UEGlobal.GetString("WEAPON_FLASH_EQUIP_REQUIREMENT"), reinforcelv);
                }
                if (_equipDes2 != null)
                {
                    _equipDes2.text = string.Format(UEGlobal.GetString("WEAPON_FLASH_EQUIP_REQUIREMENT"), reinforcelv);
                }
                if (_progressEquip != null)
                {
                    _progressEquip.text = "(" + curReinforceLv.ToString() + "/" + reinforcelv.ToString() + ")";
                }
                if (_equipSlider != null)
                {
                    _equipSlider.value = (float)curReinforceLv / reinforcelv;
                }

                // A gem requirement of 0 means this level has none, so the gem section stays
                // hidden and the gem check mark stays off in every branch below.
                gemlv = config.effect_require_gem_lvl[_data[index].lv - 1];
                if (gemlv > 0)
                {
                    if (GemConditionNode != null)
                    {
                        GemConditionNode.SetActive(true);
                    }
                    if (_gemDes1 != null)
                    {
                        _gemDes1.text = string.Format(UEGlobal.GetString("WEAPON_FLASH_GEM_REQUIREMENT"), gemlv);
                    }
                    if (_gemDes2 != null)
                    {
                        _gemDes2.text = string.Format(UEGlobal.GetString("WEAPON_FLASH_GEM_REQUIREMENT"), gemlv);
                    }
                    if (_progressGem != null)
                    {
                        _progressGem.text = "(" + curGemLv.ToString() + "/" + gemlv.ToString() + ")";
                    }
                    if (_gemSlider != null)
                    {
                        _gemSlider.value = (float)curGemLv / gemlv;
                    }
                }
                else
                {
                    if (GemConditionNode != null)
                    {
                        GemConditionNode.SetActive(false);
                    }
                }
            }

            UEHostPlayer player = UEGlobal.GetHostPlayer();
            if (player != null)
            {
                // Branch order matters: the in-use level also passes the active test, so it must
                // be checked first. Active but not in use shows Use. Reached but not active shows
                // Unlock. Anything above MaxEffectLvl shows the forge controls, with the gem
                // button only when a gem requirement exists.
                if (player.ServerEffectLvl == _data[index].lv)
                {
                    if (_equipCheckMark != null)
                    {
                        _equipCheckMark.SetActive(true);
                    }
                    if (_gemCheckMark != null)
                    {
                        _gemCheckMark.SetActive(gemlv > 0);
                    }
                    if (_usingObj != null)
                    {
                        _usingObj.SetActive(true);
                    }
                }
                else if (player.MaxActiveEffectLvl >= _data[index].lv)
                {
                    if (_equipCheckMark != null)
                    {
                        _equipCheckMark.SetActive(true);
                    }
                    if (_gemCheckMark != null)
                    {
                        _gemCheckMark.SetActive(gemlv > 0);
                    }
                    if (_useBtn != null)
                    {
                        _useBtn.Show();
                    }
                }
                else if (player.MaxEffectLvl >= _data[index].lv)
                {
                    if (_equipCheckMark != null)
                    {
                        _equipCheckMark.SetActive(true);
                    }
                    if (_gemCheckMark != null)
                    {
                        _gemCheckMark.SetActive(gemlv > 0);
                    }
                    if (_unlockBtn != null)
                    {
                        _unlockBtn.Show();
                    }
                }
                else if (player.MaxEffectLvl <= _data[index].lv)
                {
                    if (_forgeRoot != null)
                    {
                        _forgeRoot.SetActive(true);
                    }

                    if (_enhanceGemBtn)
                    {
                        if (gemlv > 0)
                        {
                            _enhanceGemBtn.Show();
                        }
                        else
                        {
                            _enhanceGemBtn.Hide();
                        }
                    }
                }

                // Reached levels show the second description labels and the others show the first
                // ones; both pairs carry the same text set above.
                if (player.MaxEffectLvl >= _data[index].lv)
                {
                    if (_equipDes1 != null)
                    {
                        _equipDes1.gameObject.SetActive(false);
                    }
                    if (_gemDes1 != null)
                    {
                        _gemDes1.gameObject.SetActive(false);
                    }
                    if (_equipDes2 != null)
                    {
                        _equipDes2.gameObject.SetActive(true);
                    }
                    if (_gemDes2 != null)
                    {
                        _gemDes2.gameObject.SetActive(gemlv > 0);
                    }
                }
                else
                {
                    if (_equipDes1 != null)
                    {
                        _equipDes1.gameObject.SetActive(true);
                    }
                    if (_gemDes1 != null)
                    {
                        _gemDes1.gameObject.SetActive(gemlv > 0);
                    }
                    if (_equipDes2 != null)
                    {
                        _equipDes2.gameObject.SetActive(false);
                    }
                    if (_gemDes2 != null)
                    {
                        _gemDes2.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Blanks texts, zeroes sliders, and hides the check marks, buttons, in-use marker and forge
    /// root. GemConditionNode and the enhance buttons are left as they are.
    /// </summary>
    private void ResetContent()
    {
        if (_flashName != null)
        {
            _flashName.text = string.Empty;
        }
        if (_equipDes1 != null)
        {
            _equipDes1.text = string.Empty;
        }
        if (_equipDes2 != null)
        {
            _equipDes2.text = string.Empty;
        }
        if (_gemDes1 != null)
        {
            _gemDes1.text = string.Empty;
        }
        if (_gemDes2 != null)
        {
            _gemDes2.text = string.Empty;
        }
        if (_progressEquip != null)
        {
            _progressEquip.text = string.Empty;
        }
        if (_progressGem != null)
        {
            _progressGem.text = string.Empty;
        }
        if (_equipCheckMark != null)
        {
            _equipCheckMark.SetActive(false);
        }
        if (_gemCheckMark != null)
        {
            _gemCheckMark.SetActive(false);
        }
        if (_unlockBtn != null)
        {
            _unlockBtn.Hide();
        }
        if (_useBtn != null)
        {
            _useBtn.Hide();
        }
        if (_usingObj != null)
        {
            _usingObj.SetActive(false);
        }
        if (_equipSlider != null)
        {
            _equipSlider.value = 0;
        }
        if (_gemSlider != null)
        {
            _gemSlider.value = 0;
        }
        if (_forgeRoot != null)
        {
            _forgeRoot.SetActive(false);
        }
    }

    /// <summary>
    /// Stops the ACTIVE_FLASH quick action, then re-reads both equipment levels so progress
    /// reflects changes made while the dialog was hidden, before redrawing the selection.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();

        if (UEGlobal.GetQuickActionMan() != null)
        {
            UEGlobal.GetQuickActionMan().StopCurAction(UEQuickActionMan.ActionType.ACTIVE_FLASH);
        }

        this.curReinforceLv = GetCurEquipmentEnhanceLv();
        this.curGemLv = GetCurEquipmentGemLv();

        this.RefreshUI();
    }

    /// <summary>
    /// Both helpers return 0 when the host has no equipment inventory.
    /// </summary>
    private int GetCurEquipmentEnhanceLv()
    {
        var inventory = UEGlobal.GetHostEquipment();
        if (inventory != null)
        {
            return inventory.GetAllEquipmentReinforceLv();
        }
        return 0;
    }

    private int GetCurEquipmentGemLv()
    {
        var inventory = UEGlobal.GetHostEquipment();
        if (inventory != null)
        {
            return inventory.GetAllEquipGemLv();
        }
        return 0;
    }

    /// <summary>
    /// With the list set to null, later callbacks stop at their null checks.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        this._data = null;
    }
}
