using System;
using UnityEngine;

/// <summary>
/// The selected target's frame: portrait, HP bar, break (shield) bar and the target's skill casting
/// bar.
/// </summary>
public class DlgTarget : DlgChild
{
    public DlgHPProgress _hpBar;
    public UISlider _breakValue;
    public UISlider _skillProgress;
    public UILabel _skillName;
    public DlgButton _prof;

    /// <summary>
    /// Set while the frame switches to another target (the HP tween is then not played).
    /// </summary>
    public bool ChangeTarget;

    private bool mSkillForward;
    private float mSkillTotal;
    private float mSkillCurrent;
    private bool mSkillRunning;

    public override void OnInit()
    {
        base.OnInit();
        if (_prof != null)
        {
            _prof.SetOnClickCallback(OnClickHandler);
        }
    }

    // a selected player's portrait opens the target menu
    void OnClickHandler()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && UEGlobal.GetElsePlayer(host.GetSelTarget()) != null)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgTargetMenu>(false);
        }
    }

    /// <summary>
    /// Shows the casting bar: it fills (forward) or empties over totalTime, currentTime already
    /// gone.
    /// </summary>
    public virtual void ShowSkillProgress(bool forward, float totalTime, float currentTime, string skillName)
    {
        mSkillForward = forward;
        mSkillTotal = totalTime;
        mSkillCurrent = currentTime;
        mSkillRunning = true;
        if (_skillName != null)
        {
            _skillName.text = skillName;
        }
        if (_skillProgress != null)
        {
            _skillProgress.gameObject.SetActive(true);
        }
        UpdateSkillProgress();
    }

    public virtual void HideSkillProgress()
    {
        mSkillRunning = false;
        if (_skillProgress != null)
        {
            _skillProgress.gameObject.SetActive(false);
        }
    }

    public virtual void InterruptSkill()
    {
        HideSkillProgress();
    }

    public float GetSkillProgress()
    {
        if (mSkillTotal <= 0f)
        {
            return 1f;
        }
        float f = Mathf.Clamp01(mSkillCurrent / mSkillTotal);
        return mSkillForward ? f : 1f - f;
    }

    private void UpdateSkillProgress()
    {
        if (_skillProgress != null)
        {
            _skillProgress.value = GetSkillProgress();
        }
    }

    /// <summary>
    /// Refreshes the frame from the target NPC's current state: its HP bar (no tween while the
    /// frame switches target).
    /// </summary>
    protected virtual void UpdateTargetNpc(long iTargetID)
    {
        UENPC npc = UEGlobal.GetNPC(iTargetID);
        if (npc != null && _hpBar != null)
        {
            _hpBar.SetValue(npc.CurHP, npc.MaxHP, 1, !ChangeTarget);
        }
    }

    protected override void Tick()
    {
        base.Tick();
        if (mSkillRunning)
        {
            mSkillCurrent += Time.deltaTime;
            UpdateSkillProgress();
            if (mSkillCurrent >= mSkillTotal)
            {
                HideSkillProgress();
            }
        }
    }
}
