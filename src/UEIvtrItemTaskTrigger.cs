/*
 * Task dice item. The constructor loads the quick-use config for the template and fills the name
 * and common item data. Use runs the CanUse checks silently and, when they pass, sends the use
 * command to the server. CanUse called on its own can show a notice for the first check that
 * fails.
 */
using UnityEngine;
using UEngineTask;

public class UEIvtrItemTaskTrigger : UEIvtrItem
{
    public UEIvtrItemTaskTrigger(uint tid, uint expire):
        base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_ITEM_TASKTRIGGER;
        // If no config is found, the name and common data stay unset, leaving PileLimit at 0.
        DBEssence = UEDataUtil.GetQuickUseItemConfig(tid);

        if (DBEssence != null)
        {
            Name = DBEssence.name;

            // 初始化物品公用属性
            InitItemCommonData(DBEssence.item_prop);
        }
    }

    public int taskID
    {
        get
        {
            // Always 0, whatever the config holds.
            return 0;
        }
    }

    public TASKDICE_ESSENCE DBEssence { get; set; }

    // 检查物品是否可用
    public override bool CanUse(IVTR_TYPE ivtr, int slot, bool notifyerr = true)
    {
        // The checks run in order and stop at the first failure: the item must be in the main
        // pack, the task dice cooldown must have run out, and the slot must hold at least one
        // item. A missing cooldown manager or pack fails without a notice.
        if (ivtr != IVTR_TYPE.IVTR_TYPE_PACK)
        {
            if (notifyerr)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("TASKDICE_BAG_ERROR"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }

        UEHostCoolTime coolTimeMan = UEGlobal.GetCoolTimeMan();
        if (coolTimeMan == null)
        {
            return false;
        }

        UEHostCoolTime.CoolTime ct = coolTimeMan.GetCoolTime(CoolTime.CT_TASKDICE);
        if (ct != null && ct.CurTime > 0)
        {
            if (notifyerr)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("TASKDICE_COOLDOWN"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }

        UEInventory pack = UEGlobal.GetHostPack(ivtr);
        if (pack == null)
        {
            return false;
        }

        int amount = pack.GetItemNumBySlot(slot);
        if (amount <= 0)
        {
            if (notifyerr)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("TASKDICE_NO_ITEM"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }

        return true;
    }

    // 使用
    public override bool Use(IVTR_TYPE ivtr, int slot)
    {
        if (CanUse(ivtr, slot, false))
        {
            // Tid, inventory and slot are narrowed to int, byte and ushort for the command.
            UEC2SCmd.UseTaskDiceItem((int)this.Tid, (byte)ivtr, (ushort)slot);
            return true;
        }

        return false;
    }
}
