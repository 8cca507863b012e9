/*
 * Shows a red point on minion tab cell 3 when any lattice node of a configured horcrux can be
 * unlocked or upgraded. CanShow fetches the lattice manager on first use and keeps it once found.
 * It then asks the manager about the nodes of every horcrux in the config list.
 */
using System.Collections.Generic;

public class UERedPointHorcruxLattice : UERedPointBase
{
    private UEHostHorcruxLattice horLatticeMan;
    public UERedPointHorcruxLattice() : base()
	{
	}

    public override bool CanShow()
    {
        if (horLatticeMan == null)
        {
            horLatticeMan = UEGlobal.GetHostHorcruxLatticeMan();
        }

        if (horLatticeMan != null)
        {
            List<UIDataHorcrux> conList = UIDataUtil.GetLstHorcrux();
            for (int i = 0; i < conList.Count; i++)
            {
                // Node indices 0 to 7 are checked, eight per horcrux, so a list of 5 horcruxes
                // means up to 40 unlock and 40 upgrade queries before returning false.
                for (int j = 0; j < 8; j++)
                {
                    if (horLatticeMan.CanUnlockNode((int)conList[i].tid, j)
                        || horLatticeMan.CanUpgradeNode((int)conList[i].tid, j))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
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
            AddBtn(minion._gridViewTab.GetCell(3));
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Red;
    }
};
