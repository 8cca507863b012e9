using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dot on the weapon glow buttons while the host has earned a glow level it has not unlocked yet
/// (the flash page's "can unlock" state).
/// </summary>
public class UERedPointUnlockFlash : UERedPointBase
{
    public override bool CanShow()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        return host != null && host.MaxEffectLvl > host.MaxActiveEffectLvl;
    }

    protected override void SetRedPointBtns()
    {
        DlgMainMenu menuDlg = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (menuDlg != null)
        {
            AddBtn(menuDlg.ButtonSkin);
        }

        DlgSkinMain skinMainDlg = UEGlobal.GetUIMan().GetDialog<DlgSkinMain>();
        if (skinMainDlg != null)
        {
            AddBtn(skinMainDlg.GetFlashTab());
        }
    }
}
