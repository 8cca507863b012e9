// File:UEGSCmdItem.cs
// Purpose:定义GS返回命令的响应
using UnityEngine;
using BelraVex;
using GNET;
using GNET.Common;

// class UEGSCmdItem
public class UEGSCmdItem
{
    // Use this for initialization
    public UEGSCmdItem ()
    {
    }

    // gsCmd Reinforce
    public static int On_GSCmd_PLAYER_REINFORCE_RESULT (UEGSCmd gsCmd)
    {
        // An op_result of 0 counts as success and any other value as failure. Either way, the
        // reinforce dialog is told only while it is shown, and receives the item index from the
        // command.
        UEGSS2CPlayerReinforceResult cmd=gsCmd as UEGSS2CPlayerReinforceResult;

        DlgEquipReinforce reinforce_dlg=UEGlobal.GetUIMan().GetDialog<DlgEquipReinforce>();
        if (cmd.op_result==0) {
            if (reinforce_dlg!=null && reinforce_dlg.IsShow())
                reinforce_dlg.ReinforceSucess(cmd.item_index);
        }
        else {
            if (reinforce_dlg!=null && reinforce_dlg.IsShow())
                reinforce_dlg.ReinforceFail(cmd.item_index);
        }

        return 0;
    }

    //代金券制作回包
    public static int On_GSCmd_ITEM_TO_MONEY (UEGSCmd gsCmd)
    {
        UEGSS2CItemToMoney cmd=gsCmd as UEGSS2CItemToMoney;
        return 0;
    }

    // 装备升级返回消息
    public static int On_GSCmd_UPGRADE_EQUIP_RE (UEGSCmd gsCmd)
    {
        UEGSS2CUpgradeEquipRe cmd=gsCmd as UEGSS2CUpgradeEquipRe;
        BelraVex.UELogMan.LogError("On_GSCmd_UPGRADE_EQUIP_RE", BelraVex.LoggerFile.LF_DEFAULT);

        DlgEquipUpgrade pDialog=UEGlobal.GetUIMan().GetDialog<DlgEquipUpgrade>();
        // Unlike the reinforce handler, this updates the upgrade dialog whenever it exists, shown
        // or not. inventoryIndex is cast to IVTR_TYPE and passed along with slot and level.
        if (pDialog!=null)
            pDialog.UpgradeBack((IVTR_TYPE)cmd.inventoryIndex, cmd.slot, cmd.level);

        return 0;
    }

    // 装备铸造返回消息
    public static int On_GSCmd_CASTRING_EQUIP_RE (UEGSCmd gsCmd)
    {
        UEGSS2CCastingEquipRe cmd=gsCmd as UEGSS2CCastingEquipRe;

        // When recastRe is set, both the confirm dialog and the recast dialog are opened with
        // argument false: the confirm dialog gets the inventory and slot, and the recast dialog
        // refreshes its materials. Otherwise the confirm dialog is closed and the recast dialog,
        // if it exists, receives the result.
        if (cmd.recastRe) {
            DlgEquipRecastConfirm recastConfirmDlg=UEGlobal.GetUIMan().OpenDialog<DlgEquipRecastConfirm>(false);
            if (recastConfirmDlg!=null) {
                recastConfirmDlg.SetRecastItem((IVTR_TYPE)cmd.inventoryIndex, cmd.slot);
            }

            DlgEquipRecast recastDlg=UEGlobal.GetUIMan().OpenDialog<DlgEquipRecast>(false);
            if (recastDlg!=null) {
                recastDlg.UpdateMaterialInfo();
            }
        }
        else {
            //  关闭确定对话框
            UEGlobal.GetUIMan().CloseDialog<DlgEquipRecastConfirm>();
            //  更新铸造
            DlgEquipRecast dlgPtr=UEGlobal.GetUIMan().GetDialog<DlgEquipRecast>();
            if (dlgPtr!=null) {
                dlgPtr.RecastBack((IVTR_TYPE)cmd.inventoryIndex, cmd.slot);
            }
        }

        return 0;
    }

    // 装备魔化返回消息
    public static int On_GSCmd_MERGE_EQUIPMENT_RESULT (UEGSCmd gsCmd)
    {
        UEGSS2CMegreEquipmentResutl cmd=gsCmd as UEGSS2CMegreEquipmentResutl;
        // Results 0 and 1 go to the inherit dialog, with 0 passed as success and mode 1 as the
        // second flag. Any other result is cast to GS_ERROR and reported through NotifyGSError.
        // Example: result 1 with mode 0 calls InheritBack(false, false, ...).
        if (cmd.result==0 || cmd.result==1) {
            DlgEquipInherit pDialog=UEGlobal.GetUIMan().GetDialog<DlgEquipInherit>();
            if (pDialog!=null)
                pDialog.InheritBack(cmd.result==0, cmd.mode==1, cmd.main_equip_index, cmd.assist_equip_index);
        }
        else {
            UEGlobal.NotifyGSError((GNET.GS_ERROR)cmd.result);
        }
        return 0;
    }

    // 装备炼星返回消息
    public static int On_GSCmd_EQUIP_TRAIN_RE (UEGSCmd gsCmd)
    {
        UEGSS2CEquipTrainRe cmd=gsCmd as UEGSS2CEquipTrainRe;
        // This handler and the advance handler both pass the whole command to DlgEquipAdvance,
        // each through its own method. Both do nothing if the cast fails or the dialog does not
        // exist.
        if (cmd!=null) {
            DlgEquipAdvance pDialog=UEGlobal.GetUIMan().GetDialog<DlgEquipAdvance>();
            if (pDialog!=null) {
                pDialog.OnCmdTrainStar(cmd);
            }
        }
        return 0;
    }

    // 装备进阶返回消息
    public static int On_GSCmd_EQUIP_ADVANCE_RE (UEGSCmd gsCmd)
    {
        UEGSS2CEquipAdvanceRe cmd=gsCmd as UEGSS2CEquipAdvanceRe;
        if (cmd!=null) {
            DlgEquipAdvance pDialog=UEGlobal.GetUIMan().GetDialog<DlgEquipAdvance>();
            if (pDialog!=null) {
                pDialog.OnCmdAdvance(cmd);
            }
        }
        return 0;
    }

    public static void RegistGSCmdItem (UEGSCmdHandler handler)
    {
        // A null handler registers nothing. Each of the six protocol ids maps to one of the
        // handlers above.
        if (handler==null)
            return;

        handler.RegisterCmdHandler((int)GS_PROTOCAL.PLAYER_REINFORCE_RESULT, On_GSCmd_PLAYER_REINFORCE_RESULT);
        handler.RegisterCmdHandler((int)GS_PROTOCAL.UPGRADE_EQUIP_RE, On_GSCmd_UPGRADE_EQUIP_RE);
        handler.RegisterCmdHandler((int)GS_PROTOCAL.CASTING_EQUIP_RE, On_GSCmd_CASTRING_EQUIP_RE);
        handler.RegisterCmdHandler((int)GS_PROTOCAL.MERGE_EQUIPMENT_RESULT, On_GSCmd_MERGE_EQUIPMENT_RESULT);
        handler.RegisterCmdHandler((int)GS_PROTOCAL.EQUIP_TRAIN_RE, On_GSCmd_EQUIP_TRAIN_RE);
        handler.RegisterCmdHandler((int)GS_PROTOCAL.EQUIP_ADVANCE_RE, On_GSCmd_EQUIP_ADVANCE_RE);
    }
}
