/// <summary>
/// Shows the title cultivation red point when the common cultivate utility reports one for the
/// TITLE storage type. The point goes on the main open button, the title menu button, the
/// adventure-title tab and the adventure-name tab. Each dialog is skipped when GetDialog returns
/// null, so only dialogs that exist receive a button.
/// </summary>
public class UERedPointCommonCultivateTitle : UERedPointBase
{
    public UERedPointCommonCultivateTitle() : base() { }

    public override bool CanShow() {
        return UECommonCultivateUtil.GetCultivateCanShowRed(UECommonCultivateDef.CultivateStorageType.TITLE);
    }

    protected override void SetRedPointBtns() {        
        DlgMain main = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (main != null) {
            AddBtn(main._openMainButtons);
        }

        DlgMainMenu dlgMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (dlgMenu != null) {
            AddBtn(dlgMenu.ButtonTitle);
        }

        DlgTitleMain dlgTitleMain = UEGlobal.GetUIMan().GetDialog<DlgTitleMain>();
        if (dlgTitleMain != null) {
            AddBtn(dlgTitleMain.GetTabCell(DlgTitleMain.ChildPanelEnum.ADVENTURE_TITLE));
        }

        DlgAdventureNameSecondPage adventureNameMain = UEGlobal.GetUIMan().GetDialog<DlgAdventureNameSecondPage>();
        if (adventureNameMain != null) {
            AddBtn(adventureNameMain.GetTabCell(DlgAdventureNameSecondPage.ChildPanelEnum.COMMON_CULTIVATE_ADVENTURENAME));
        }
    }
}
