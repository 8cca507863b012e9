using UnityEngine;

/// <summary>
/// The equipment page: the pieces the host wears, one slot per EQUIPMENT_SLOT; a click on a
/// worn piece shows its hover.
/// </summary>
public class DlgEquip : DlgPanel
{
    /// <summary>
    /// One cell per equipment slot, in EQUIPMENT_SLOT order.
    /// </summary>
    public DlgInventoryItem[] _equipSlots;

    public override void OnInit()
    {
        base.OnInit();
        if (_equipSlots == null)
        {
            return;
        }
        for (int i = 0; i < _equipSlots.Length; i++)
        {
            int slot = i;
            if (_equipSlots[i] != null)
            {
                UEMonoTools.GetOrAddComponent<DlgButton>(_equipSlots[i].gameObject).SetOnClickCallback(() => OnSlotClick(slot));
            }
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateShow(false);
    }

    public UEIvtrEquip GetWornEquip(EQUIPMENT_SLOT slot)
    {
        UEInventory worn = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIPMENT);
        return worn != null ? worn.GetItem((int)slot) as UEIvtrEquip : null;
    }

    /// <summary>
    /// Shows what is worn in every slot; playTween plays the page's default tween.
    /// </summary>
    public void UpdateShow(bool playTween)
    {
        if (_equipSlots != null)
        {
            for (int i = 0; i < _equipSlots.Length && i < (int)EQUIPMENT_SLOT.SIZE; i++)
            {
                if (_equipSlots[i] != null)
                {
                    _equipSlots[i].SetItem(GetWornEquip((EQUIPMENT_SLOT)i));
                }
            }
        }
        if (playTween)
        {
            UEUITools.PlayTween(this, -1);
        }
    }

    private void OnSlotClick(int slot)
    {
        UEIvtrEquip equip = GetWornEquip((EQUIPMENT_SLOT)slot);
        if (equip != null)
        {
            UIUtility.ShowIvtrItemHover(equip, DlgEquipHover.From.Equipment, (EQUIPMENT_SLOT)slot, -1);
        }
    }
}
