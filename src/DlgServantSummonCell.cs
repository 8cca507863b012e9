/*
 * Servant cell that shows a red point only on a DlgServantEquip parent, for a summoned servant
 * whose equipment can be upgraded or inlaid.
 */
using UnityEngine;

using DataElement = DataMan.DataElement;
using DataTable = DataMan.DataTable;

public class DlgServantSummonCell : DlgServantCell
{
    protected override void CheckRedPoint()
    {
        if (Item != null && Item.IsSummoned() && ParentPanel is DlgServantEquip)
        {
            bool isShow = Item.CanShowEquipUpgradeRedPoint() || Item.CanShowEquipInlayRedPoint();

            ShowRedPoint(isShow, DlgButton.RedPointType.Red);
        }
    }
}
