/// <summary>
/// Mount-equipment inventory item whose fields are copied once, in the constructor, from the
/// MOUNT_EQUIP_ESSENCE looked up by template ID: quality and level caps, upgrade targets, required
/// character level, load and unload costs, sound IDs, level icon, affix and addon IDs, and a piece
/// flag that is true when the record's is_piece is positive. Without a record every field is zero
/// or false, and the name and common item data come only from the base class. The public fields are
/// not refreshed from DBEssence afterwards, while GetLevelPathId reads the icon from DBEssence
/// directly and gives 0 when it is missing.
/// </summary>
public class UEIvtrMountEquip : UEIvtrItem
{
    public int slot_max_quality;//可强化最大品质
    public int level;//当前强化等级
    public int max_level;//最大强化等级
    public int upgrade_id;//下一阶物品
    public int limit_level;//强化需要的坐骑装备人物等级
    public int load_money;//装备的时候金钱消耗
    public int unload_money;//卸下装备消耗的金钱
    public int item_pick_sound;//物品单即点击时发出的音效编号
    public int item_drop_sound;//物品丢在地上时的音效编号
    public uint level_icon;//物品对应的等级说明图标
    public int affix;
    public int add_on_id;
    public int next_level_tid; //升级后装备TID
    public bool is_piece;

    
    public UEIvtrMountEquip(uint tid, uint expire) : base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_MOUNTEQUIP;
        
        if ((DBEssence = UEDataUtil.GetMountEquipEssence(tid)) != null)
        {
            InitItemCommonData(DBEssence.item_prop);

            this.Name = DBEssence.name;
            slot_max_quality = DBEssence.slot_max_quality;
            level = DBEssence.level;
            max_level = DBEssence.max_level;
            upgrade_id = DBEssence.upgrade_id;
            limit_level  = DBEssence.limit_level;
            load_money = DBEssence.load_money ;
            unload_money = DBEssence.unload_money ;
            item_pick_sound = DBEssence.item_pick_sound ;
            item_drop_sound = DBEssence.item_drop_sound ;
            level_icon = DBEssence.level_icon;
            affix = DBEssence.affix;
            add_on_id = DBEssence.add_on_id;
            next_level_tid = DBEssence.next_level_tid;
            is_piece = (DBEssence.is_piece > 0);
        }
        else
        {
            this.slot_max_quality = 0;//可强化最大品质
            this.level = 0;//当前强化等级
            this.max_level = 0;//最大强化等级
            this.upgrade_id = 0;//下一阶物品
            this.limit_level = 0;//强化需要的坐骑装备人物等级
            this.load_money = 0;//装备的时候金钱消耗
            this.unload_money = 0; //卸下装备消耗的金钱
            this.item_pick_sound = 0; //物品单即点击时发出的音效编号
            this.item_drop_sound = 0; //物品丢在地上时的音效编号
            this.level_icon = 0;//物品对应的等级说明图标
            this.affix = 0;
            this.add_on_id = 0;
            this.next_level_tid = 0;
            this.is_piece = false;
        }
    }

    public MOUNT_EQUIP_ESSENCE DBEssence { get; set; }
    public override uint GetLevelPathId()
    {
        if (DBEssence != null)
            return DBEssence.level_icon;
        return 0;
    }
}
