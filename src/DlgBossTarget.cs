/*
 * Extends the target panel for boss NPCs. While a skill cast bar is shown, an effect is attached
 * to effectNode, and hiding or interrupting the cast releases it. Each NPC update swaps the
 * shielded and broken looks based on the break bar value, starts or stops a warning tween when
 * that value crosses BreakWaringValue, and pulses the HP bar when its bar index changes for the
 * same target.
 */
using UnityEngine;

public class DlgBossTarget : DlgTarget
{
    public GameObject effectNode;
    // npc破盾前的外观
    public GameObject BeforeBroken;
    // npc破盾后的外观
    public GameObject AfterBroken;
    public string effectPath;
    // 是否在警报状态
    private bool BreakWaring = false;
    // 破盾警报的阈值，低于该值则进入警报状态
    public float BreakWaringValue = 0.2f;
    // 上一次血条的索引
    private int preHpIndex = 0;

    public override void ShowSkillProgress(bool forward, float totalTime, float currentTime, string skillName)
    {
        base.ShowSkillProgress(forward, totalTime, currentTime, skillName);
        if (effectNode != null)
        {
            UEGlobal.AddUIEffect(effectPath, effectNode.transform, null, null);
        }
    }

    public override void HideSkillProgress()
    {
        base.HideSkillProgress();
        if (effectNode != null)
        {
            UEGlobal.GetUIMan().ReleaseEffect(effectPath);
        }
    }

    public override void InterruptSkill()
    {
        base.InterruptSkill();
        if (effectNode != null)
        {
            UEGlobal.GetUIMan().ReleaseEffect(effectPath);
        }
    }

    /// <summary>
    /// 刷新对话npc，根据当前服务器数据刷新
    /// </summary>
    /// <param name="iTargetID"></param>
    protected override void UpdateTargetNpc(long iTargetID)
    {
        base.UpdateTargetNpc(iTargetID);

        if (_breakValue.gameObject.activeSelf)
        {
            if (_breakValue.value > 0)
            {
                if (AfterBroken != null)
                    AfterBroken.SetActive(false);
                if (BeforeBroken != null)
                    BeforeBroken.SetActive(true);
            }
            else
            {
                // Checked against activeSelf so the broken-shield tween plays once when the shield
                // first drops, not on every update.
                if (AfterBroken != null && !AfterBroken.activeSelf)
                {
                    AfterBroken.SetActive(true);
                    UEUITools.ResetTween(AfterBroken, 51);
                    UEUITools.PlayTween(AfterBroken, 51);
                }
                if (BeforeBroken != null)
                    BeforeBroken.SetActive(false);
            }

            // Example with the default 0.2: a value of 0.15 starts the warning, and it stays on at
            // 0 after the break; only a rise above 0.2 resets it.
            if (_breakValue.value <= BreakWaringValue)
            {
                if (!BreakWaring)
                {
                    UEUITools.PlayTween(BeforeBroken, 50);
                    BreakWaring = true;
                }
            }
            else
            {
                if (BreakWaring)
                {
                    UEUITools.ResetTween(BeforeBroken, 50);
                    BreakWaring = false;
                }
            }
        }

        // 当血量改变时改变化血条缩放，如果不是同一敌人则不做算
        if (!ChangeTarget && preHpIndex != 0 && preHpIndex != _hpBar.CurHpIndex)
        {
            // Skipped when the target has just changed or there is no previous index, so switching
            // bosses does not pulse the bar.
            UEUITools.PlayTween(_hpBar.gameObject, 52);
        }
        // Saved on every update, even when the break bar is hidden.
        preHpIndex = _hpBar.CurHpIndex;
    }

    public override void OnShow()
    {
        base.OnShow();

        if (BeforeBroken != null && BeforeBroken.activeInHierarchy)
        {
            UEUITools.PlayTween(BeforeBroken, -2);
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        preHpIndex = 0;
    }
}
