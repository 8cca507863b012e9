/*
 * A folding-list cell bound by Init to one UIDataDungeon row. Init wires the enter, team-enter and
 * wipe-out buttons and draws the row through UpdateUI. UpdateUI shows the single entry when sp_id
 * > 0 and the team entry when mp_id > 0. It shows wipe-out when the single config has a wipe-out
 * id and the host holds at least 3 stars on it. Clicks go to the server after local checks, and
 * ResultOfWipeout writes the gains and redraws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgDungeonCell : DlgFoldingScrollCell
{
    public UILabel _name;
    public UILabel _level;
    public UILabel _result;
    // the team registered for this dungeon
    public GameObject _registerFlag;
    // the selected dungeon's operate mark
    public GameObject _operateFlag;

    public DlgButton NormalEnterBtn;

    public DlgButton HellEnterBtn;

    public DlgButton NormalTeamEnterBtn;

    public DlgButton HellTeamEnterBtn;

    public DlgButton NormalWipeoutBtn;

    public bool isFoldFinish;

    private UIDataDungeon mData;

    public void RefreshTeamRegisterInfo()
    {
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        // This is false when the row or the manager is missing, so the flag hides instead of
        // throwing.
        bool registered = mData != null && man != null && man.IsRegisteDungeon(mData.mp_id, UETeamPlatformBaseMan.ClientPlatformType.TEAM_INSTANCE);
        if (_registerFlag != null)
        {
            _registerFlag.SetActive(registered);
        }
    }

    public void ShowOperateFlag()
    {
        if (_operateFlag != null)
        {
            _operateFlag.SetActive(true);
        }
    }

    /// <summary>
    /// The dungeon's name and level, its single (sp_id) and team (mp_id) entries and the
    /// wipe-out of the single one.
    /// </summary>
    public void UpdateUI()
    {
        if (mData == null)
        {
            return;
        }
        if (_name != null)
        {
            _name.text = mData.name;
        }
        if (_level != null)
        {
            _level.text = string.Format(UEGlobal.GetString("DUNGEON_LEVEL_REQ"), mData.level_req);
        }
        // Looked up only for a positive sp_id; the wipe-out check below relies on it being
        // non-null.
        DYNAMIC_INSTANCE_CONFIG single = mData.sp_id > 0 ? UEDataUtil.GetDungeonConfig((uint)mData.sp_id) : null;
        if (NormalEnterBtn != null) NormalEnterBtn.Show(mData.sp_id > 0);
        if (NormalTeamEnterBtn != null) NormalTeamEnterBtn.Show(mData.mp_id > 0);
        // the table holds no hell entries
        if (HellEnterBtn != null) HellEnterBtn.Show(false);
        if (HellTeamEnterBtn != null) HellTeamEnterBtn.Show(false);
        if (NormalWipeoutBtn != null)
        {
            UEDungeon dungeon = UEGlobal.GetDungeon();
            // Needs a config, a positive wipe-out id, the dungeon manager and 3 or more stars; for
            // example, 2 stars hides the button.
            NormalWipeoutBtn.Show(single != null && single.copy_wipeout_id > 0 && dungeon != null && dungeon.GetStarByInstanceID(mData.sp_id) >= 3);
        }
        RefreshTeamRegisterInfo();
    }

    public void ResultOfWipeout(UEGSS2CInstanceWipeoutRe wipeoutRe)
    {
        if (wipeoutRe != null && wipeoutRe.result != null && _result != null)
        {
            // Exp and money each add their battle and evaluation parts; for example, 100 battle
            // exp plus 50 evaluate exp shows 150.
            _result.text = string.Format(UEGlobal.GetString("DUNGEON_WIPEOUT_RESULT"),
                wipeoutRe.result.battle_exp + wipeoutRe.result.evaluate_exp, wipeoutRe.result.battle_money + wipeoutRe.result.evaluate_money);
        }
        // The row is redrawn even when the reply or its result is null.
        UpdateUI();
    }

    public void Init(int index, UIDataDungeon data)
    {
        // Index and data are set before UpdateUI, which returns early on null data.
        Index = index;
        mData = data;
        // The operate mark starts hidden; ShowOperateFlag turns it on.
        if (_operateFlag != null)
        {
            _operateFlag.SetActive(false);
        }
        if (NormalEnterBtn != null) NormalEnterBtn.SetOnClickCallback(OnEnterClick);
        if (NormalTeamEnterBtn != null) NormalTeamEnterBtn.SetOnClickCallback(OnTeamEnterClick);
        if (NormalWipeoutBtn != null) NormalWipeoutBtn.SetOnClickCallback(OnWipeoutClick);
        UpdateUI();
    }

    /// <summary>
    /// Asks to enter the single dungeon once its level, count, open time and vital allow it.
    /// </summary>
    private void OnEnterClick()
    {
        UEDungeon dungeon = UEGlobal.GetDungeon();
        DYNAMIC_INSTANCE_CONFIG config = mData != null ? UEDataUtil.GetDungeonConfig((uint)mData.sp_id) : null;
        if (dungeon == null || config == null)
        {
            return;
        }
        // The && chain short-circuits: a failed level check skips the count, open-time and vital
        // checks.
        if (dungeon.CheckDungeonLv(config, true) && dungeon.CheckDungeonCount((uint)mData.sp_id, true)
            && dungeon.CheckDungeonOpen(config, true) && dungeon.CheckDungeonVital(config, true, true))
        {
            UEC2SCmd.CmdCreateInstance(mData.sp_id);
        }
    }

    private void OnTeamEnterClick()
    {
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        if (man != null && mData != null && man.CheckCanRegister((uint)mData.mp_id))
        {
            man.DoRegister((uint)mData.mp_id);
        }
    }

    private void OnWipeoutClick()
    {
        DYNAMIC_INSTANCE_CONFIG config = mData != null ? UEDataUtil.GetDungeonConfig((uint)mData.sp_id) : null;
        if (config != null && config.copy_wipeout_id > 0)
        {
            // Asks for one wipe-out run by the config's wipe-out id, not the dungeon id.
            UEC2SCmd.CmdWipeOut(config.copy_wipeout_id, 1);
        }
    }
}
