using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The blood perfusion page: the host's current blood skill type, the type chosen and the
/// perfusion value, as the server last reported them; the perfusion button asks the server to
/// perfuse the current type, the switch button to make the chosen type the current one.
/// </summary>
public class DlgSkillPerfusion : DlgPanel
{
    public UILabel _curSkillType;
    public UILabel _chooseSkillType;
    public UILabel _perfusionValue;
    public DlgButton _perfusionBtn;
    public DlgButton _switchBtn;

    // the operation of game command 191 that perfuses a skill type
    public const int OP_PERFUSION = 0;

    public override void OnInit()
    {
        base.OnInit();
        if (_perfusionBtn != null)
        {
            _perfusionBtn.SetOnClickCallback(OnPerfusionClick);
        }
        if (_switchBtn != null)
        {
            _switchBtn.SetOnClickCallback(OnSwitchClick);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateShow();
    }

    static UEGSS2CBloodPerfusionInfo GetInfo()
    {
        UESkillBloodMan bloodMan = UEGlobal.GetSkillBloodMan();
        return bloodMan != null ? bloodMan.PerfusionInfo : null;
    }

    public void UpdateShow()
    {
        UEGSS2CBloodPerfusionInfo info = GetInfo();
        if (_curSkillType != null)
        {
            _curSkillType.text = info != null ? info.cur_skill_type.ToString() : string.Empty;
        }
        if (_chooseSkillType != null)
        {
            _chooseSkillType.text = info != null ? info.choose_skill_type.ToString() : string.Empty;
        }
        if (_perfusionValue != null)
        {
            _perfusionValue.text = info != null ? info.cur_perfusion_value.ToString() : string.Empty;
        }
    }

    private void OnPerfusionClick()
    {
        UEGSS2CBloodPerfusionInfo info = GetInfo();
        if (info != null)
        {
            UEC2SCmd.BloodPerfusion(OP_PERFUSION, info.cur_skill_type);
        }
    }

    // only a chosen type other than the current one is switched to
    private void OnSwitchClick()
    {
        UEGSS2CBloodPerfusionInfo info = GetInfo();
        if (info != null && info.choose_skill_type != info.cur_skill_type)
        {
            UEC2SCmd.SwitchBloodSkill(info.choose_skill_type);
        }
    }
}
