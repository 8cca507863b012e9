/// <summary>
/// An equipment that just came into the equipment bag (NEW_EQUIP): offered while it is still in
/// its slot and the host can put it on; its button puts it on its own equipment slot.
/// </summary>
public class UEQuickNewEquip : UEQuickActionBase
{
    public int packSlot;

    public UEQuickNewEquip(UEQuickActionMan quickActionMan)
        : base(UEQuickActionMan.ActionType.NEW_EQUIP, quickActionMan)
    {
    }

    public override void SetData(object data)
    {
        packSlot = (int)data;
    }

    public override void DoAction()
    {
        UEIvtrEquip equip = GetEquip();
        if (equip != null)
        {
            equip.Use(IVTR_TYPE.IVTR_EQUIP_PACK, packSlot, (int)equip.GetEquipSlot());
        }
    }

    public override uint GetID()
    {
        return (uint)packSlot;
    }

    public override bool CanShow()
    {
        UEIvtrEquip equip = GetEquip();
        return equip != null && equip.CanEquipPutOnBase();
    }

    private UEIvtrEquip GetEquip()
    {
        UEInventory pack = UEGlobal.GetHostEquipPack();
        return pack != null ? pack.GetItem(packSlot) as UEIvtrEquip : null;
    }
}
