using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The experience compensation waiting for the host: its gain button asks the server for it
/// (game command 127); the server's exp with the compensation reason takes the button away.
/// </summary>
public class DlgExpCompensation : DlgPanel
{
    public DlgButton GainBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (GainBtn != null)
        {
            GainBtn.SetOnClickCallback(OnGainClick);
        }
    }

    public void UpdateView()
    {
        UEExpCompensationMan man = UEGlobal.GetExpCompensation();
        if (GainBtn != null)
        {
            GainBtn.Show(man != null && man.CanShowSmalExpBtn);
        }
    }

    private void OnGainClick()
    {
        UEC2SCmd.CmdGainCompensateExp();
        Close();
    }
}
