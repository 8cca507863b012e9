/*
 * Wraps equipment-material and minion-material inventory items, each filling its name and common
 * item data from the essence record that the game's DataMan returns for the template id. The class
 * id is set first, so it survives when there is no game or DataMan, or when the record is not of
 * the expected essence type; the item then keeps only that id, and GetLevelPathId falls back to 0.
 */
using UnityEngine;

/// <summary>
/// Material of Equiptment
/// </summary>
public class UEIvtrEquipMaterial : UEIvtrItem
{
    public EQUIP_MATERIAL_ESSENCE DBEssence { get; set; }

    public UEIvtrEquipMaterial(uint tid, uint expire) : base(tid, expire)
    {     
        ClassID = IVTR_ITEMCLASS.ICID_EQUIPMATERIAL;

        DataMan dm = UEGlobal.GetGame() != null ? UEGlobal.GetDataMan() : null;
        if (dm == null) return;

        DATA_TYPE dt;
        DBEssence = dm.GetData(tid, ID_SPACE.ID_SPACE_ESSENCE, out dt) as EQUIP_MATERIAL_ESSENCE;
        if (DBEssence == null)  return;

        InitItemCommonData(DBEssence.item_prop);
        Name = DBEssence.name;
    }

    public override uint GetLevelPathId()
    {
        if (null != DBEssence)
            return DBEssence.level_icon;

        return 0;
    }
}

/// <summary>
/// Material of Minion
/// </summary>
public class UEIvtrMinionMaterial : UEIvtrItem
{
    public MINION_MATERIAL_ESSENCE DBEssence{ get; set; }
    
    public UEIvtrMinionMaterial(uint tid, uint expire)
        : base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_MINIONMATERIAL;

        DataMan dm = UEGlobal.GetGame() != null ? UEGlobal.GetDataMan() : null;
        if (dm == null) return;

        DATA_TYPE dt;
        DBEssence = dm.GetData(tid, ID_SPACE.ID_SPACE_ESSENCE, out dt) as MINION_MATERIAL_ESSENCE;
        if (DBEssence == null) return;

        InitItemCommonData(DBEssence.item_prop);
        Name = DBEssence.name;
    }
}
