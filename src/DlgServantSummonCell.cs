using UnityEngine;

using DataElement = DataMan.DataElement;
using DataTable = DataMan.DataTable;
using BelraVex = UELogicEngine.UELogicEngine;
using UECommon = UELogicEngine.UECommon;
using UEInput = UELogicEngine.UEInput;
using UEUI = UELogicEngine.UEUI;
using UEUIManager = UELogicEngine.UEUIManager;
using UELog = UELogicEngine.LogLevel;
using UEDefine = UELogicEngine.UEDefine;
using UECutoffAsyn = UELogicEngine.UECutoffAsyn;
using UELog_s = UELogicEngine.UELogClient_s;
using BelraVex_s = UELogicEngine.UELogicEngine_s;
using UECommon_s = UELogicEngine.UECommon_s;
using UEInput_s = UELogicEngine.UEInput_s;
using UEUI_s = UELogicEngine.UEUI_s;
using UEUIManager_s = UELogicEngine.UEUIManager_s;
using UEDefine_s = UELogicEngine.UEDefine_s;
using UECutoffAsyn_s = UELogicEngine.UECutoffAsyn_s;

/// <summary>
/// Summon slot cell that shows a red point only inside the equip panel, and only for a summoned
/// companion with an equipment upgrade or inlay available.
/// </summary>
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
