/*
 * Pop-up that loads its background texture on open and sends the player to the charge tab of the
 * charge dialog, closing itself afterwards.
 */
using UnityEngine;
using BelraVex;

public class DlgWelfareSignInAccumulatePop : DlgPanel
{
    public DlgButton buyBtn;
    public UITexture bgTexture;
    public string bgPath = "Interface&Atlas&Textures&Texture_Welfare&welfare_activity_58_North";

    private void MapTextureLoaded(string str, object obj)
    {
        if (null == obj)
        {
            return;
        }

        if (bgTexture != null)
        {
            bgTexture.mainTexture = obj as Texture;
        }
    }

    public override void OnInit()
    {
        base.OnInit();

        UEGlobal.GetUIAsset(bgPath, MapTextureLoaded, false);

        buyBtn.SetOnClickCallback(ActionGoToChargeDlg);
    }

    private void ActionGoToChargeDlg()
    {
        DlgChargeMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>();
        if (dlg != null)
        {
            // The charge dialog is switched to its CHARGE tab only if it opened.
            dlg.ClickTab(DlgChargeMain.ChargeTab.CHARGE);
        }

        Close();
    }
}
