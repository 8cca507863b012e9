using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgSwitchProf : DlgPanel
{
    public UILabel _tipLabel;
    public DlgButton _goBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (_goBtn != null)
        {
            _goBtn.SetOnClickCallback(OnGoClick);
        }
    }

    /// <summary>
    /// Tells the host that switching profession is open (its school's reputation is complete); the
    /// button leads to the profession dialog unless tipOnly asks for the tip alone.
    /// </summary>
    public void ShowTip(bool tipOnly = false)
    {
        if (_tipLabel != null)
        {
            _tipLabel.text = UEGlobal.GetString("SWITCH_PROF_TIP");
        }
        if (_goBtn != null)
        {
            _goBtn.Show(!tipOnly);
        }
    }

    private void OnGoClick()
    {
        Close();
        UEGlobal.GetUIMan().OpenDialog<DlgChangeProfession>(false);
    }
}
