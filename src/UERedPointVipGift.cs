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
    /// No button of the code is known to carry this dot, so the refresh never asks for it.
    /// </summary>
    protected override void SetRedPointBtns()
    {
    }
}
