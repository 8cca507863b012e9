/*
 * Shows a red point when any currently summoned servant's CanShowUpgradeRedPoint is true. It marks
 * only the first tab of the servant property dialog.
 */
using UnityEngine;

public class UERedPointServantUpgradeLevel : UERedPointBase
{
    public UERedPointServantUpgradeLevel() : base()
    {
    }

    public override bool CanShow()
    {
        if (UEGlobal.GetHostServant() != null)
        {
            // Scans summon indexes 0 to GetCurSummonNum minus one and stops at the first match;
            // with none summoned the answer is false.
            for (int i = 0; i < UEGlobal.GetHostServant().GetCurSummonNum(); i++)
            {
                UEHostServant.ServantItem servant = UEGlobal.GetHostServant().GetSummonServant(i);
                if (servant != null && servant.CanShowUpgradeRedPoint())
                {
                    return true;
                }
            }
            return false;
        }
        return false;
    }

    protected override void SetRedPointBtns()
    {
        DlgServantPropertyMain heroProp = UEGlobal.GetUIMan().GetDialog<DlgServantPropertyMain>();
        if (heroProp != null)
        {
            AddBtn(heroProp.GetFirstTab());
        }
    }
}
