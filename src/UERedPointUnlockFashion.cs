using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dot on the skin buttons while a fashion can be unlocked.
/// </summary>
public class UERedPointUnlockFashion : UERedPointBase
{
    public override bool CanShow()
    {
        UEHostUserSkin userSkin = UEGlobal.GetUserSkin();
        return userSkin != null && userSkin.CanUnlockSkin(UEHostUserSkin.SKINTYPE.FASHION);
    }

    protected override void SetRedPointBtns()
    {
        DlgMainMenu menuDlg = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (menuDlg != null)
        {
            AddBtn(menuDlg.ButtonSkin);
        }
    }
}
