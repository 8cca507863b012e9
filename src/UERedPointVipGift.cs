using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A VIP gift the host may buy: one of a level it has reached whose bit in VipGiftReceived is not
/// set yet (the gift page's buy state).
/// </summary>
public class UERedPointVipGift : UERedPointBase
{
    public override bool CanShow()
    {
        UEHostVip vip = UEGlobal.GetVipInfo();
        VIP_CONFIG conf = UEDataUtil.GetVipConfig();
        if (vip == null || conf == null)
        {
            return false;
        }
        for (int i = 1; i < conf.level_conf.Length && i <= vip.VipLevel; ++i)
        {
            if ((vip.VipGiftReceived & (1 << i)) == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The main menu's welfare button and the charge hub's VIP tab.
    /// </summary>
    protected override void SetRedPointBtns()
    {
        DlgMainMenu mainMenuDlg = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (mainMenuDlg != null)
        {
            AddBtn(mainMenuDlg._welfareButton);
        }

        DlgChargeMain chargeMainDlg = UEGlobal.GetUIMan().GetDialog<DlgChargeMain>();
        if (chargeMainDlg != null)
        {
            AddBtn(chargeMainDlg.GetCell(DlgChargeMain.ChargeTab.VIP));
        }
    }
}
