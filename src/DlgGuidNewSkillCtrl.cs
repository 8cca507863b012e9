/*
 * On init, puts the host player, if any, into fight preparation, then shows the skill preview and
 * new-skill child dialogs.
 */
using UnityEngine;

public class DlgGuidNewSkillCtrl : DlgPanel
{
    public override void OnInit()
    {
        base.OnInit();
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player != null)
        {
            player.EnterPrepareFighting();
        }
        GetDialog<DlgSkillPreview>().Show();
        GetDialog<DlgGuidNewSkill>().Show();
    }
}
