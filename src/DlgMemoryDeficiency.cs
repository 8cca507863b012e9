/*
 * A panel whose button toggles the system FastMode setting. On show, the button's tween group
 * animGroup is reset to match the current mode. Each click resets and plays the tween toward the
 * new state, flips FastMode and applies the settings.
 */
using UnityEngine;

public class DlgMemoryDeficiency : Dlg3DPanel
{
    public DlgButton ModeBtn;

    public int animGroup = 4;

    public override void OnInit()
    {
        base.OnInit();
        if(ModeBtn != null)
        {
            ModeBtn.SetOnClickCallback(ModeClickHandler);
        }
    }

    public override void OnShow()
    {
        base.OnShow();

        if (ModeBtn != null)
        {
            UEUITools.ResetTween(ModeBtn.gameObject, animGroup, !UEGlobal.GetConfig().SysSet.FastMode, false);
        }

    }
    void ModeClickHandler()
    {
        if (UEGlobal.GetConfig().SysSet.FastMode)
        {
            UEUITools.ResetTween(ModeBtn.gameObject, animGroup, true, false);
            UEUITools.PlayTween(ModeBtn.gameObject, animGroup, false, false);
            UEGlobal.GetConfig().SysSet.FastMode = false;
        }
        else
        {
            UEUITools.ResetTween(ModeBtn.gameObject, animGroup, false, false);
            UEUITools.PlayTween(ModeBtn.gameObject, animGroup, true, false);
            UEGlobal.GetConfig().SysSet.FastMode = true;
        }

        // Applies the changed FastMode through ApplySystemSetting after either branch.
        UEGlobal.GetConfig().ApplySystemSetting(true);
    }

}
