/// <summary>
/// Shows a wing cultivation red point when the common cultivate utility reports one for the WING1
/// storage type. It uses the same main, menu and minion wing tab buttons as the WING and WING2
/// points.
/// </summary>
public class UERedPointCommonCultivateWing1 : UERedPointBase
{
    public UERedPointCommonCultivateWing1() : base() { }

    public override bool CanShow() {
        return UECommonCultivateUtil.GetCultivateCanShowRed(UECommonCultivateDef.CultivateStorageType.WING1);
    }

    protected override void SetRedPointBtns() {        
        DlgMain main = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (main != null) {
            AddBtn(main._openMainButtons);
        }

        DlgMainMenu dlgMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (dlgMenu != null) {
            AddBtn(dlgMenu._minionButton);
        }
        
        DlgMinionMain minionMain = UEGlobal.GetUIMan().GetDialog<DlgMinionMain>();
        if (minionMain != null) {
            AddBtn(minionMain.GetWingTab());
        }
    }
}
