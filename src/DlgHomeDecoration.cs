using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Decorating the host's house: the furniture shop and the host's furniture store open from it;
/// closing it ends the decorating.
/// </summary>
public class DlgHomeDecoration : DlgPanel
{
    public DlgButton shopBtn;

    public DlgButton storeBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (shopBtn != null)
        {
            shopBtn.SetOnClickCallback(OnShopClick);
        }
        if (storeBtn != null)
        {
            storeBtn.SetOnClickCallback(OnStoreClick);
        }
    }

    private void OnShopClick()
    {
        UEGlobal.GetUIMan().CloseDialog<DlgHomeFurnitureStore>();
        UEGlobal.GetUIMan().OpenDialog<DlgHomeFurnitureShop>(false);
    }

    private void OnStoreClick()
    {
        UEGlobal.GetUIMan().CloseDialog<DlgHomeFurnitureShop>();
        UEGlobal.GetUIMan().OpenDialog<DlgHomeFurnitureStore>(false);
    }

    public override void OnClose()
    {
        base.OnClose();
        UEGlobal.GetUIMan().CloseDialog<DlgHomeFurnitureShop>();
        UEGlobal.GetUIMan().CloseDialog<DlgHomeFurnitureStore>();
        UEC2SCmd.HomeEndDecoration();
    }
}
