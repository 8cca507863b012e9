using System;
using System.Collections.Generic;

/// <summary>
/// Equipment compose (forge): the kinds of equipment that can be composed per level, the
/// equipment of each kind for the host's profession and the materials a compose needs.
/// </summary>
public class UEEqiupForgeMan
{
    /// <summary>A kind of composable equipment: its level and name.</summary>
    public class EQUIP_LEVEL_ID
    {
        public int id;
        public int level;
        public string name = string.Empty;
    }

    /// <summary>A material of a compose: the item, how many are needed and how many the bag holds.</summary>
    public class COMPOSE_MATERIAL
    {
        public UEIvtrItem requireItem;
        public int needCount;
        public int bagCount;
    }

    private static UEEqiupForgeMan msInstance;

    public List<EQUIP_LEVEL_ID> EquipList = new List<EQUIP_LEVEL_ID>();

    public static UEEqiupForgeMan GetInstance()
    {
        if (msInstance == null)
        {
            msInstance = new UEEqiupForgeMan();
        }
        return msInstance;
    }

    public List<EQUIP_LEVEL_ID> GetMatchEquip()
    {
        throw new NotImplementedException();
    }

    public EQUIP_LEVEL_ID GetComposeDefaultType()
    {
        throw new NotImplementedException();
    }

    public List<EQUIP_LEVEL_ID> GetComposeMatchTypes()
    {
        throw new NotImplementedException();
    }

    public List<EQUIPMENT_ESSENCE> GetProfessionEquip(EQUIP_LEVEL_ID type)
    {
        throw new NotImplementedException();
    }

    public int GetDefaultEquipLv()
    {
        throw new NotImplementedException();
    }

    public void CheckComposeCondition(EQUIPMENT_ESSENCE essence, bool useLock, bool fillList, ref List<COMPOSE_MATERIAL> materials,
        ref bool hasMaterial, ref bool materialEnough, ref bool lockEnough)
    {
        throw new NotImplementedException();
    }
}
