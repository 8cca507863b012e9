/*
 * Decides whether the servant red point shows and which buttons carry it. CanShow first applies
 * the level gate read from the first red-point config row. It then shows the point when a servant
 * can be activated or upgraded. SetRedPointBtns looks up four dialogs and adds one button from
 * each dialog that exists.
 */
using System.Collections.Generic;

public class UERedPointActiveServant : UERedPointBase
{
    public UERedPointActiveServant() : base() { }

    public override bool CanShow()
    {
        List<UIDataRedPointLevel> red_data = UIDataUtil.GetLstRedPointLevel();
        // The gate applies only when config rows exist and a host player is present; with no rows
        // or no player, control falls through to the servant checks.
        if (red_data != null && red_data.Count > 0 &&
            UEGlobal.GetHostPlayer() != null &&
            UEGlobal.IsLimited(red_data[0].active_servant_limit))
        {
            return false;
        }

        return UEServantUitl.CheckCanActiveServant() || UEServantUitl.CheckCanUpgradeServant();
    }

    protected override void SetRedPointBtns()
    {
        DlgMain main = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (main != null)
        {
            AddBtn(main._openMainButtons);
        }

        DlgMainMenu menu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (menu != null)
        {
            AddBtn(menu._minionButton);
        }

        DlgMinionMain minion = UEGlobal.GetUIMan().GetDialog<DlgMinionMain>();
        if (minion != null)
        {
            AddBtn(minion.GetServantTab());
        }

        DlgServantPropertyMain servantProperty = UEGlobal.GetUIMan().GetDialog<DlgServantPropertyMain>();
        if (servantProperty != null)
        {
            AddBtn(servantProperty.GetCollectTab());
        }
    }
}
