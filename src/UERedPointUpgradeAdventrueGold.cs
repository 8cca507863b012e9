using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marker for a hard (gold) adventure task of the adventure table whose award can be taken (the adventure level goes up):
/// on the main menu's adventure button and the adventure tab of the adventure window.
/// </summary>
public class UERedPointUpgradeAdventrueGold : UERedPointBase
{
    public override bool CanShow()
    {
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        List<UIDataAdventure> adventure = UIDataUtil.GetLstAdventure();
        if (UEGlobal.GetHostPlayer() == null || hostTask == null || adventure == null)
        {
            return false;
        }
        for (int i = 0; i < adventure.Count; i++)
        {
            if (adventure[i].hard_id > 0 && hostTask.CanGetTaskAward((uint)adventure[i].hard_id))
            {
                return true;
            }
        }
        return false;
    }

    protected override void SetRedPointBtns()
    {
        DlgMainMenu menu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (menu != null)
        {
            AddBtn(menu._adventureButton);
        }
        DlgAdventureMain main = UEGlobal.GetUIMan().GetDialog<DlgAdventureMain>();
        if (main != null)
        {
            AddBtn(main.GetTab(DlgAdventureMain.TabType.ADVENTURE));
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Yellow;
    }
}
