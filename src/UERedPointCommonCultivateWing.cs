/// <summary>
/// Shows the wing cultivation red point when the common cultivate utility reports one for the WING
/// storage type. Buttons come from the main, menu and minion dialogs, each skipped when absent, and
/// end at the minion wing tab.
/// </summary>
public class UERedPointCommonCultivateWing : UERedPointBase
{
    public UERedPointCommonCultivateWing() : base() { }

    public override bool CanShow() {
        return UECommonCultivateUtil.GetCultivateCanShowRed(UECommonCultivateDef.CultivateStorageType.WING);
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
