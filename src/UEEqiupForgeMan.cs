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

    // the Compose UI data entry of each kind, by its id
    private Dictionary<int, UIDataCompose> mComposeData = new Dictionary<int, UIDataCompose>();

    public static UEEqiupForgeMan GetInstance()
    {
        if (msInstance == null)
        {
            msInstance = new UEEqiupForgeMan();
            msInstance.Load();
        }
        return msInstance;
    }

    /// <summary>The kinds of the Compose UI data, lowest level first.</summary>
    private void Load()
    {
        EquipList.Clear();
        mComposeData.Clear();
        UIDataMan dataMan = UEGlobal.GetUIDataMan();
        Dictionary<int, UIDataBase> dic = dataMan != null ? dataMan.GetDataDic(UIDataType.Compose) : null;
        if (dic == null)
        {
            return;
        }
        foreach (KeyValuePair<int, UIDataBase> kv in dic)
        {
            UIDataCompose data = kv.Value as UIDataCompose;
            if (data == null)
            {
                continue;
            }
            mComposeData[kv.Key] = data;
            EquipList.Add(new EQUIP_LEVEL_ID { id = kv.Key, level = data.lv, name = data.name });
        }
        EquipList.Sort((x, y) => x.level != y.level ? x.level.CompareTo(y.level) : x.id.CompareTo(y.id));
    }

    /// <summary>The kinds the host's level reaches.</summary>
    public List<EQUIP_LEVEL_ID> GetMatchEquip()
    {
        int level = UEGlobal.GetHostPlayerLevel();
        return EquipList.FindAll(e => e.level <= level);
    }

    public List<EQUIP_LEVEL_ID> GetComposeMatchTypes()
    {
        return GetMatchEquip();
    }

    /// <summary>The level the dialog opens at: the highest kind level the host reaches (0 when none).</summary>
    public int GetDefaultEquipLv()
    {
        List<EQUIP_LEVEL_ID> lst = GetMatchEquip();
        return lst.Count > 0 ? lst[lst.Count - 1].level : 0;
    }

    public EQUIP_LEVEL_ID GetComposeDefaultType()
    {
        List<EQUIP_LEVEL_ID> lst = GetMatchEquip();
        return lst.Count > 0 ? lst[lst.Count - 1] : null;
    }

    /// <summary>The equipment of a kind for the host's profession (the ids listed in its profession column).</summary>
    public List<EQUIPMENT_ESSENCE> GetProfessionEquip(EQUIP_LEVEL_ID type)
    {
        List<EQUIPMENT_ESSENCE> lst = new List<EQUIPMENT_ESSENCE>();
        UIDataCompose data;
        if (type == null || !mComposeData.TryGetValue(type.id, out data))
        {
            return lst;
        }
        string ids = null;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        switch ((UEDGameSystem.ECareer)(host != null ? host.Profession : 0))
        {
            case UEDGameSystem.ECareer.Knight: ids = data.warriorEquips; break;
            case UEDGameSystem.ECareer.Arms: ids = data.demonEquips; break;
            case UEDGameSystem.ECareer.Magic: ids = data.mageEquips; break;
            case UEDGameSystem.ECareer.Dance: ids = data.dangerEquips; break;
            case UEDGameSystem.ECareer.Bow: ids = data.archerEquips; break;
            case UEDGameSystem.ECareer.Duelist: ids = data.duelistEquips; break;
        }
        if (string.IsNullOrEmpty(ids))
        {
            return lst;
        }
        string[] parts = ids.Split(',');
        for (int i = 0; i < parts.Length; i++)
        {
            uint tid;
            if (uint.TryParse(parts[i].Trim(), out tid))
            {
                EQUIPMENT_ESSENCE essence = UEDataUtil.GetEquipEssence(tid);
                if (essence != null)
                {
                    lst.Add(essence);
                }
            }
        }
        return lst;
    }

    /// <summary>
    /// What a compose of the piece takes from its compose config: hasMaterial when the bag holds
    /// every material, materialEnough when it does with substitutes standing in for the missing
    /// ones (only with useLock), lockEnough when the host has the compose money. With fillList the
    /// materials (a substitute where it stands in) go into the list.
    /// </summary>
    public void CheckComposeCondition(EQUIPMENT_ESSENCE essence, bool useLock, bool fillList, ref List<COMPOSE_MATERIAL> materials,
        ref bool hasMaterial, ref bool materialEnough, ref bool lockEnough)
    {
        DATA_TYPE dt;
        EQUIPMENT_COMPOSE_CONFIG config = essence != null ? UEGlobal.GetDataMan().GetData(essence.compose_conf_id, ID_SPACE.ID_SPACE_CONFIG, out dt) as EQUIPMENT_COMPOSE_CONFIG : null;
        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        hasMaterial = false;
        materialEnough = false;
        lockEnough = false;
        if (config == null || config.materials == null || pack == null)
        {
            return;
        }
        hasMaterial = true;
        materialEnough = useLock;
        for (int i = 0; i < config.materials.Length; i++)
        {
            EQUIPMENT_COMPOSE_CONFIG.Material m = config.materials[i];
            if (m == null || m.id == 0)
            {
                continue;
            }
            uint id = m.id;
            int need = m.num;
            int have = pack.GetItemTotalNum(m.id);
            if (have < need)
            {
                hasMaterial = false;
                int subHave = m.sub_id != 0 ? pack.GetItemTotalNum(m.sub_id) : 0;
                if (m.sub_id == 0 || subHave < m.sub_num)
                {
                    materialEnough = false;
                }
                else if (useLock)
                {
                    id = m.sub_id;
                    need = m.sub_num;
                    have = subHave;
                }
            }
            if (fillList && materials != null)
            {
                materials.Add(new COMPOSE_MATERIAL { requireItem = UEIvtrItem.CreateItem(id, 0, 1), needCount = need, bagCount = have });
            }
        }
        lockEnough = treasure != null && treasure.Money >= essence.money_compose;
    }
}
